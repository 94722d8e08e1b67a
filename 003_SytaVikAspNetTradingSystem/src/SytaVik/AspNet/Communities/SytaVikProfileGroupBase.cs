/*
 * Passes property reads and writes, by name, to a wrapped ProfileGroupBase.
 */
using System.Web.Profile;

namespace SytaVik.AspNet.Communities
{
	/// <summary>
	/// Wraps a group of a member's ASP.NET profile
	/// </summary>
	public class SytaVikProfileGroupBase
	{
		readonly ProfileGroupBase GroupBase;

		/// <summary>
		/// Leaves GroupBase null, so both methods then throw NullReferenceException.
		/// </summary>
		public SytaVikProfileGroupBase()
		{
		}

		public SytaVikProfileGroupBase(ProfileGroupBase GroupBase)
		{
			this.GroupBase = GroupBase;
		}

		public object GetPropertyValue(string PropertyName)
		{
			return GroupBase.GetPropertyValue(PropertyName);
		}

		public void SetPropertyValue(string PropertyName, object PropertyValue)
		{
			GroupBase.SetPropertyValue(PropertyName, PropertyValue);
		}
	}
}
