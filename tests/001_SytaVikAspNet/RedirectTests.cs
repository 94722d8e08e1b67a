/*
 * Checks that constructing a Redirect inside Site.Run sets the response's RedirectLocation. It
 * also checks how ToSecure and ToUnSecure rebuild the URL from the request that the Call
 * describes.
 */
using System;
using System.Web;
using SytaVik.AspNet;
using Xunit;

namespace SytaVik.Tests
{
	public class RedirectTests
	{
		[Fact]
		public void RedirectGoesToUrlsAndPages()
		{
			Assert.Equal("http://example.com/x", Site.Run(() => { new Redirect("http://example.com/x"); return HttpContext.Current.Response.RedirectLocation; }));
			Assert.Equal("/Activation.aspx", Site.Run(() => { new Redirect(VirtualPage.Activation); return HttpContext.Current.Response.RedirectLocation; }));
			// QueryString.Add chains onto the first pair, and the enum value
			// RequestSource.CommonLinks is written by its name.
			Assert.Equal("/Activation.aspx?ActivationKey=k&RequestSource=CommonLinks", Site.Run(() =>
			{
				new Redirect(VirtualPage.Activation, new QueryString(QueryOperator.ActivationKey, "k").Add(QueryOperator.RequestSource, RequestSource.CommonLinks));
				return HttpContext.Current.Response.RedirectLocation;
			}));
			// The params overload takes key/value pairs in order; the int 0 is written as "0", not
			// as an enum name.
			Assert.Equal("/Activation.aspx?ActivationKey=k&DynamicLinkId=1&RequestSource=0", Site.Run(() =>
			{
				new Redirect(VirtualPage.Activation, QueryOperator.ActivationKey, "k", QueryOperator.DynamicLinkId, 1, QueryOperator.RequestSource, 0);
				return HttpContext.Current.Response.RedirectLocation;
			}));
		}

		[Fact]
		public void ToSecureKeepsTheReturnPathOnlyWhenLocal()
		{
			Assert.Equal("https://localhost/Default.aspx?RedirectionIsResend=True&ReturnUrl=http://localhost/Page.aspx",
				Site.Run(new Call { Query = "RedirectionReturnUrl=~/Page.aspx&RedirectionIsResend=true" }, () => { new Redirect("/").ToSecure(); return HttpContext.Current.Response.RedirectLocation; }));
			// A protocol-relative return path to another host is replaced by the site root.
			Assert.EndsWith("ReturnUrl=http://localhost/",
				Site.Run(new Call { Query = "RedirectionReturnUrl=//elsewhere.example/" }, () => { new Redirect("/").ToSecure(); return HttpContext.Current.Response.RedirectLocation; }));
		}

		[Fact]
		public void ToUnSecureDropsTheQuery()
		{
			// The page is kept and the scheme becomes http, but the query "a=1" is dropped.
			Assert.Equal("http://localhost/Page.aspx", Site.Run(new Call { Page = "Page.aspx", Query = "a=1" }, () => { new Redirect("/").ToUnSecure(); return HttpContext.Current.Response.RedirectLocation; }));
		}
	}
}
