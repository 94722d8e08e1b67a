/*
 * Checks the welcome and contact-us e-mails: their headers, their HTML-encoded bodies and links,
 * and that the Send helpers write a message into the mail folder under App_Data. Registration
 * builds a message directly through the non-public LoadRegistration of EmailManagerOld's nested
 * Reader, after setting the DynamicEmailEnabled app setting, and returns its parts in fixed
 * positions. SentMail finds a written message by its To header.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Reflection;
using System.Web;
using System.Web.Configuration;
using System.Web.Security;
using SytaVik.AspNet.TradingSystem;
using Xunit;

namespace SytaVik.Tests
{
	public class EmailTests
	{
		/// <summary>
		/// Builds the welcome e-mail as the Reader does, for a new member, with dynamic e-mail on or off
		/// </summary>
		static string[] Registration(bool RequireActivation, bool DynamicEmailEnabled)
		{
			NameValueCollection Settings = WebConfigurationManager.AppSettings;
			// AppSettings is read-only at run time; clearing its non-public IsReadOnly flag lets
			// the test change DynamicEmailEnabled for this run.
			typeof(NameObjectCollectionBase).GetProperty("IsReadOnly", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Settings, false, null);
			Settings["DynamicEmailEnabled"] = DynamicEmailEnabled.ToString();

			// A fresh GUID suffix keeps each call's user name and address unique in the membership
			// store.
			string UserName = "welcome" + Guid.NewGuid().ToString("N");
			MembershipCreateStatus Status;
			MembershipUser User = Membership.CreateUser(UserName, "secret1", UserName + "@portal.example", null, null, true, out Status);

			MailMessage Message = new MailMessage("a@portal.example", "b@portal.example");
			typeof(EmailManagerOld).GetNestedType("Reader", BindingFlags.NonPublic).GetMethod("LoadRegistration", BindingFlags.NonPublic | BindingFlags.Static)
				.Invoke(null, new object[] { Message, UserName, "Ann & <Lee>", "p<1>", UserName + "@portal.example", RequireActivation });

			// Index order: 0 subject, 1 from, 2 to, 3 bcc, 4 body, 5 the new user's
			// ProviderUserKey, 6 user name.
			return new[] { Message.Subject, Message.From.ToString(), Message.To.ToString(), Message.Bcc.ToString(), Message.Body, User.ProviderUserKey.ToString(), UserName };
		}

		static string SentMail(string Recipient)
		{
			// SingleOrDefault gives null when no file matches and throws if several files carry
			// the same To header.
			return Directory.GetFiles(HttpContext.Current.Server.MapPath("~/App_Data/Mail")).Select(File.ReadAllText).SingleOrDefault(Text => Text.Contains("To: " + Recipient));
		}

		[Fact]
		public void TheWelcomeEmailOfAMemberWhoMustActivateCarriesTheActivationLink()
		{
			string[] Message = Site.Run(() => Registration(true, true));
			Assert.Equal("Welcome to Trading Center", Message[0]);
			Assert.Equal("\"Trading Center\" <welcome@portal.example>", Message[1]);
			Assert.Equal(Message[6] + "@portal.example", Message[2]);
			Assert.Equal("registrations@portal.example, archive@portal.example", Message[3]);
			Assert.StartsWith("<html> <head> </head> <body> <p><strong", Message[4]);
			// The display name and the password are both HTML-encoded into the body.
			Assert.Contains("Dear Ann &amp; &lt;Lee&gt;,", Message[4]);
			Assert.Contains("Your password: p&lt;1&gt;", Message[4]);
			// The activation link carries the user's ProviderUserKey as its ActivationKey.
			Assert.Contains("<a href=http://localhost:8080/Activation.aspx?ActivationKey=" + Message[5] + ">", Message[4]);
			Assert.DoesNotContain("$", Message[4]);
		}

		[Fact]
		public void TheWelcomeEmailOfAMemberWhoNeedNotActivateCarriesTheLogInLink()
		{
			string[] Message = Site.Run(() => Registration(false, false));
			// With activation and dynamic e-mail both off, the sender is the members address and
			// the link goes to the login page instead.
			Assert.Equal("\"Trading Center\" <members@portal.example>", Message[1]);
			Assert.Contains("<a href=\"http://localhost:8080/Default.aspx\">Log in to the Trading Center</a>", Message[4]);
			Assert.DoesNotContain("Activation", Message[4]);
		}

		[Fact]
		public void TheWelcomeEmailIsSent()
		{
			string Mail = Site.Run(() =>
			{
				MembershipCreateStatus Status;
				Membership.CreateUser("sent" + Guid.NewGuid().ToString("N"), "secret1", "sent@portal.example", null, null, true, out Status);
				string UserName = Membership.GetUserNameByEmail("sent@portal.example");
				// The mail text is read only when WelcomeEmail reports success; otherwise Mail is
				// null and the assertions below fail.
				return EmailManagerOld.Helper.Send.WelcomeEmail(UserName, "Ann", "secret1", 1, "sent@portal.example", true) ? SentMail("sent@portal.example") : null;
			});
			Assert.Contains("Subject: Welcome to Trading Center", Mail);
			Assert.Contains("ActivationKey=", Mail);
			Assert.Contains("Content-Type: text/html", Mail);
		}

		[Fact]
		public void TheContactUsEmailIsSent()
		{
			string Mail = Site.Run(() => EmailManagerOld.Helper.Send.ContactUsEmail("bob", "Bob", 7, "Fees <now>", "How much?", "Administrators", "contact@portal.example")
				? SentMail("contact@portal.example") : null);
			Assert.Contains("From: \"Trading Center Contact Us\" <contact@portal.example>", Mail);
			Assert.Contains("Subject: A member contacts the Trading Center", Mail);
			Assert.Contains("Content-Type: text/html", Mail);
			// The subject is HTML-encoded, and the display name, user name and member id are
			// combined into one sender line.
			Assert.Contains("To: Administrators<br />From: Bob (bob, member 7)<br />Subject: Fees &lt;now&gt;<br /><br />How much?", Mail);
		}
	}
}
