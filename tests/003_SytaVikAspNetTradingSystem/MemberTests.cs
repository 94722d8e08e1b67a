/*
 * Covers TradingCenterMember: registration, activation through the welcome e-mail's link, login,
 * lookup by name, by id and as the current user, phone formatting, roles and the error list.
 * Register is shared with other test classes; it creates the membership user first and then the
 * trading-center record with the same name, password and address. The members registered here get
 * GUID-suffixed names so they do not collide with members left by earlier runs.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using SytaVik.AspNet;
using SytaVik.AspNet.TradingSystem;
using Xunit;

namespace SytaVik.Tests
{
	public class MemberTests
	{
		/// <summary>
		/// Makes an ASP.NET member and registers it as a trading center member
		/// </summary>
		internal static TradingCenterMember Register(string UserName)
		{
			MembershipCreateStatus Status;
			Membership.CreateUser(UserName, "secret1", UserName + "@portal.example", null, null, true, out Status);
			// TradingCenterMember.Create gets the first name "First " plus the user name and the
			// last name "Last".
			return TradingCenterMember.Create(UserName, "secret1", UserName + "@portal.example", "First " + UserName, "Last");
		}

		[Fact]
		public void RegisteringGivesAMemberIdNamesAndRolesAndTheFirstMemberAdministers()
		{
			string[] Result = Site.Run(() =>
			{
				// Emptying the Administrator role leaves the first member registered here as the
				// only candidate, and the assertion expects that member to be made Administrator.
				Site.EmptyRole("Administrator");

				TradingCenterMember First = Register("first" + Guid.NewGuid().ToString("N"));
				TradingCenterMember Second = Register("second" + Guid.NewGuid().ToString("N"));
				TradingCenterProfileCommon Profile = TradingCenterProfileCommon.GetProfile(Second.UserName);
				// The member id difference is expected to be 1, so two registrations in a row get
				// consecutive ids; the last value checks that the profile row for that id names
				// the second member.
				return new[] { string.Join(",", First.GetRoles()), string.Join(",", Second.GetRoles()), (Profile.MemberId - First.ProfileCommon.MemberId).ToString(),
					Profile.FirstName, Profile.LastName, MemberManagement.DB.Get.ProfileByMemberId(Profile.MemberId).AspNetUsername == Second.UserName ? "row" : "no row" };
			});
			// The first name is "First second" plus a GUID, so its first 12 characters, "First "
			// (6) and "second" (6), are compared.
			Assert.Equal(new[] { "Administrator,Authenticated", "Authenticated", "1", "First " + "second", "Last", "row" }, new[] { Result[0], Result[1], Result[2], Result[3].Substring(0, 12), Result[4], Result[5] });
		}

		[Fact]
		public void RegisteringFromAnotherMachineAwaitsActivationByTheWelcomeEmailsLink()
		{
			// A remote address that is not the local machine is expected to leave the new member
			// awaiting activation and to send the welcome e-mail.
			string[] Registered = Site.Run(new Call { RemoteAddress = "192.0.2.7" }, () =>
			{
				TradingCenterMember Member = Register("remote" + Guid.NewGuid().ToString("N"));
				string Mail = Directory.GetFiles(HttpContext.Current.Server.MapPath("~/App_Data/Mail")).Select(File.ReadAllText).Single(Text => Text.Contains("To: " + Member.UserName + "@"));
				// The regex captures "ActivationKey=..." up to the closing ">" of the link, ready
				// to be used as a query.
				return new[] { Member.UserName, Regex.Match(Mail, @"/Activation\.aspx\?(ActivationKey=[^>]+)>").Groups[1].Value };
			});
			Call AsMember = new Call { User = Registered[0] };
			Func<bool> Approved = () => Membership.GetUser(HttpContext.Current.User.Identity.Name).IsApproved;

			// An empty query, an unknown GUID and a non-GUID value must all be refused, and the
			// member stays unapproved.
			foreach (string Unknown in new[] { "", "ActivationKey=" + Guid.NewGuid(), "ActivationKey=remote" })
				Assert.Contains("<p>The activation key is not known.</p>", Site.Request("Activation.aspx", Unknown).Text);
			Assert.False(Site.Run(AsMember, Approved));

			// The real key approves the member, redirects with 302 to Default.aspx and issues a
			// cookie that signs the member in.
			Answer Activated = Site.Request("Activation.aspx", Registered[1]);
			Assert.Equal(302, Activated.Status);
			Assert.DoesNotContain("not known", Activated.Text);
			Assert.EndsWith("/Default.aspx", Activated.Headers["Location"]);
			Assert.True(Site.Run(AsMember, Approved));
			// Sending that Set-Cookie value back with the next request shows the member's name in
			// the welcome text.
			Assert.Matches("Welcome, <span[^>]*>" + Registered[0] + "<", Site.Request(new Call { Cookie = Activated.Headers["Set-Cookie"] }).Text);
		}

		[Fact]
		public void LogInTakesTheRightPasswordOnly()
		{
			Assert.Equal(new[] { true, false, false }, Site.Run(() =>
			{
				TradingCenterMember Member = Register("login" + Guid.NewGuid().ToString("N"));
				// The three logins try the right password, a wrong password and an unknown user.
				return new[] { TradingCenterMember.Login(Member.UserName, "secret1"), TradingCenterMember.Login(Member.UserName, "wrong1"), TradingCenterMember.Login("nobody" + Guid.NewGuid(), "secret1") };
			}));
		}

		[Fact]
		public void AMemberIsFoundByNameIdAndAsTheCurrentUser()
		{
			string UserName = Site.Run(() => Register("lookup" + Guid.NewGuid().ToString("N")).UserName);
			string[] Result = Site.Run(new Call { User = UserName }, () =>
			{
				TradingCenterMember ByName = TradingCenterMember.GetMember(HttpContext.Current.User.Identity.Name);
				TradingCenterMember ById = TradingCenterMember.GetMember(ByName.ProfileCommon.MemberId);
				// The home phone is built from its country code, area code and local number, while
				// the business details get only a local number.
				ByName.ProfileCommon.ResidentialDetails.PhoneCountryCode = "+64";
				ByName.ProfileCommon.ResidentialDetails.PhoneAreaCode = "9";
				ByName.ProfileCommon.ResidentialDetails.PhoneLocalNumber = 5551234;
				ByName.ProfileCommon.BusinessDetails.PhoneLocalNumber = 77;
				ByName.ProfileCommon.Save();
				TradingCenterMember Current = TradingCenterMember.Current;
				return new[] { ById.UserName, ById.ListingCommon.UserName, Current.UserName, Current.HomePhoneToString, Current.MobilePhoneToString, Current.OtherPhoneToString,
					Current.AccountBalance.ToString(), TradingCenterMember.IsNullOrEmpty(Current).ToString(), TradingCenterMember.GetMember("nobody").MembershipCreated.ToString(),
					TradingCenterMember.IsNullOrEmpty(TradingCenterMember.Empty).ToString() };
			});
			// The home phone joins its three parts with spaces, the unset mobile reads "0" and the
			// other phone reads the business number 77. An unknown user is not marked as created,
			// and Empty counts as null or empty.
			Assert.Equal(new[] { UserName, UserName, UserName, "+64 9 5551234", "0", "77", "0", "False", "False", "True" }, Result);
		}

		[Fact]
		public void RolesDecideAdministrationAndErrorsShowToAdministrators()
		{
			// The new member may already be Administrator if that role was empty; otherwise the
			// role is added here.
			string Administrator = Site.Run(() => { TradingCenterMember Member = Register("admin" + Guid.NewGuid().ToString("N")); if (!Member.IsAdministrator) RoleManagement.Current.AddUserToRole(Member.UserName, PredefinedRole.Administrator); return Member.UserName; });
			string[] Result = Site.Run(new Call { User = Administrator }, () =>
			{
				TradingCenterMember Member = Register("roles" + Guid.NewGuid().ToString("N"));
				// Unapproving the new member adds the "AspNet: Is Not Approved." entry after the
				// two street errors.
				Membership.UpdateUser(new Func<MembershipUser, MembershipUser>(User => { User.IsApproved = false; return User; })(Membership.GetUser(Member.UserName)));
				string Before = string.Join("|", TradingCenterMember.GetMember(Member.UserName).Errors) + " " + Member.IsAdministrator + " " + Member.CanModifyRoles;

				RoleManagement.Current.AddUserToRole(Member.UserName, PredefinedRole.Administrator);
				RoleManagement.Current.AddUserToRole(Member.UserName, PredefinedRole.TradingCenterModerator);
				// After this call the account reads as approved, while HasErrors stays True
				// because the street errors remain.
				TradingCenterMember.Approve(Membership.GetUser(Member.UserName), false);
				TradingCenterMember After = TradingCenterMember.GetMember(Member.UserName);
				return new[] { Before, After.IsAdministrator + " " + After.CanModifyRoles + " " + After.IsInRole(PredefinedRole.TradingCenterModerator) + " " + After.HasErrors + " " + After.AspNetMembership.IsApproved };
			});
			// Before the roles are added, the member is neither Administrator nor able to modify
			// roles.
			Assert.Equal(new[] { "Your residential street number needs updated|Your residential street name needs updated|AspNet: Is Not Approved. False False", "True True True True True" }, Result);
		}
	}
}
