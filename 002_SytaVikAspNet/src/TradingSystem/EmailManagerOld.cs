/*
 * Builds and sends two HTML emails, the registration welcome and the contact-us message. A Send
 * method creates a MailMessage, a Reader method fills it from an XML template under
 * App_Data\Email\Body, and EmailManager.SendCompletedEmail sends it and gives back the bool
 * result. Each template is read by position: the root's first five child elements hold the
 * subject, body, from address, from name and a semicolon-separated Bcc list. Placeholders such as
 * $SiteName$ are replaced with values, and markup snippets come from LinkLoader.Cache.
 */
using System;
using System.Xml;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Net.Mail;

using SytaVik.AspNet.TradingSystem.BusinessLogicLayer;

namespace SytaVik.AspNet.TradingSystem
{
	public class EmailManagerOld
	{
		public EmailManagerOld()
		{
		}

		/// <summary>
		/// Helper and Send hold no state; they only group the static senders, so their constructors
		/// do nothing.
		/// </summary>
		public class Helper
		{
			public Helper()
			{
			}

			public class Send
			{
				public static bool ContactUsEmail(string UserName, string FirstName, int ToMemberId, string Subject, string Details, string SendToAdministratorType, string ToEmailAddress)
				{
					string Administrator = RoleManagement.GetAdminRecipients(true, false, PredefinedRole.Administrator);
					// The addresses given here are replaced by the Reader method, which sets From
					// and clears and refills To, so this message mainly serves as the container it
					// fills.
					MailMessage EmailMessage = new MailMessage(SiteSettings.Current.SiteEmailFromField, ToEmailAddress);

					// SendToAdministratorType is passed in as the Administrator argument, and
					// LoadContactUs HTML-encodes it into the $Administrator$ placeholder.
					Reader.LoadContactUs(EmailMessage, UserName, FirstName, ToMemberId, Subject, Details, ToEmailAddress, SendToAdministratorType);

					return EmailManager.SendCompletedEmail(ToMemberId, 0, EmailMessage);
				}

				/// <summary>
				/// Sends a email of welcome or registration
				/// </summary>
				/// <returns>True if send successful, false otherwise</returns>
				public static bool WelcomeEmail(string UserName, string FirstName, string Password, int ToMemberId, string ToEmailAddress, bool RequireActivation)
				{
					MailMessage EmailMessage = new MailMessage(SiteSettings.Current.SiteEmailFromField, ToEmailAddress);
					// Password is written into the body, HTML-encoded, through the $Password$
					// placeholder.
					Reader.LoadRegistration(EmailMessage, UserName, FirstName, Password, ToEmailAddress, RequireActivation);

					return EmailManager.SendCompletedEmail(ToMemberId, 0, EmailMessage);
				}
			} //End Of Send Class
		}

		internal class Reader
		{
			internal static void LoadRegistration(MailMessage EmailMessage, string UserName, string FirstName, string Password, string EmailAddress, bool RequireActivation)
			{
				DomainSettings DomainSettings = DomainSettings.GetSharedSettings();
				XmlDocument XmlDocument = new XmlDocument();
				XmlDocument.Load(AppDomain.CurrentDomain.BaseDirectory + "\\App_Data\\Email\\Body\\RegistrationEmail.xml");

				XmlElement XmlDocumentElement = XmlDocument.DocumentElement;
				// Each element must have content: its first child node's Value is its text, and an
				// empty element leaves ChildNodes[0] null, so reading Value throws.
				XmlNode node_subject = XmlDocumentElement.ChildNodes[0].ChildNodes[0];
				XmlNode node_body = XmlDocumentElement.ChildNodes[1].ChildNodes[0];
				XmlNode node_fromEmail = XmlDocumentElement.ChildNodes[2].ChildNodes[0];
				XmlNode node_fromName = XmlDocumentElement.ChildNodes[3].ChildNodes[0];
				XmlNode node_sendTo = XmlDocumentElement.ChildNodes[4].ChildNodes[0];

				string FromEmailAddress;
				// With dynamic email on, the template's from address is used with $SiteEmail$
				// swapped in; otherwise the template value is ignored and the site address is
				// used.
				if (DomainSettings.DynamicEmailEnabled)
					FromEmailAddress = node_fromEmail.Value.Replace("$SiteEmail$", DomainSettings.DynamicEmailAddress);
				else
					FromEmailAddress = DomainSettings.SiteEmailAddress;

				EmailMessage.Subject = node_subject.Value.Replace("$SiteName$", DomainSettings.SiteName);
				EmailMessage.From = new MailAddress(FromEmailAddress, node_fromName.Value.Replace("$SiteName$", DomainSettings.SiteName));
				EmailMessage.To.Clear();
				EmailMessage.To.Add(EmailAddress);

				string[] BccEmailAddresses;
				BccEmailAddresses = node_sendTo.Value.Split(';');
				EmailMessage.Bcc.Clear();
				foreach (string BccEmailAddress in BccEmailAddresses)
					EmailMessage.Bcc.Add(BccEmailAddress);

				string ResponseLink;
				// The activation anchor joins the domain, the activation page URL with "~/" turned
				// into "/" and a query carrying the user's provider key, so the user must already
				// exist in Membership.
				if (RequireActivation)
					ResponseLink = "<a href=http://" + DomainSettings.DomainName + LinkManager.AppendUrl(VirtualPage.Activation, true).Replace("~/", "/") + LinkManager.AppendUrl(QueryOperator.ActivationKey, Membership.GetUser(UserName).ProviderUserKey.ToString(), true) + ">|&gt;&gt; Activate Now &lt;&lt;|</a>";
				else
					ResponseLink = LinkLoader.Cache.LogInLink();

				StringBuilder HTMLTemplate = new StringBuilder();
				HTMLTemplate.Append("<html> <head> </head> <body> <p>");

				string HTMLBody;
				HTMLBody = node_body.Value;

				HTMLBody = HTMLBody.Replace("$SiteName$", DomainSettings.SiteName);
				HTMLBody = HTMLBody.Replace("$LoginHeader$", LinkLoader.Cache.LoginHeaderImageLink());
				// User-supplied values are HTML-encoded, while ResponseLink and the cached links
				// are put in raw because they are markup.
				HTMLBody = HTMLBody.Replace("$FirstName$", HttpUtility.HtmlEncode(FirstName));
				HTMLBody = HTMLBody.Replace("$UserName$", HttpUtility.HtmlEncode(UserName));
				HTMLBody = HTMLBody.Replace("$Password$", HttpUtility.HtmlEncode(Password));
				HTMLBody = HTMLBody.Replace("$ResponseLink$", ResponseLink);
				HTMLBody = HTMLBody.Replace("$TradingCenterSupport$", LinkLoader.Cache.TradingCenterSupportLink());
				HTMLBody = HTMLBody.Replace("$TermsAndConditionsLink$", LinkLoader.Cache.TermsAndConditionsLink());

				HTMLTemplate.Append(HTMLBody);

				HTMLTemplate.Append("</p> </body></html>");
				EmailMessage.Body = HTMLTemplate.ToString();
				EmailMessage.IsBodyHtml = true;
			}

			internal static void LoadContactUs(MailMessage EmailMessage, string UserName, string FirstName, int ToMemberId, string Subject, string Details, string EmailAddress, string Administrator)
			{
				XmlDocument XmlDocument = new XmlDocument();
				XmlDocument.Load(AppDomain.CurrentDomain.BaseDirectory + "\\App_Data\\Email\\Body\\ContactUsEmail.xml");

				XmlElement XmlDocumentElement = XmlDocument.DocumentElement;
				XmlNode node_subject = XmlDocumentElement.ChildNodes[0].ChildNodes[0];
				XmlNode node_body = XmlDocumentElement.ChildNodes[1].ChildNodes[0];
				XmlNode node_fromEmail = XmlDocumentElement.ChildNodes[2].ChildNodes[0];
				XmlNode node_fromName = XmlDocumentElement.ChildNodes[3].ChildNodes[0];
				XmlNode node_sendTo = XmlDocumentElement.ChildNodes[4].ChildNodes[0];

				// Unlike the registration email, subject, sender address and sender name are taken
				// from the template as they are, with no placeholder replaced.
				EmailMessage.Subject = node_subject.Value;
				EmailMessage.From = new MailAddress(node_fromEmail.Value, node_fromName.Value);
				EmailMessage.To.Clear();
				EmailMessage.To.Add(EmailAddress);

				string[] BccEmailAddresses;
				BccEmailAddresses = node_sendTo.Value.Split(';');
				EmailMessage.Bcc.Clear();
				foreach (string BccEmailAddress in BccEmailAddresses)
					EmailMessage.Bcc.Add(BccEmailAddress);

				StringBuilder HTMLTemplate = new StringBuilder();
				HTMLTemplate.Append("<html> <head> </head> <body> <p>");

				string HTMLBody;
				HTMLBody = node_body.Value;
				HTMLBody = HTMLBody.Replace("$HeaderImage$", LinkLoader.Cache.CommonHeaderImage());
				HTMLBody = HTMLBody.Replace("$Subject$", HttpUtility.HtmlEncode(Subject));
				HTMLBody = HTMLBody.Replace("$Administrator$", HttpUtility.HtmlEncode(Administrator));
				HTMLBody = HTMLBody.Replace("$FirstName$", HttpUtility.HtmlEncode(FirstName));
				HTMLBody = HTMLBody.Replace("$Details$", HttpUtility.HtmlEncode(Details));
				// The member id is a number, so it goes in without encoding.
				HTMLBody = HTMLBody.Replace("$MemberId$", ToMemberId.ToString());
				HTMLBody = HTMLBody.Replace("$UserName$", HttpUtility.HtmlEncode(UserName));

				HTMLTemplate.Append(HTMLBody);

				HTMLTemplate.Append("</p> </body></html>");
				EmailMessage.Body = HTMLTemplate.ToString();
				EmailMessage.IsBodyHtml = true;
			}
		}
	}
}
