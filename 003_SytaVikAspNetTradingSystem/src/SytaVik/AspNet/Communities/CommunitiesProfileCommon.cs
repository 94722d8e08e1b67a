/*
 * Wraps an ASP.NET ProfileBase and exposes MemberId, FirstName and LastName as typed properties.
 * Reads and writes go by property name through GetPropertyValue and SetPropertyValue. Changes
 * reach the profile store only when Save is called.
 */
using System.Web.Profile;

namespace SytaVik.AspNet.Communities
{
	/// <summary>
	/// Wraps a member's ASP.NET profile
	/// </summary>
	public class CommunitiesProfileCommon : IProfileCommonDetails
	{
		readonly ProfileBase Base;

		/// <summary>
		/// Leaves Base null, so any member that reaches Base throws NullReferenceException.
		/// </summary>
		public CommunitiesProfileCommon()
		{
		}

		public CommunitiesProfileCommon(ProfileBase Base)
		{
			this.Base = Base;
		}

		public int MemberId
		{
			// Throws when the stored value is null or is not an int.
			get { return (int)GetPropertyValue("MemberId"); }
			set { SetPropertyValue("MemberId", value); }
		}

		public string UserName
		{
			get { return Base.UserName; }
		}

		public string FirstName
		{
			get { return (string)GetPropertyValue("FirstName"); }
			set { SetPropertyValue("FirstName", value); }
		}

		public string LastName
		{
			get { return (string)GetPropertyValue("LastName"); }
			set { SetPropertyValue("LastName", value); }
		}

		public void Save()
		{
			Base.Save();
		}

		public object GetPropertyValue(string PropertyName)
		{
			return Base.GetPropertyValue(PropertyName);
		}

		public void SetPropertyValue(string PropertyName, object PropertyValue)
		{
			Base.SetPropertyValue(PropertyName, PropertyValue);
		}

		public ProfileGroupBase GetProfileGroup(string GroupName)
		{
			return Base.GetProfileGroup(GroupName);
		}
	}
}
