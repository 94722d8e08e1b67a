/*
 * Covers LinkManager's URL building (AppendUrl, GenerateUrl), its query reading (ReceiveUrlQuery,
 * plain and typed) and its path and query checks (DoesUrlContain, UrlContains). It also covers the
 * logical path names of the current page. Calls that read the request run inside Site.Run with a
 * Call that gives its page and query; most of the pure builders run without one.
 */
using System;
using System.Web;
using SytaVik.AspNet;
using Xunit;

namespace SytaVik.Tests
{
	public class UrlTests
	{
		[Fact]
		public void AppendUrlBuildsPagesHandlersDirectoriesAndQueries()
		{
			// The one-argument form gives "~/" for the default page, while passing false, false
			// spells out "~/Default.aspx".
			Assert.Equal("~/", LinkManager.AppendUrl(VirtualPage.Default));
			Assert.Equal("~/Default.aspx", LinkManager.AppendUrl(VirtualPage.Default, false, false));
			// Query pairs are appended in argument order, the first after "?" and the rest after
			// "&".
			Assert.Equal("~/Activation.aspx?RequestSource=CommonLinks&DynamicLinkId=7",
				LinkManager.AppendUrl(VirtualPage.Activation, QueryOperator.RequestSource, RequestSource.CommonLinks, QueryOperator.DynamicLinkId, 7));
			Assert.Equal("~/System/", LinkManager.AppendUrl(VirtualDirectory.System));
			Assert.Equal("~/System/Activation.aspx", LinkManager.AppendUrl(VirtualDirectory.System, VirtualPage.Activation));
			Assert.Equal("~/System/Remote/Request.ashx?ActivationKey=k", LinkManager.AppendUrl(VirtualHandler.RemoteRequestHandler, QueryOperator.ActivationKey, "k"));
			// Casting 1 to VirtualHandler yields a handler path built from the number; unlike the
			// other builder cases here, it runs inside Site.Run.
			Assert.Equal("~/System/TradingCenter/Handle/1.ashx", Site.Run(() => LinkManager.AppendUrl((VirtualHandler)1)));
			// With false and LinkFormat.HashEncrypt, the key is replaced by its string hash code
			// and the pair starts with "&".
			Assert.Equal("&" + "ActivationKey".GetHashCode() + "=k", LinkManager.AppendUrl(QueryOperator.ActivationKey, "k", false, LinkFormat.HashEncrypt));
		}

		[Fact]
		public void GenerateUrlIsAbsoluteWithoutTheTilde()
		{
			Assert.Equal("http://localhost/Activation.aspx?ActivationKey=k", Site.Run(() => LinkManager.GenerateUrl(VirtualPage.Activation, QueryOperator.ActivationKey, "k")));
			Assert.Equal("http://localhost/", Site.Run(() => LinkManager.GenerateUrl(VirtualPage.Default)));
		}

		[Fact]
		public void ReceiveUrlQueryReadsPlainHashedAndAmpersandKeys()
		{
			string Hashed = LinkManager.AppendUrl(QueryOperator.ActivationKey, "hashed", true, LinkFormat.HashEncrypt);
			// A key written in hashed form is still read back under its QueryOperator name.
			Assert.Equal("hashed", Site.Run(new Call { Query = Hashed }, () => LinkManager.ReceiveUrlQuery(QueryOperator.ActivationKey)));
			Assert.Equal("plain", Site.Run(new Call { Query = "ActivationKey=plain" }, () => LinkManager.ReceiveUrlQuery(QueryOperator.ActivationKey)));
			// An "&amp;" separator, as HTML encoding leaves it, still splits the pairs.
			Assert.Equal("amp", Site.Run(new Call { Query = "x=1&amp;ActivationKey=amp" }, () => LinkManager.ReceiveUrlQuery(QueryOperator.ActivationKey)));
			// A missing key gives an empty string.
			Assert.Equal("", Site.Run(() => LinkManager.ReceiveUrlQuery(QueryOperator.ActivationKey)));
			// With no key given, the whole query comes back URL-decoded, so "%20" reads as a
			// space.
			Assert.Equal("a=b c", Site.Run(new Call { Query = "a=b%20c" }, () => LinkManager.ReceiveUrlQuery()));
		}

		[Fact]
		public void ReceiveUrlQueryGivesTypedValuesOrTheDefault()
		{
			Call Call = new Call { Query = "RequestSource=CommonLinks&DynamicLinkId=12&RedirectionIsResend=maybe" };
			// Typed reads parse by the type of the default: an enum name, an int and a bool.
			Assert.Equal(RequestSource.CommonLinks, Site.Run(Call, () => LinkManager.ReceiveUrlQuery(QueryOperator.RequestSource, RequestSource.Unspecified)));
			Assert.Equal(12, Site.Run(Call, () => LinkManager.ReceiveUrlQuery(QueryOperator.DynamicLinkId, 0)));
			// "maybe" does not parse as a bool, so the default true is returned; the absent
			// ActivationKey likewise yields the default 5.
			Assert.True(Site.Run(Call, () => LinkManager.ReceiveUrlQuery(QueryOperator.RedirectionIsResend, true)));
			Assert.Equal(5, Site.Run(Call, () => LinkManager.ReceiveUrlQuery(QueryOperator.ActivationKey, 5)));
		}

		[Fact]
		public void DoesUrlContainChecksPathAndQuery()
		{
			// The page sits under System/, so the page, the directory and the query key all match;
			// DynamicLinkId is 12, so asking for 13 fails.
			Call Call = new Call { Page = "System/Activation.aspx", Query = "DynamicLinkId=12" };
			Assert.Equal(new[] { true, true, true, true, false, true, false },
				Site.Run(Call, () => new[] {
					LinkManager.DoesUrlContain(VirtualPage.Activation),
					LinkManager.DoesUrlContain(VirtualDirectory.System),
					LinkManager.DoesUrlContain(QueryOperator.DynamicLinkId),
					LinkManager.DoesUrlContain(QueryOperator.DynamicLinkId, 12),
					LinkManager.DoesUrlContain(QueryOperator.DynamicLinkId, 13),
					LinkManager.Current.UrlContains(QueryOperator.DynamicLinkId),
					LinkManager.Current.UrlContains(QueryOperator.ActivationKey) }));
		}

		[Fact]
		public void LogicalPathNamesTheRequestedPage()
		{
			// The page name MemberProfile comes out spaced as "Member Profile", and the path adds
			// a leading slash.
			Assert.Equal("/Member Profile|Member Profile|Member Profile", Site.Run(new Call { Page = "MemberProfile.aspx" },
				() => LinkManager.Current.LogicalPath + "|" + LinkManager.Current.LogicalPathName + "|" + LinkManager.Current.LogicalPathDecriptiveName));
			// The default page gives an empty descriptive name.
			Assert.Equal("", Site.Run(new Call { Page = "default.aspx" }, () => LinkManager.Current.LogicalPathDecriptiveName));
		}
	}
}
