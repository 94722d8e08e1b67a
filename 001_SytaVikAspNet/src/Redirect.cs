/*
 * Wraps Response.Redirect for the current request. The constructors capture the response and
 * request from HttpContext.Current, throwing when no context exists, and the public ones redirect
 * immediately to a URL built by LinkManager. ToSecure and ToUnSecure rebuild the current path
 * under https or http on the same host and port.
 */
using System;
using System.Web;

namespace SytaVik.AspNet
{
	/// <summary>
	/// Slightly more powerful wrapper for Response.Redirect(...)
	/// </summary>
	public class Redirect
	{
		HttpResponse Response;
		HttpRequest Request;

		public void ToSecure()
		{
			// Ports 80 and 443, or a missing port, are omitted; any other port is kept, so 8080
			// gives ":8080" on both the https target and the http return URL.
			string serverPort = Request.ServerVariables["SERVER_PORT"];
			if (serverPort.IsNull() || serverPort.Equals("80") || serverPort.Equals("443"))
				serverPort = string.Empty;
			else
				serverPort = ":" + serverPort;

			string returnQuery = LinkManager.ReceiveUrlQuery<string>(QueryOperator.RedirectionReturnUrl, "~/");

			bool isResend = LinkManager.ReceiveUrlQuery<bool>(QueryOperator.RedirectionIsResend, false);

			// "~/members/default.aspx" becomes "/members/"; anything that isn't a local path falls
			// back to "/".
			string returnPath = returnQuery.Replace("~", "").Replace("default.aspx", "");
			if (!IsLocalPath(returnPath))
				returnPath = "/";

			// The target is the current path on https, with the query string replaced by
			// RedirectionIsResend and a ReturnUrl pointing at the http form of the return path.
			Response.Redirect("https://" + Request.ServerVariables["SERVER_NAME"] + serverPort + Request.Url.AbsolutePath.Replace("default.aspx", "") + "?" +
							  LinkManager.AppendUrl(QueryOperator.RedirectionIsResend, isResend.ToString(), true)
							  + "&ReturnUrl=" + "http://" + Request.ServerVariables["SERVER_NAME"] + serverPort + // that is the port
							  returnPath);
		}

		private static bool IsLocalPath(string path)
		{
			// Accepts only paths starting with a single "/", rejecting "//" and "/\" starts that
			// browsers read as another host.
			return path != null
				&& path.StartsWith("/", StringComparison.Ordinal)
				&& !path.StartsWith("//", StringComparison.Ordinal)
				&& !path.StartsWith("/\\", StringComparison.Ordinal);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Redirect"></see> class.
		/// </summary>
		internal Redirect()
		{
			// Each failure throws, so a constructed Redirect always holds a Response.
			if (HttpContext.Current != null)
			{
				if (HttpContext.Current.Response != null)
				{
					Response = HttpContext.Current.Response;
				}
				else
				{
					throw new HttpUnhandledException("Redirect Failed, Context exists but the Response was not valid.");
				}

				if (HttpContext.Current.Response != null)
				{
					Request = HttpContext.Current.Request;
				}
				else
				{
					throw new HttpUnhandledException("Redirect Failed, Context exists but the Request was not valid.");
				}
			}
			else
			{
				throw new HttpUnhandledException("Redirect Failed, Context is not available.");
			}
		}

		public Redirect(string NewUrl)
			: this()
		{
			if (Can)
			{
				// Passing true ends the current response after the redirect is issued.
				Response.Redirect(NewUrl, true);
			}
		}

		public Redirect(VirtualPage VirtualPage)
			: this()
		{
			if (Can)
				Response.Redirect(LinkManager.AppendUrl(VirtualPage));
		}

		public Redirect(VirtualPage VirtualPage, QueryString QueryString)
			: this()
		{
			if (Can)
				Response.Redirect(LinkManager.AppendUrl(VirtualPage) + QueryString, true);
		}

		public Redirect(VirtualPage VirtualPage, QueryOperator QueryOperator, object QueryValue)
			: this()
		{
			if (Can)
				Response.Redirect(LinkManager.AppendUrl(VirtualPage, QueryOperator, QueryValue), true);
		}

		public Redirect(VirtualPage VirtualPage, QueryOperator QueryOperator1, object QueryValue1, QueryOperator QueryOperator2, object QueryValue2)
			: this()
		{
			if (Can)
				Response.Redirect(LinkManager.AppendUrl(VirtualPage, QueryOperator1, QueryValue1, QueryOperator2, QueryValue2), true);
		}

		public Redirect(VirtualPage VirtualPage, QueryOperator QueryOperator1, object QueryValue1, QueryOperator QueryOperator2, object QueryValue2, QueryOperator QueryOperator3, object QueryValue3)
			: this()
		{
			if (Can)
				Response.Redirect(LinkManager.AppendUrl(VirtualPage, QueryOperator1, QueryValue1, QueryOperator2, QueryValue2, QueryOperator3, QueryValue3), true);
		}

		bool Can
		{
			get
			{
				if (Response.IsNotNull())
					return true;
				else
					return false;
			}
		}

		public void ToUnSecure()
		{
			string serverPort = Request.ServerVariables["SERVER_PORT"];
			if (serverPort.IsNull() || serverPort.Equals("80") || serverPort.Equals("443"))
				serverPort = string.Empty;
			else
				serverPort = ":" + serverPort;

			// AbsolutePath excludes the query string, so the http target carries no query.
			Response.Redirect("http://" + Request.ServerVariables["SERVER_NAME"] + serverPort + Request.Url.AbsolutePath.Replace("default.aspx", ""));
		}
	}
}
