/*
 * A single shared instance whose property reads appSettings on every access. It gives null when
 * the key is missing.
 */
using System.Web.Configuration;

namespace SytaVik.AspNet.TradingSystem.BusinessLogicLayer
{
	/// <summary>
	/// The site's settings, from web.config's appSettings
	/// </summary>
	public class SiteSettings
	{
		static readonly SiteSettings Instance = new SiteSettings();

		private SiteSettings()
		{
		}

		public static SiteSettings Current
		{
			get { return Instance; }
		}

		public string SiteEmailFromField
		{
			get { return WebConfigurationManager.AppSettings["SiteEmailFromField"]; }
		}
	}
}
