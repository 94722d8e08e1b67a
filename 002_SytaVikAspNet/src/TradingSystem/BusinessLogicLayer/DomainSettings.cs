/*
 * Reads five appSettings keys into a new DomainSettings on each call to GetSharedSettings. The
 * fields are plain and public, so callers may change their copy.
 */
using System.Web.Configuration;

namespace SytaVik.AspNet.TradingSystem.BusinessLogicLayer
{
	/// <summary>
	/// The domain's settings shared by the site's e-mails, from web.config's appSettings
	/// </summary>
	public class DomainSettings
	{
		public bool DynamicEmailEnabled;
		public string DynamicEmailAddress;
		public string SiteEmailAddress;
		public string SiteName;
		public string DomainName;

		public static DomainSettings GetSharedSettings()
		{
			DomainSettings Settings = new DomainSettings();
			// bool.Parse throws ArgumentNullException when the key is missing, and FormatException
			// unless the value is "true" or "false" in any case.
			Settings.DynamicEmailEnabled = bool.Parse(WebConfigurationManager.AppSettings["DynamicEmailEnabled"]);
			// A missing key leaves this and the next string fields null.
			Settings.DynamicEmailAddress = WebConfigurationManager.AppSettings["DynamicEmailAddress"];
			Settings.SiteEmailAddress = WebConfigurationManager.AppSettings["SiteEmailAddress"];
			Settings.SiteName = WebConfigurationManager.AppSettings["SiteName"];
			Settings.DomainName = WebConfigurationManager.AppSettings["DomainName"];
			return Settings;
		}
	}
}
