using System.IO;
using System.Net.Configuration;
using System.Net.Mail;
using System.Web.Configuration;
using System.Web.Hosting;

namespace SytaVik.AspNet.TradingSystem.BusinessLogicLayer
{
	public class EmailManager
	{
		/// <summary>
		/// Sends a completed message as web.config's mailSettings say (delivery method and pickup directory, which may be a virtual path of the site)
		/// </summary>
		/// <returns>True when the message was sent</returns>
		public static bool SendCompletedEmail(int ToMemberId, int FromMemberId, MailMessage Message)
		{
			SmtpSection Settings = (SmtpSection)WebConfigurationManager.GetSection("system.net/mailSettings/smtp");

			using (SmtpClient Client = new SmtpClient())
			{
				Client.DeliveryMethod = Settings.DeliveryMethod;

				if (Settings.DeliveryMethod == SmtpDeliveryMethod.SpecifiedPickupDirectory)
				{
					Client.PickupDirectoryLocation = Settings.SpecifiedPickupDirectory.PickupDirectoryLocation;
					if (Client.PickupDirectoryLocation.StartsWith("~"))
						Client.PickupDirectoryLocation = HostingEnvironment.MapPath(Client.PickupDirectoryLocation);
					Directory.CreateDirectory(Client.PickupDirectoryLocation);
				}

				try
				{
					Client.Send(Message);
					return true;
				}
				catch (SmtpException)
				{
					return false;
				}
			}
		}
	}
}
