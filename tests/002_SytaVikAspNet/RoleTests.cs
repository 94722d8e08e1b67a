/*
 * Checks RoleManagement.GetAdminRecipients and IsUserInRole against a role that is emptied first,
 * so only the two moderators added here are in it.
 */
using System;
using System.Web.Security;
using SytaVik.AspNet;
using Xunit;

namespace SytaVik.Tests
{
	public class RoleTests
	{
		[Fact]
		public void TheRoleUsersAreTheRecipientsByAddressOrName()
		{
			string[] Recipients = Site.Run(() =>
			{
				Site.EmptyRole("TradingCenterModerator");

				MembershipCreateStatus Status;
				foreach (string UserName in new[] { "moderator1", "moderator2" })
				{
					Membership.CreateUser(UserName, "secret1", UserName + "@portal.example", null, null, true, out Status);
					RoleManagement.Current.AddUserToRole(UserName, PredefinedRole.TradingCenterModerator);
				}
				// The two flags choose e-mail addresses, user names or both, and each result is
				// joined with ';'.
				return new[] { RoleManagement.GetAdminRecipients(true, false, PredefinedRole.TradingCenterModerator), RoleManagement.GetAdminRecipients(false, true, PredefinedRole.TradingCenterModerator),
					RoleManagement.GetAdminRecipients(true, true, PredefinedRole.TradingCenterModerator), RoleManagement.IsUserInRole("moderator1", PredefinedRole.TradingCenterModerator).ToString(),
					RoleManagement.IsUserInRole("moderator1", PredefinedRole.Administrator).ToString() };
			});
			// With both flags set, each user's address comes right before that user's name.
			Assert.Equal(new[] { "moderator1@portal.example;moderator2@portal.example", "moderator1;moderator2",
				"moderator1@portal.example;moderator1;moderator2@portal.example;moderator2", "True", "False" }, Recipients);
		}
	}
}
