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

		internal class Load
		{
			public static string EmailActivationLink()
			{
				XmlDocument XmlDocument = new XmlDocument();
				XmlDocument.Load(AppDomain.CurrentDomain.BaseDirectory + "\\App_Data\\Email\\LinkConfig.xml");

				XmlElement XmlnHeader = XmlDocument.DocumentElement;
				XmlNode node = XmlnHeader.ChildNodes[5].ChildNodes[0];

				string TO_Select = XmlnHeader.ChildNodes[5].InnerXml;
				HttpContext.Current.Cache["EmailActivationLink"] = TO_Select;

				return TO_Select;
			}

			public static string LoginHeaderImageLink()
			{
				XmlDocument XmlDocument = new XmlDocument();
				XmlDocument.Load(AppDomain.CurrentDomain.BaseDirectory + "\\App_Data\\Email\\LinkConfig.xml");

				XmlElement XmlnHeader = XmlDocument.DocumentElement;
				XmlNode node = XmlnHeader.ChildNodes[1].ChildNodes[0];

				string TO_Select = XmlnHeader.ChildNodes[1].InnerXml;
				HttpContext.Current.Cache["LoginHeaderImageLink"] = TO_Select;

				return TO_Select;
			}

			public static string SytaVikSupportLink()
			{
				XmlDocument XmlDocument = new XmlDocument();
				XmlDocument.Load(AppDomain.CurrentDomain.BaseDirectory + "\\App_Data\\Email\\LinkConfig.xml");

				XmlElement XmlnHeader = XmlDocument.DocumentElement;
				XmlNode node = XmlnHeader.ChildNodes[3].ChildNodes[0];

				string TO_Select = XmlnHeader.ChildNodes[3].InnerXml;
				HttpContext.Current.Cache["SytaVikSupportLink"] = TO_Select;

				return TO_Select;
			}

			public static string TradingCenterSupportLink()
			{
				XmlDocument XmlDocument = new XmlDocument();
				XmlDocument.Load(AppDomain.CurrentDomain.BaseDirectory + "\\App_Data\\Email\\LinkConfig.xml");

				XmlElement XmlnHeader = XmlDocument.DocumentElement;
				XmlNode node = XmlnHeader.ChildNodes[4].ChildNodes[0];

				string TO_Select = XmlnHeader.ChildNodes[4].InnerXml;
				HttpContext.Current.Cache["TradingCenterSupportLink"] = TO_Select;

				return TO_Select;
			}

			public static string TermsAndConditionsLink()
			{
				XmlDocument XmlDocument = new XmlDocument();
				XmlDocument.Load(AppDomain.CurrentDomain.BaseDirectory + "\\App_Data\\Email\\LinkConfig.xml");

				XmlElement XmlnHeader = XmlDocument.DocumentElement;
				XmlNode node = XmlnHeader.ChildNodes[2].ChildNodes[0];

				string TO_Select = XmlnHeader.ChildNodes[2].InnerXml;
				HttpContext.Current.Cache["TermsAndConditionsLink"] = TO_Select;

				return TO_Select;
			}

			public static string LogInLink()
			{
				XmlDocument XmlDocument = new XmlDocument();
				XmlDocument.Load(AppDomain.CurrentDomain.BaseDirectory + "\\App_Data\\Email\\LinkConfig.xml");

				XmlElement XmlnHeader = XmlDocument.DocumentElement;
				XmlNode node = XmlnHeader.ChildNodes[6].ChildNodes[0];

				string TO_Select = XmlnHeader.ChildNodes[6].InnerXml;
				HttpContext.Current.Cache["LogInLink"] = TO_Select;

				return TO_Select;
			}

			public static string CommonHeaderImage()
			{
				XmlDocument XmlDocument = new XmlDocument();
				XmlDocument.Load(AppDomain.CurrentDomain.BaseDirectory + "\\App_Data\\Email\\LinkConfig.xml");

				XmlElement XmlnHeader = XmlDocument.DocumentElement;
				XmlNode node = XmlnHeader.ChildNodes[0].ChildNodes[0];

				string TO_Select = XmlnHeader.ChildNodes[0].InnerXml;
				HttpContext.Current.Cache["CommonHeaderImage"] = TO_Select;

				return TO_Select;
			}
		} //End Of Load Class

		internal class Cache
		{
			internal static string CommonHeaderImage()
			{
				if (HttpContext.Current.Cache["CommonHeaderImage"] == null)
					return Load.CommonHeaderImage();
				else
					return HttpContext.Current.Cache["CommonHeaderImage"].ToString();
			}

			internal static string TermsAndConditoinsLink()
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
