/*
 * Builds application-relative URLs from page, handler and directory enums plus query pairs, reads
 * query values back from the current request, and records click and impression counts per link in
 * an XML response document. One shared instance is created lazily by GetInstance under a lock. It
 * holds persisted LinkManagerData whose ResponseXmlDoc lives in memory and is written to
 * LinkResponse.xml under the data directory whenever the property is assigned a document that has
 * a root. Startup tries the saved configuration first, then an existing directory and response
 * file, and otherwise Reset creates both. The AppendUrl overloads chain together: a page, handler
 * or directory part ending in "?", then a first query pair without "&", then later pairs each with
 * a leading "&".
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Xml;
using System.IO;
using System.Runtime.CompilerServices;

namespace SytaVik.AspNet
{
	public class LinkManager : Management<LinkManager.LinkManagerData>, IResetable<LinkManager>
	{
		#region " - [Fields] - "

		#region - Constant Fields -

		/// <summary>
		/// Prefix left on a query key when a URL written with "&amp;amp;" is split on "&amp;", so
		/// "&amp;amp;Id=5" yields the key "amp;Id"; ReceiveUrlQuery also looks up keys with this
		/// prefix.
		/// </summary>
		public const string AmpersandEncoded = "amp;";

		#endregion

		#region - Static Fields -

		/// <summary>
		/// The one shared instance, assigned in GetInstance before any loading step because the
		/// loading helpers read Instance and Current themselves.
		/// </summary>
		static LinkManager Instance;

		#endregion

		#endregion

		#region " - [Constructors] - "

		/// <summary>
		/// Initializes a new instance of the <see cref="LinkManager"/> class.
		/// </summary>
		private LinkManager()
		{
			// Load failures are swallowed so construction always completes; GetInstance then
			// decides how to fill the state from which files exist.
			try
			{
				LoadData();
			}
			catch
			{
			}
		}

		#endregion

		#region " - [Properties] - "

		#region - Static Properties -

		/// <summary>
		/// Every access goes through the synchronized GetInstance, so the first use creates and
		/// loads the singleton.
		/// </summary>
		public static LinkManager Current
		{
			get
			{
				return GetInstance();
			}
		}

		string DirectoryMappedPath
		{
			get
			{
				return HttpContext.Current.Server.MapPath(Persisted.DataDirectory);
			}
		}

		/// <summary>
		/// Resolved through Current rather than this, so it always points into the singleton's data
		/// directory.
		/// </summary>
		string ResponseDocFullMappedPath
		{
			get
			{
				return Current.DirectoryMappedPath.Add("LinkResponse").Add(".xml");
			}
		}

		public XmlDocument ResponseXmlDoc
		{
			get
			{
				return Persisted.ResponseXmlDoc;
			}
			// Assigning stores the document in the persisted data. Only when it has a root element
			// does it also write the response file and save the configuration, so an empty new
			// XmlDocument is held in memory without touching disk.
			set
			{
				Persisted.ResponseXmlDoc = value;
				if (value.DocumentElement.IsNotNull())
				{
					value.Save(ResponseDocFullMappedPath);
					SaveData();
				}
			}
		}

		public string ExecutionFilePath
		{
			get
			{
				return HttpContext.Current.Request.CurrentExecutionFilePath;
			}
		}

		public string LogicalPath
		{
			get
			{
				return Net.Utility.RemovePathExtension(ExecutionFilePath).FromCamelCase();
			}
		}

		public string LogicalPathName
		{
			get
			{
				// Removes every lowercase "default" and every slash, so "/about/default" becomes
				// "about"; the match is case-sensitive.
				return LogicalPath.Replace("default", "").Replace("/", "");
			}
		}

		public string LogicalPathDecriptiveName
		{
			get
			{
				// An empty name gives an empty string; otherwise the name goes through
				// BeforeUpperCaseCharacters.
				if (LogicalPathName.IsNotNullOrEmpty())
					return Net.Utility.Convert.BeforeUpperCaseCharacters(Current.LogicalPathName);
				else
					return string.Empty;
			}
		}

		#endregion

		#endregion

		#region " - [Methods] - "

		#region - Private Methods -

		#region - Support Methods -

		/// <summary>
		/// True only when both the mapped data directory and the response file exist; GetInstance
		/// relies on this when the configuration file is missing.
		/// </summary>
		bool CheckEnvironmentSetup()
		{
			bool Exists = Directory.Exists(HttpContext.Current.Server.MapPath(Persisted.DataDirectory));

			if (!Exists)
				return false;

			Exists = File.Exists(Instance.ResponseDocFullMappedPath);

			if (!Exists)
				return false;

			return true;
		}

		#endregion

		#endregion

		#region - Safe Methods - 

		#region - AppendUrl -

		public static string AppendUrl(VirtualPage Page)
		{
			return AppendUrl(Page, false);
		}

		public static string AppendUrl(VirtualPage Page, bool InitiateQueryString)
		{
			return AppendUrl(Page, InitiateQueryString, true);
		}

		/// <summary>
		/// Starts from "~/", adds the page enum as converted by BeforeUpperCaseCharacters with "/"
		/// as separator, then ".aspx". With shortening on, an exact "Default.aspx" is removed so
		/// the URL ends at its directory slash; a lowercase "default.aspx" is left alone.
		/// InitiateQueryString adds "?" so a first query pair can follow directly.
		/// </summary>
		public static string AppendUrl(VirtualPage Page, bool InitiateQueryString, bool EnableShortening)
		{
			StringBuilder Url = new StringBuilder("~/");
			Url.Append(Net.Utility.Convert.BeforeUpperCaseCharacters(Page,"/"));
			Url.Append(".aspx");

			if (EnableShortening)
				Url.Replace("Default.aspx", string.Empty);

			if (InitiateQueryString)
				Url.Append("?");

			return Url.ToString();
		}

		public static string AppendUrl(VirtualPage Page, QueryOperator QueryOperator)
		{
			// The page part already ends in "?", so the pair is built as the first one with no
			// "&". The value is null here, and appending null writes nothing, giving "Name=".
			return AppendUrl(Page, true) + AppendUrl(QueryOperator, null, true);
		}

		/// <summary>
		/// Added to Provide for the Content Management System Rewrite in Global.asax
		/// </summary>
		public static string AppendUrl(VirtualPage Page, bool EnableShortening, QueryOperator QueryOperator)
		{
			return AppendUrl(Page, true, EnableShortening) + AppendUrl(QueryOperator, null, true);
		}

		public static string AppendUrl(VirtualPage Page, QueryOperator QueryOperator, object QueryValue)
		{
			return AppendUrl(Page, true) + AppendUrl(QueryOperator, QueryValue, true);
		}

		public static string AppendUrl(VirtualPage Page, QueryOperator Query1, object QueryValue1, QueryOperator Query2, object QueryValue2) 
		{
			// Later pairs pass IsFirstQuery false to get a leading "&". For a page converting to
			// "Page", pairs (A,1) and (B,2) give "~/Page.aspx?A=1&B=2".
			return AppendUrl(Page, Query1, QueryValue1) + AppendUrl(Query2, QueryValue2, false);
		}

		public static string AppendUrl(VirtualPage Page, QueryOperator Query1, object QueryValue1, QueryOperator Query2, object QueryValue2, QueryOperator Query3, object QueryValue3)
		{
			return AppendUrl(Page, Query1, QueryValue1, Query2, QueryValue2) + AppendUrl(Query3, QueryValue3, false);
		}

		public static string AppendUrl(VirtualHandler Handler)
		{
			return AppendUrl(Handler, false);
		}

		public static string AppendUrl(VirtualHandler Handler, QueryOperator Query, object QueryValue)
		{
			return AppendUrl(Handler, true) + AppendUrl(Query, QueryValue, true);
		}

		public static string AppendUrl(VirtualHandler Handler, QueryOperator Query1, object QueryValue1, QueryOperator Query2, object QueryValue2)
		{
			return AppendUrl(Handler, Query1, QueryValue1).Add(AppendUrl(Query2, QueryValue2, false));
		}

		public static string AppendUrl(VirtualHandler Handler, QueryOperator Query1, object QueryValue1, QueryOperator Query2, object QueryValue2, QueryOperator Query3, object QueryValue3)
		{
			return AppendUrl(Handler, Query1, QueryValue1, Query2, QueryValue2) + AppendUrl(Query3, QueryValue3, false);
		}

		public static string AppendUrl(VirtualHandler Handler, QueryOperator Query1, object QueryValue1, QueryOperator Query2, object QueryValue2, QueryOperator Query3, object QueryValue3, QueryOperator QueryOperator4, object QueryValue4)
		{
			return AppendUrl(Handler, Query1, QueryValue1, Query2, QueryValue2, Query3, QueryValue3).Add(AppendUrl(QueryOperator4, QueryValue4, false));
		}

		public static string AppendUrl(VirtualHandler Handler, QueryOperator Query1, object QueryValue1, QueryOperator Query2, object QueryValue2,
									   QueryOperator Query3, object QueryValue3, QueryOperator QueryOperator4, object QueryValue4,
									   QueryOperator QueryOperator5, object QueryValue5)
		{
			return AppendUrl(Handler, Query1, QueryValue1, Query2, QueryValue2, Query3, QueryValue3, QueryOperator4, QueryValue4).Add(AppendUrl(QueryOperator5, QueryValue5, false));
		}

		/// <summary>
		/// The remote request handler maps to "~/System/Remote/Request.ashx". Any other handler
		/// becomes "~/System/" plus the application class name, "/Handle/", the handler's enum name
		/// and ".ashx".
		/// </summary>
		public static string AppendUrl(VirtualHandler Handler, bool InitiateQueryString)
		{
			StringBuilder Url = new StringBuilder("~/System/");

			switch (Handler)
			{
				case VirtualHandler.RemoteRequestHandler:
					Url.Append("Remote/Request");
					break;

				default:
					Url.Append(SystemManager.Current.ApplicationClassName);
					Url.Append("/Handle/");
					Url.Append(Handler);
					break;
			}
			Url.Append(".ashx");

			if (InitiateQueryString)
				Url.Append("?");

			return Url.ToString();
		}

		public static string AppendUrl(VirtualDirectory Directory)
		{
			return AppendUrl(Directory, false);
		}

		/// <summary>
		/// Directory URLs always end in "/", and "?" goes right after it when requested.
		/// </summary>
		public static string AppendUrl(VirtualDirectory Directory, bool InitiateQueryString)
		{
			StringBuilder Url = new StringBuilder("~/");
			Url.Append(Net.Utility.Convert.BeforeUpperCaseCharacters(Directory,"/"));
			Url.Append("/");

			if (InitiateQueryString)
				Url.Append("?");

			return Url.ToString();
		}

		public static string AppendUrl(VirtualDirectory Directory, QueryOperator QueryOperator, object QueryValue)
		{
			return AppendUrl(Directory, true).Add(AppendUrl(QueryOperator, QueryValue, true));
		}

		public static string AppendUrl(QueryOperator QueryOperator, object QueryValue, bool IsFirstQuery)
		{
			return AppendUrl(QueryOperator, QueryValue, IsFirstQuery, LinkFormat.ClearText);
		}

		public static string AppendUrl(QueryOperator Query1, object QueryValue1, bool IsFirstQuery, QueryOperator Query2, object QueryValue2)
		{
			return AppendUrl(Query1, QueryValue1, IsFirstQuery).Add(AppendUrl(Query2, QueryValue2, false));
		}

		public static string AppendUrl(QueryOperator Query1, object QueryValue1, bool IsFirstQuery, QueryOperator Query2, object QueryValue2, QueryOperator QueryOperator3, object QueryValue3)
		{
			return AppendUrl(Query1, QueryValue1, IsFirstQuery, Query2, QueryValue2).Add(AppendUrl(QueryOperator3, QueryValue3, false));
		}

		public static string AppendUrl(QueryOperator Query1, object QueryValue1, bool IsFirstQuery, QueryOperator Query2, object QueryValue2, QueryOperator QueryOperator3, object QueryValue3, QueryOperator QueryOperator4, object QueryValue4)
		{
			return AppendUrl(Query1, QueryValue1, IsFirstQuery, Query2, QueryValue2, QueryOperator3, QueryValue3).Add(AppendUrl(QueryOperator4, QueryValue4, false));
		}

		/// <summary>
		/// Non-first pairs get a leading "&amp;". ClearText writes the enum name and HashEncrypt
		/// writes that name's GetHashCode; any other format writes no name before "=". The value is
		/// appended through its ToString with no URL encoding.
		/// </summary>
		public static string AppendUrl(QueryOperator QueryOperator, object QueryValue, bool IsFirstQuery, LinkFormat Format)
		{
			StringBuilder Url = new StringBuilder();

			if (!IsFirstQuery)
				Url.Append("&");

			switch (Format)
			{
				case LinkFormat.HashEncrypt:
					Url.Append(QueryOperator.ToString().GetHashCode());
					break;

				case LinkFormat.ClearText:

					Url.Append(QueryOperator.ToString());
					break;
			}

			Url.Append("=");

			Url.Append(QueryValue);

			return Url.ToString();
		}

		#endregion

		/// <summary>
		/// Keeps only the text after the last "/" of the page URL and appends it to the directory
		/// URL. With default shortening a Default page leaves an empty name, so the result is just
		/// the directory URL.
		/// </summary>
		public static string AppendUrl(VirtualDirectory Directory, VirtualPage Page)
		{
			string PageUrl = AppendUrl(Page);
			int Start = PageUrl.LastIndexOf("/");
			string PageName = PageUrl.Remove(0, Start + 1);

			return AppendUrl(Directory) + PageName;
		}

		#region - XmlMenuItem Methods -

		/// <summary>
		/// Adds an "Item" child describing the menu item. Keywords are joined with ", ", so
		/// ["news","sport"] gives "news, sport" and an empty list gives an empty attribute; Weight
		/// is always 100.
		/// </summary>
		public static XmlNode CreateNewMenuItemNode(XmlNode ParentXmlNode, System.Web.UI.WebControls.MenuItem MenuItem, Guid Guid, bool ImpressionRequired, bool Visible, List<string> Keywords)
		{
			XmlNode CreatedXmlNode = ParentXmlNode.CreateChildNode("Item");
			string KeywordString = string.Empty;

			CreatedXmlNode.SetAttribute("DynamicLinkId", Guid);
			CreatedXmlNode.SetAttribute("LinkTitle", MenuItem.Text);
			CreatedXmlNode.SetAttribute("ReturnUrl", MenuItem.NavigateUrl);
			CreatedXmlNode.SetAttribute("IconUrl", MenuItem.ImageUrl);
			CreatedXmlNode.SetAttribute("LinkDescription", MenuItem.ToolTip);

			foreach (string Keyword in Keywords)
				if (KeywordString.IsNullOrEmpty())
				{
					KeywordString = KeywordString.Add(Keyword);
				}
				else
				{
					KeywordString = KeywordString.Add(", ").Add(Keyword);
				}

			CreatedXmlNode.SetAttribute("Keywords", KeywordString);
			CreatedXmlNode.SetAttribute("ImpressionRequired", ImpressionRequired);
			CreatedXmlNode.SetAttribute("Visible", Visible);
			CreatedXmlNode.SetAttribute("Weight", 100);

			ParentXmlNode.AppendChild(CreatedXmlNode);

			return CreatedXmlNode;
		}

		#endregion

		#region - DoesUrlContain -

		/// <summary>
		/// Determine if the current url contains (insensitive to order) 
		/// </summary>
		public bool UrlContains(QueryOperator QueryOperator)
		{
			// True when the parameter is present with a non-empty value under any key form
			// ReceiveUrlQuery checks.
			return !string.IsNullOrEmpty(ReceiveUrlQuery(QueryOperator));
		}

		/// <summary>
		/// Determins if the BrowserRequestIncludesVirtualPage
		/// </summary>
		public static bool DoesUrlContain(VirtualPage VirtualPage)
		{
			// A substring test of the execution path against the page URL without "~". Because
			// shortening is on, a Default page such as "~/A/Default.aspx" becomes "/A/" and
			// matches any path under that directory.
			return HttpContext.Current.Request.CurrentExecutionFilePath.Contains(AppendUrl(VirtualPage,false).Replace("~", string.Empty));
		}

		public static bool DoesUrlContain(VirtualDirectory VirtualDirectory)
		{
			return HttpContext.Current.Request.CurrentExecutionFilePath.Contains(AppendUrl(VirtualDirectory, false).Replace("~", string.Empty));
		}

		public static bool DoesUrlContain(QueryOperator QueryOperator)
		{
			return ReceiveUrlQuery(QueryOperator).IsNotNullOrEmpty();
		}

		public static bool DoesUrlContain(QueryOperator QueryOperator, HttpContext HttpContext)
		{
			return ReceiveUrlQuery(QueryOperator, HttpContext).IsNotNullOrEmpty();
		}

		public static bool DoesUrlContain<T>(QueryOperator QueryOperator, T QueryValue)
		{
			return DoesUrlContain(QueryOperator, HttpContext.Current, QueryValue);
		}

		public static bool DoesUrlContain<T>(QueryOperator QueryOperator, HttpContext HttpContext, T QueryValue)
		{
			// Exact string equality of QueryValue.ToString() with the raw query value, so a bool
			// true matches only "True"; a null QueryValue throws.
			return QueryValue.ToString() == ReceiveUrlQuery(QueryOperator, HttpContext);
		}

		#endregion

		#region - GenerateUrl -

		public static string GenerateUrl(VirtualPage Page)
		{
			// Absolute URL: the site URL, a slash, then the page path with its "~/" removed.
			return SystemManager.Current.GetSiteUrl().Add("/").Add(AppendUrl(Page).Replace("~/", ""));
		}

		public static string GenerateUrl(VirtualPage Page, QueryOperator Operator, object Query)
		{
			return GenerateUrl(Page).Add("?").Add(AppendUrl(Operator, Query, true));
		}

		#endregion

		#region - Properties -

		/// <summary>
		/// The host name of the current request
		/// </summary>
		public string Host
		{
			get { return HttpContext.Current.Request.Url.Host; }
		}

		public string UrlProtocol
		{
			get { return HttpContext.Current.Request.IsSecureConnection ? "https://" : "http://"; }
		}

		public string CommunitiesUrlRootAuto
		{
			get
			{
				// On the portal's own host the root comes from BuildSiteUrl with trailing slashes
				// trimmed and exactly one added back. A local secure request throws. Every other
				// request gets the current scheme plus the fixed portal host, and the local and
				// remote branches return the same value.
				if (Host == "www.portal.example")
				{
					return SystemManager.Current.BuildSiteUrl().ToString().TrimEnd('/').Add("/");
				}
				else if (HttpContext.Current.Request.IsLocal && HttpContext.Current.Request.IsSecureConnection)
				{
					throw new HttpException("Secure Request not possible on Local Host..");
				}
				else if (HttpContext.Current.Request.IsLocal)
				{
					return Current.UrlProtocol.Add("www.portal.example").Add("/");
				}
				else
				{
					return Current.UrlProtocol.Add("www.portal.example").Add("/");
				}
			}
		}

		#endregion

		public static string ReceiveUrlQuery()
		{
			// -1 is a sentinel for "no specific key", which returns the whole query string
			// decoded.
			return ReceiveUrlQuery((QueryOperator)(-1));
		}

		public static string ReceiveUrlQuery(QueryOperator QueryOperator)
		{
			return ReceiveUrlQuery(QueryOperator, string.Empty);
		}

		public static string ReceiveUrlQuery(QueryOperator QueryOperator, HttpContext Context)
		{
			return ReceiveUrlQuery(QueryOperator, Context, string.Empty);
		}

		public static T ReceiveUrlQuery<T>(QueryOperator QueryOperator, T DefaultValue)
		{
			return ReceiveUrlQuery(QueryOperator, HttpContext.Current, DefaultValue);
		}

		/// <summary>
		/// The default goes down as text, so a missing key yields that text and it converts back to
		/// T. When the found text can't convert to T the default is returned, so "?Page=abc" with
		/// default 1 gives 1.
		/// </summary>
		public static T ReceiveUrlQuery<T>(QueryOperator QueryOperator, HttpContext Context, T DefaultValue)
		{
			object Result;

			Result = ReceiveUrlQuery(QueryOperator, Context, DefaultValue.ToString(), false);

			if (Result.CanConvertTo<T>())
				return Result.ConvertTo<T>();
			else
				return DefaultValue;
		}

		/// <summary>
		/// Keys are tried in this order: hash of the name, hash of "amp;"+name, plain name,
		/// "amp;"+name. The first non-null match wins and OrOnNullOrEmpty then applies
		/// DefaultValue, so values written in HashEncrypt or ClearText form, or split at
		/// "&amp;amp;", can all be read.
		/// </summary>
		private static string ReceiveUrlQuery(QueryOperator QueryOperator, HttpContext Context, string DefaultValue, bool NotImplementedThrowOnError)
		{
			System.Collections.Specialized.NameValueCollection NameValueCollection = Context.Request.QueryString;

			if ((int)QueryOperator == -1)
				return System.StringExtensions.DecodeUrl(NameValueCollection.ToString());

			string OperatorString = QueryOperator.ToString();
			string EncodedAmpersandOperatorString = AmpersandEncoded.Add(OperatorString);
			string HashedOperatorString = OperatorString.GetHashCode().ToString();
			string EncodedAmpersandHashedOperatorString = AmpersandEncoded.Add(OperatorString).GetHashCode().ToString();

			return (NameValueCollection[HashedOperatorString] ??
						   NameValueCollection[EncodedAmpersandHashedOperatorString] ??
						   NameValueCollection[OperatorString] ??
						   NameValueCollection[EncodedAmpersandOperatorString]).OrOnNullOrEmpty(DefaultValue);
		}

		/// <summary>
		/// The first assignment goes through the setter with a rootless document, so nothing is
		/// written, and Load then fills that same document in place. When the path is empty or the
		/// file is missing, InitializeResponseXmlFile supplies a document and assigning it saves it
		/// to the response file.
		/// </summary>
		public static XmlDocument LoadResponseXmlData(string MappedPath)
		{
			Instance.ResponseXmlDoc = new XmlDocument();

			if (MappedPath.IsNotNullOrEmpty() && File.Exists(MappedPath))
				Instance.ResponseXmlDoc.Load(MappedPath);
			else
				Instance.ResponseXmlDoc = InitializeResponseXmlFile();

			return Instance.ResponseXmlDoc;
		}

		/// <summary>
		/// Creates the data directory and a response file holding an empty LinkResponses root when
		/// either is missing, then loads the file from disk.
		/// </summary>
		static XmlDocument InitializeResponseXmlFile()
		{
			//Determine if the Directory exists, if not LIVE dangerously and create the directory.
			if (!Directory.Exists(Instance.DirectoryMappedPath))
				Directory.CreateDirectory(Instance.DirectoryMappedPath);

			//Determine if the Xml File exists, if not create it, and populate a default value.
			if (!File.Exists(Instance.ResponseDocFullMappedPath))
			{
				// The stream from Create is closed first so AppendText can open the same file;
				// otherwise the second open meets the still-held handle.
				File.Create(Instance.ResponseDocFullMappedPath).Close();
				StreamWriter streamWriter = File.AppendText(Instance.ResponseDocFullMappedPath);
				streamWriter.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
				streamWriter.WriteLine("<LinkResponses>");
				streamWriter.WriteLine("</LinkResponses>");
				streamWriter.Flush();
				streamWriter.Close();
			}

			XmlDocument ResponseXmlDoc = new XmlDocument();
			ResponseXmlDoc.Load(Current.ResponseDocFullMappedPath);
			return ResponseXmlDoc;
		}

		#endregion

		protected override string GetXmlFullVirtualFilePath()
		{
			// LastIndexOf finds the trailing slash, so Left keeps "~/App_Data/System/LinkManager"
			// and ".config" is appended, placing the configuration file beside the data directory
			// rather than inside it.
			return "~/App_Data/System/LinkManager/".Left("~/App_Data/System/LinkManager/".LastIndexOf("/")).Add(".config");
		}

		public string GetForwardLinkUrl(Guid LinkGuid, RequestSource RequestSource)
		{
			// Result: the portal root, then the System directory path without "~/" and ending in
			// "?", then DynamicLinkId as the first pair and RequestSource after "&".
			StringBuilder Url = new StringBuilder(CommunitiesUrlRootAuto);

			Url.Append(AppendUrl(VirtualDirectory.System, true).Replace("~/", ""));
			Url.Append(AppendUrl(QueryOperator.DynamicLinkId, LinkGuid.ToString(), true));
			Url.Append(AppendUrl(QueryOperator.RequestSource, RequestSource, false));

			return Url.ToString();
		}

		/// <summary>
		/// Replaces all persisted state with fresh defaults, reloads or creates the response
		/// document, and saves the configuration; it acts on the singleton whichever instance it is
		/// called on.
		/// </summary>
		public LinkManager Reset()
		{
			Instance.Persisted = new LinkManagerData();
			Instance.Persisted.ResponseXmlDoc = LoadResponseXmlData(Instance.ResponseDocFullMappedPath);
			Instance.SaveData();
			return Instance;
		}

		/// <summary>
		/// Synchronized on a static method locks the LinkManager type, so only one thread builds
		/// the instance. Instance is set before loading because the helpers call Current again; the
		/// lock is re-entrant and Instance is already non-null, so that call returns at once
		/// instead of building another.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		internal static LinkManager GetInstance()
		{
			string XmlFileMappedPath;

			if (Instance.IsNull())
			{
				Instance = new LinkManager();
				XmlFileMappedPath = HttpContext.Current.Server.MapPath(Instance.GetXmlFullVirtualFilePath());

				if (File.Exists(XmlFileMappedPath))
				{
					Instance.LoadData();
				}
				else if (Instance.CheckEnvironmentSetup()) //Well the Xml File might not exist, but everything else looks fine..
				{
					//Update the Configuration though to take advantage of any changes to the system.
					Instance.Persisted.ResponseXmlDoc = LoadResponseXmlData(Instance.ResponseDocFullMappedPath);
					Instance.SaveData();
				}
				else
				{
					Instance.Reset();
				}
			}
			return Instance;
		}

		#endregion

		#region " - [Types] - "

		public class Analytics
		{
			/// <summary>
			/// Matches a Link by both id and source, so counts are kept separately for each link
			/// and source pair.
			/// </summary>
			private const string SelectSingleNodeFormat = "descendant::Link[@DynamicLinkId='{0}' and @RequestSource='{1}']";

			/// <summary>
			/// Synchronized locks the Analytics type, which the three-argument RecordImpression
			/// shares, so click and impression updates don't interleave.
			/// </summary>
			[MethodImpl(MethodImplOptions.Synchronized)]
			public static void RecordClick(Guid DynamicLinkGuid, RequestSource RequestSource)
			{
				XmlDocument TemporaryXmlDocument = LinkManager.Current.ResponseXmlDoc;
				XmlElement XmlDocumentElement = TemporaryXmlDocument.DocumentElement;

				XmlNode ExistingNode = XmlDocumentElement.SelectSingleNode(string.Format(SelectSingleNodeFormat, DynamicLinkGuid, RequestSource));

				int CurrentClickCount;
				XmlNode CreatedXmlNode;

				if (ExistingNode != null)
				{
					CurrentClickCount = int.Parse(ExistingNode.GetAttribute("ClickCount"));
					CurrentClickCount++;
					// The shallow clone copies the attributes but no children. ReplaceChild needs
					// the original to be a direct child of the root, which holds for Link nodes
					// appended here.
					CreatedXmlNode = ExistingNode.CloneNode(false);
					CreatedXmlNode.Attributes["ClickCount"].Value = CurrentClickCount.ToString();

					XmlDocumentElement.ReplaceChild(CreatedXmlNode, ExistingNode);
				}
				else
				{
					// A first click creates the Link with both ClickCount and ImpressionCount
					// starting at 1.
					CreatedXmlNode = TemporaryXmlDocument.CreateElement("Link");
					XmlAttribute DynamicLinkIdAttribute = TemporaryXmlDocument.CreateAttribute("DynamicLinkId");
					XmlAttribute ClickCountAttribute = TemporaryXmlDocument.CreateAttribute("ClickCount");
					XmlAttribute ImpressionCountAttribute = TemporaryXmlDocument.CreateAttribute("ImpressionCount");
					// The enum name of QueryOperator.RequestSource gives the attribute name
					// "RequestSource", which the XPath filter reads.
					XmlAttribute RequestSourceAttribute = TemporaryXmlDocument.CreateAttribute(QueryOperator.RequestSource.ToString());

					CreatedXmlNode.Attributes.Append(DynamicLinkIdAttribute);
					CreatedXmlNode.Attributes.Append(ClickCountAttribute);
					CreatedXmlNode.Attributes.Append(ImpressionCountAttribute);
					CreatedXmlNode.Attributes.Append(RequestSourceAttribute);

					CreatedXmlNode.Attributes["DynamicLinkId"].Value = DynamicLinkGuid.ToString();
					CreatedXmlNode.Attributes["ClickCount"].Value = "1";
					CreatedXmlNode.Attributes["ImpressionCount"].Value = "1";
					CreatedXmlNode.Attributes[QueryOperator.RequestSource.ToString()].Value = RequestSource.ToString();

					XmlDocumentElement.AppendChild(CreatedXmlNode);
				}

				// Reassigning the property is what writes the updated document to disk and saves
				// the configuration; the in-place edits alone stay in memory.
				LinkManager.Instance.ResponseXmlDoc = TemporaryXmlDocument;
			}

			public static void RecordImpression(Guid DynamicLinkGuid, RequestSource RequestSource)
			{
				RecordImpression(string.Empty, DynamicLinkGuid, RequestSource);
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			public static void RecordImpression(string ReferingUrl, Guid DynamicLinkGuid, RequestSource RequestSource)
			{
				XmlDocument TemporaryXmlDocument = LinkManager.Current.ResponseXmlDoc;
				XmlElement XmlDocumentElement = TemporaryXmlDocument.DocumentElement;

				XmlNode ExistingNode = XmlDocumentElement.SelectSingleNode(string.Format(SelectSingleNodeFormat, DynamicLinkGuid, RequestSource));

				int CurrentImpressionCount;
				XmlNode CreatedXmlNode;

				if (ExistingNode != null)
				{
					CurrentImpressionCount = int.Parse(ExistingNode.Attributes["ImpressionCount"].Value);
					CurrentImpressionCount++;
					CreatedXmlNode = ExistingNode.CloneNode(false);
					CreatedXmlNode.Attributes["ImpressionCount"].Value = CurrentImpressionCount.ToString();

					XmlDocumentElement.ReplaceChild(CreatedXmlNode, ExistingNode);
				}
				else
				{
					CreatedXmlNode = TemporaryXmlDocument.CreateElement("Link");
					XmlAttribute DynamicLinkIdAttribute = TemporaryXmlDocument.CreateAttribute("DynamicLinkId");
					XmlAttribute ClickCountAttribute = TemporaryXmlDocument.CreateAttribute("ClickCount");
					XmlAttribute ImpressionCountAttribute = TemporaryXmlDocument.CreateAttribute("ImpressionCount");
					XmlAttribute RequestSourceAttribute = TemporaryXmlDocument.CreateAttribute(QueryOperator.RequestSource.ToString());

					CreatedXmlNode.Attributes.Append(DynamicLinkIdAttribute);
					CreatedXmlNode.Attributes.Append(ClickCountAttribute);
					CreatedXmlNode.Attributes.Append(ImpressionCountAttribute);
					CreatedXmlNode.Attributes.Append(RequestSourceAttribute);

					CreatedXmlNode.Attributes["DynamicLinkId"].Value = DynamicLinkGuid.ToString();
					// A first impression starts ClickCount at 0 and ImpressionCount at 1; a later
					// click on the same pair then raises ClickCount to 1.
					CreatedXmlNode.Attributes["ClickCount"].Value = "0";
					CreatedXmlNode.Attributes["ImpressionCount"].Value = "1";
					CreatedXmlNode.Attributes[QueryOperator.RequestSource.ToString()].Value = RequestSource.ToString();

					XmlDocumentElement.AppendChild(CreatedXmlNode);
				}

				LinkManager.Instance.ResponseXmlDoc = TemporaryXmlDocument;
			}
		}

		public class DefinedFiles
		{
			/// <summary>
			/// Application-relative path of the click-tracking script.
			/// </summary>
			public const string TrackClickJavaScript = "~/System/Script/TrackClick.js";
		}

		public class LinkManagerData
		{
			/// <summary>
			/// Set when the data object is built, so each Reset gets a new timestamp.
			/// </summary>
			public DateTime DocumentCreationDateTimeRaw = DateTime.Now;
			/// <summary>
			/// Virtual path that DirectoryMappedPath maps and CheckEnvironmentSetup tests.
			/// </summary>
			public string DataDirectory = "~/App_Data/System/LinkManager/";
			/// <summary>
			/// Null until GetInstance or Reset loads it; the Analytics methods read its root
			/// element.
			/// </summary>
			public XmlDocument ResponseXmlDoc = null;
			public List<LinkManagerEntry> LinkManagerEntries;

			public LinkManagerData()
			{
				LinkManagerEntries = new List<LinkManagerEntry>();
			}

			public class LinkManagerEntry
			{
				public Guid DynamicId;
				public string Title;
				public string Description;
				public string RedirectTo;
				public string IconUrl;
				public bool ImpressionRequired;
				public bool Visible;

				/// <summary>
				/// Every entry starts empty: empty Guid, empty strings, not visible and no
				/// impression required.
				/// </summary>
				public LinkManagerEntry()
				{
					this.DynamicId = Guid.Empty;
					this.Title = string.Empty;
					this.Description = string.Empty;
					this.RedirectTo = string.Empty;
					this.IconUrl = string.Empty;
					this.ImpressionRequired = false;
					this.Visible = false;
				}
			}
		}

		public class Convert
		{
			/// <summary>
			/// Only a private constructor and no other members, so no code outside Convert can
			/// create an instance.
			/// </summary>
			private Convert()
			{
			}
		}

		#endregion

		#region " - [Interfaces] - "
		#endregion
	}
}
