/*
 * Drives the ASP.NET pages through Site.Request: registering through the home page's registration
 * fields, logging in with the Login control, and checking which pages and user controls count as
 * administration or trading-center ones. Those last checks run once for an administrator and once
 * for a plain member. PostBack first fetches Default.aspx, then replays its hidden fields together
 * with the chosen form fields, so that the post carries the page's state.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using SytaVik.AspNet;
using SytaVik.AspNet.TradingSystem;
using SytaVik.AspNet.TradingSystem.UI;
using Xunit;

namespace SytaVik.Tests
{
	public class PageTests
	{
		/// <summary>
		/// Posts the home page's form back with its hidden fields and the fields whose names fit the patterns
		/// </summary>
		static Answer PostBack(params string[] PatternsAndValues)
		{
			string Html = Site.Request("Default.aspx", "").Text;
			StringBuilder Body = new StringBuilder();
			// Each hidden input's value is HTML-decoded from the markup, then URL-encoded for the
			// form body.
			foreach (Match Hidden in Regex.Matches(Html, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
				Body.Append(Hidden.Groups[1].Value).Append('=').Append(HttpUtility.UrlEncode(HttpUtility.HtmlDecode(Hidden.Groups[2].Value))).Append('&');
			// Arguments come in pairs: a regex for the end of a field name, then the value to
			// post. The first field name in the page that ends with the pattern is used, and if
			// none matches, an empty name is posted.
			for (int Index = 0; Index < PatternsAndValues.Length; Index += 2)
				Body.Append(HttpUtility.UrlEncode(Regex.Match(Html, "name=\"([^\"]*" + PatternsAndValues[Index] + ")\"").Groups[1].Value)).Append('=').Append(HttpUtility.UrlEncode(PatternsAndValues[Index + 1])).Append('&');
			return Site.Request(new Call { Verb = "POST", Body = Body.ToString() });
		}

		static Answer Register(string UserName)
		{
			// Fills in the user name, password, confirmation and e-mail, then presses the
			// next-step button.
			return PostBack(@"Register\$\w+\$UserName", UserName, @"Register\$\w+\$Password", "secret1", @"\$ConfirmPassword", "secret1", @"\$Email", UserName + "@portal.example", "StepNextButtonButton", "Create User");
		}

		[Fact]
		public void RegisteringThroughThePageMakesAMember()
		{
			string UserName = "page" + Guid.NewGuid().ToString("N");
			Answer Answer = Register(UserName);
			Assert.Contains("Complete", Answer.Text);
			// A successful registration signs the user in at once, so the forms cookie is set.
			Assert.Contains(Site.Run(() => FormsAuthentication.FormsCookieName) + "=", Answer.Headers["Set-Cookie"]);
			Assert.Equal("True Authenticated", Site.Run(new Call { User = UserName }, () =>
			{
				TradingCenterMember Member = TradingCenterMember.GetMember(HttpContext.Current.User.Identity.Name);
				// The Administrator role is stripped from the role list, since whether the new
				// member gets it depends on the members already registered.
				return (Member.ProfileCommon.MemberId > 0) + " " + string.Join(",", Member.GetRoles()).Replace("Administrator,", "");
			}));
		}

		[Fact]
		public void TheLoginControlLetsAMemberInWithTheRightPasswordOnly()
		{
			string UserName = "pagelogin" + Guid.NewGuid().ToString("N");
			Register(UserName);
			// A wrong password must render the failure text and set no forms cookie, while the
			// right one redirects with the cookie.
			Answer Wrong = PostBack(@"Login\$UserName", UserName, @"Login\$Password", "wrong1", @"Login\$LoginButton", "Log In");
			Answer Right = PostBack(@"Login\$UserName", UserName, @"Login\$Password", "secret1", @"Login\$LoginButton", "Log In");
			Assert.Contains("Your login attempt was not successful", Wrong.Text);
			string FormsCookie = Site.Run(() => FormsAuthentication.FormsCookieName) + "=";
			Assert.DoesNotContain(FormsCookie, Wrong.Headers["Set-Cookie"]);
			Assert.Equal(302, Right.Status);
			Assert.Contains(FormsCookie, Right.Headers["Set-Cookie"]);
		}

		[Fact]
		public void PagesAndControlsKnowTheirAdministratorsAndPages()
		{
			string Administrator = Site.Run(() => { string UserName = MemberTests.Register("tcadmin" + Guid.NewGuid().ToString("N")).UserName; RoleManagement.Current.AddUserToRole(UserName, PredefinedRole.TradingCenterAdministrator); return UserName; });
			string Member = Site.Run(() => MemberTests.Register("tcmember" + Guid.NewGuid().ToString("N")).UserName);
			// Fresh pages and controls are built on each run, so the checks read the roles of the
			// user the Call signs in.
			Func<bool[]> Check = () =>
			{
				TradingCenterAdministrationPage AdministrationPage = new TradingCenterAdministrationPage();
				TradingCenterAdministrationUserControl OnAdministrationPage = new TradingCenterAdministrationUserControl { Page = AdministrationPage };
				// A control on a plain TradingCenterPage is not on an administration page, and a
				// control on a bare Page is not on a trading-center page.
				TradingCenterAdministrationUserControl OnPage = new TradingCenterAdministrationUserControl { Page = new TradingCenterPage() };
				TradingCenterUserControl OnOtherPage = new TradingCenterUserControl { Page = new Page() };
				return new[] { AdministrationPage.IsAdministrator, OnAdministrationPage.IsAdministrator, OnAdministrationPage.IsTradingCenterPage,
					OnAdministrationPage.IsTradingCenterAdministrationPage, OnPage.IsTradingCenterAdministrationPage, OnOtherPage.IsTradingCenterPage };
			};
			// The administrator counts as one both on the administration page and in a control
			// placed on it.
			Assert.Equal(new[] { true, true, true, true, false, false }, Site.Run(new Call { User = Administrator }, Check));
			// A plain member is not an administrator, but the page-type checks give the same
			// answers as for the administrator.
			Assert.Equal(new[] { false, false, true, true, false, false }, Site.Run(new Call { User = Member }, Check));
		}
	}
}
