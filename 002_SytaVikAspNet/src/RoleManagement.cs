using System.Collections.Generic;
using System.Web.Security;

namespace SytaVik.AspNet
{
	/// <summary>
	/// The predefined roles on ASP.NET's Roles
	/// </summary>
	public class RoleManagement
	{
		static readonly RoleManagement Instance = new RoleManagement();

		private RoleManagement()
		{
		}

		public static RoleManagement Current
		{
			get { return Instance; }
		}

		public static bool IsUserInRole(string UserName, PredefinedRole Role)
		{
			return Roles.IsUserInRole(UserName, Role.ToString());
		}

		public static string[] GetUsersInRole(PredefinedRole Role)
		{
			return Roles.GetUsersInRole(Role.ToString());
		}

		/// <summary>
		/// The role's users as one recipient string separated by ';': their e-mail addresses, their user names, or both
		/// </summary>
		public static string GetAdminRecipients(bool EmailAddresses, bool UserNames, PredefinedRole Role)
		{
			List<string> Recipients = new List<string>();

			foreach (string UserName in GetUsersInRole(Role))
			{
				if (EmailAddresses)
					Recipients.Add(Membership.GetUser(UserName).Email);
				if (UserNames)
					Recipients.Add(UserName);
			}

			return string.Join(";", Recipients.ToArray());
		}

		public void AddUserToRole(string UserName, PredefinedRole Role)
		{
			Roles.AddUserToRole(UserName, Role.ToString());
		}
	}
}
