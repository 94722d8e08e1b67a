/*
 * Gives one shared instance that reads the app name from appSettings and builds the site's root
 * url from the current request.
 */
using System;
using System.Web;
using System.Web.Configuration;

namespace SytaVik.AspNet
{
	public class SystemManager
	{
		static readonly SystemManager Instance = new SystemManager();

		private SystemManager()
		{
		}

		public static SystemManager Current
		{
			get { return Instance; }
		}

		public string ApplicationClassName
		{
			get { return WebConfigurationManager.AppSettings["ApplicationClassName"]; }
		}

		/// <summary>
		/// The site's root url, from the current request
		/// </summary>
		public Uri BuildSiteUrl()
		{
			HttpRequest Request = HttpContext.Current.Request;
			return new Uri(Request.Url.GetLeftPart(UriPartial.Authority) + Request.ApplicationPath.TrimEnd('/') + "/");
		}

		public string GetSiteUrl()
		{
			return BuildSiteUrl().ToString().TrimEnd('/');
		}
	}
}
