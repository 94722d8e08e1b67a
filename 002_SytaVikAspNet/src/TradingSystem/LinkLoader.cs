/*
 * Reads link and image markup snippets from App_Data\Email\LinkConfig.xml and keeps them in the
 * ASP.NET application cache. Each Load method reads the whole file again, takes the InnerXml of
 * the root's child at a fixed index, stores it under a named cache key and returns it. Each Cache
 * method returns the stored value if its key is present and otherwise calls the matching Load
 * method, so the first call fills the cache. Both need HttpContext.Current, so they must run where
 * a request context exists.
 */
using System;
using System.Xml;
using System.Web;
using System.Web.Security;

namespace SytaVik.AspNet.TradingSystem
{
	internal class LinkLoader
	{
		public LinkLoader()
		{
		}

		/// <summary>
		/// Root child indexes: 0 CommonHeaderImage, 1 LoginHeaderImageLink, 2
		/// TermsAndConditionsLink, 3 SytaVikSupportLink, 4 TradingCenterSupportLink, 5
		/// EmailActivationLink, 6 LogInLink; the file's child order must match these.
		/// </summary>
		internal class Load
		{
			public static string EmailActivationLink()
			{
				XmlDocument XmlDocument = new XmlDocument();
				XmlDocument.Load(AppDomain.CurrentDomain.BaseDirectory + "\\App_Data\\Email\\LinkConfig.xml");

				XmlElement XmlDocumentElement = XmlDocument.DocumentElement;

				// InnerXml keeps any markup inside the element, such as an anchor tag, as text,
				// which is why callers insert it into HTML without encoding.
				string Link = XmlDocumentElement.ChildNodes[5].InnerXml;
				// The indexer stores the value with no expiry or file dependency, so later edits
				// to LinkConfig.xml are not seen while the entry stays cached.
				HttpContext.Current.Cache["EmailActivationLink"] = Link;

				return Link;
			}

			public static string LoginHeaderImageLink()
			{
				XmlDocument XmlDocument = new XmlDocument();
				XmlDocument.Load(AppDomain.CurrentDomain.BaseDirectory + "\\App_Data\\Email\\LinkConfig.xml");

				XmlElement XmlDocumentElement = XmlDocument.DocumentElement;

				string Link = XmlDocumentElement.ChildNodes[1].InnerXml;
				HttpContext.Current.Cache["LoginHeaderImageLink"] = Link;

				return Link;
			}

			public static string SytaVikSupportLink()
			{
				XmlDocument XmlDocument = new XmlDocument();
				XmlDocument.Load(AppDomain.CurrentDomain.BaseDirectory + "\\App_Data\\Email\\LinkConfig.xml");

				XmlElement XmlDocumentElement = XmlDocument.DocumentElement;

				string Link = XmlDocumentElement.ChildNodes[3].InnerXml;
				HttpContext.Current.Cache["SytaVikSupportLink"] = Link;

				return Link;
			}

			public static string TradingCenterSupportLink()
			{
				XmlDocument XmlDocument = new XmlDocument();
				XmlDocument.Load(AppDomain.CurrentDomain.BaseDirectory + "\\App_Data\\Email\\LinkConfig.xml");

				XmlElement XmlDocumentElement = XmlDocument.DocumentElement;

				string Link = XmlDocumentElement.ChildNodes[4].InnerXml;
				HttpContext.Current.Cache["TradingCenterSupportLink"] = Link;

				return Link;
			}

			public static string TermsAndConditionsLink()
			{
				XmlDocument XmlDocument = new XmlDocument();
				XmlDocument.Load(AppDomain.CurrentDomain.BaseDirectory + "\\App_Data\\Email\\LinkConfig.xml");

				XmlElement XmlDocumentElement = XmlDocument.DocumentElement;

				string Link = XmlDocumentElement.ChildNodes[2].InnerXml;
				HttpContext.Current.Cache["TermsAndConditionsLink"] = Link;

				return Link;
			}

			public static string LogInLink()
			{
				XmlDocument XmlDocument = new XmlDocument();
				XmlDocument.Load(AppDomain.CurrentDomain.BaseDirectory + "\\App_Data\\Email\\LinkConfig.xml");

				XmlElement XmlDocumentElement = XmlDocument.DocumentElement;

				string Link = XmlDocumentElement.ChildNodes[6].InnerXml;
				HttpContext.Current.Cache["LogInLink"] = Link;

				return Link;
			}

			public static string CommonHeaderImage()
			{
				XmlDocument XmlDocument = new XmlDocument();
				XmlDocument.Load(AppDomain.CurrentDomain.BaseDirectory + "\\App_Data\\Email\\LinkConfig.xml");

				XmlElement XmlDocumentElement = XmlDocument.DocumentElement;

				string Link = XmlDocumentElement.ChildNodes[0].InnerXml;
				HttpContext.Current.Cache["CommonHeaderImage"] = Link;

				return Link;
			}
		} //End Of Load Class

		/// <summary>
		/// Each method returns the cached string when its key is present and otherwise calls the
		/// same-named Load method, which reads the file and caches the value. If the runtime evicts
		/// an entry, the next call reloads it from the file.
		/// </summary>
		internal class Cache
		{
			internal static string CommonHeaderImage()
			{
				// The key checked here must be the same one Load.CommonHeaderImage writes, or
				// every call would read the file again.
				if (HttpContext.Current.Cache["CommonHeaderImage"] == null)
					return Load.CommonHeaderImage();
				else
					return HttpContext.Current.Cache["CommonHeaderImage"].ToString();
			}

			internal static string TermsAndConditionsLink()
			{
				if (HttpContext.Current.Cache["TermsAndConditionsLink"] == null)
					return Load.TermsAndConditionsLink();
				else
					return HttpContext.Current.Cache["TermsAndConditionsLink"].ToString();
			}

			internal static string TradingCenterSupportLink()
			{
				if (HttpContext.Current.Cache["TradingCenterSupportLink"] == null)
					return Load.TradingCenterSupportLink();
				else
					return HttpContext.Current.Cache["TradingCenterSupportLink"].ToString();
			}

			internal static string SytaVikSupportLink()
			{
				if (HttpContext.Current.Cache["SytaVikSupportLink"] == null)
					return Load.SytaVikSupportLink();
				else
					return HttpContext.Current.Cache["SytaVikSupportLink"].ToString();
			}

			internal static string EmailActivationLink()
			{
				if (HttpContext.Current.Cache["EmailActivationLink"] == null)
					return Load.EmailActivationLink();
				else
					return HttpContext.Current.Cache["EmailActivationLink"].ToString();
			}


			internal static string LogInLink()
			{
				if (HttpContext.Current.Cache["LogInLink"] == null)
					return Load.LogInLink();
				else
					return HttpContext.Current.Cache["LogInLink"].ToString();
			}

			internal static string LoginHeaderImageLink()
			{
				if (HttpContext.Current.Cache["LoginHeaderImageLink"] == null)
					return Load.LoginHeaderImageLink();
				else
					return HttpContext.Current.Cache["LoginHeaderImageLink"].ToString();
			}
		} //End Of Cache Class
	}	//End Of Class
}	//End Of Namespace
