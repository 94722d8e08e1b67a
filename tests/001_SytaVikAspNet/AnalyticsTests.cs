/*
 * Runs LinkManager's click and impression counting inside the test site through Site.Run and
 * Site.Request. It checks the results by reading LinkManager.Current.ResponseXmlDoc and the files
 * under App_Data. Counts turns a Link element's attributes into "clicks/impressions", or "none"
 * when there is no element, so each test compares one string. The tests cover counting per link
 * and source, saving to disk, Reset, a fresh instance without its settings file, concurrent
 * clicks, and a click made through the site's own page.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using System.Web;
using System.Xml;
using SytaVik.AspNet;
using Xunit;

namespace SytaVik.Tests
{
	public class AnalyticsTests
	{
		static string Counts(string DynamicLinkId, RequestSource RequestSource)
		{
			// The match needs both attributes; RequestSource's ToString name is the attribute
			// value.
			XmlNode Link = LinkManager.Current.ResponseXmlDoc.SelectSingleNode("//Link[@DynamicLinkId='" + DynamicLinkId + "' and @RequestSource='" + RequestSource + "']");
			return Link == null ? "none" : Link.Attributes["ClickCount"].Value + "/" + Link.Attributes["ImpressionCount"].Value;
		}

		[Fact]
		public void ClicksAndImpressionsAreCountedPerLinkAndSourceAndKept()
		{
			string Result = Site.Run(() =>
			{
				Guid Link = Guid.NewGuid();
				LinkManager.Analytics.RecordImpression(Link, RequestSource.CommonLinks);
				LinkManager.Analytics.RecordImpression(Link, RequestSource.CommonLinks);
				LinkManager.Analytics.RecordClick(Link, RequestSource.CommonLinks);
				LinkManager.Analytics.RecordClick(Link, RequestSource.HeadToolBarMainMenu);
				XmlDocument Saved = new XmlDocument();
				Saved.Load(HttpContext.Current.Server.MapPath("~/App_Data/System/LinkManager/LinkResponse.xml"));
				return Counts(Link.ToString(), RequestSource.CommonLinks) + " " + Counts(Link.ToString(), RequestSource.HeadToolBarMainMenu)
					+ " " + Saved.SelectNodes("//Link[@DynamicLinkId='" + Link + "']").Count
					+ " " + File.Exists(HttpContext.Current.Server.MapPath("~/App_Data/System/LinkManager.config"));
			});
			// The expected string holds the CommonLinks counts (1 click, 2 impressions), the
			// HeadToolBarMainMenu counts, two Link elements for this id in the saved file, and a
			// settings file that exists.
			Assert.Equal("1/2 1/1 2 True", Result);
		}

		[Fact]
		public void ResetStartsTheCountsAnew()
		{
			Assert.Equal("none", Site.Run(() =>
			{
				Guid Link = Guid.NewGuid();
				LinkManager.Analytics.RecordClick(Link, RequestSource.CommonLinks);
				// The saved file is deleted before Reset, so Reset has nothing to read the click
				// back from; "none" means no Link for this id remains.
				File.Delete(HttpContext.Current.Server.MapPath("~/App_Data/System/LinkManager/LinkResponse.xml"));
				LinkManager.Current.Reset();
				return Counts(Link.ToString(), RequestSource.CommonLinks);
			}));
		}

		[Fact]
		public void ClicksAreCountedWithoutTheSettingsFileAndAllAtOnce()
		{
			Assert.Equal("1/1 41/1", Site.Run(() =>
			{
				File.Delete(HttpContext.Current.Server.MapPath("~/App_Data/System/LinkManager.config"));
				// Setting the private static Instance to null makes the next access build a new
				// LinkManager, which then has to work without the deleted settings file.
				typeof(LinkManager).GetField("Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
				Guid Link = Guid.NewGuid();
				LinkManager.Analytics.RecordClick(Link, RequestSource.CommonLinks);
				string Result = Counts(Link.ToString(), RequestSource.CommonLinks);

				HttpContext Context = HttpContext.Current;
				// Parallel.For runs the body on pool threads, so each iteration first sets
				// HttpContext.Current to the captured context.
				Parallel.For(0, 40, Index => { HttpContext.Current = Context; LinkManager.Analytics.RecordClick(Link, RequestSource.CommonLinks); });
				// 41 = 1 + 40, so the result shows no click was lost when they came at once.
				return Result + " " + Counts(Link.ToString(), RequestSource.CommonLinks);
			}));
		}

		[Fact]
		public void AClickOnACommonLinkInTheSiteIsCounted()
		{
			Answer Page = Site.Request("Default.aspx", "");
			// 17 is the length of smc_TrackClick(\', so Start lands on the first character of the
			// url.
			int Start = Page.Text.IndexOf("smc_TrackClick(\\'") + 17;
			Uri Forward = new Uri(Page.Text.Substring(Start, Page.Text.IndexOf("\\'", Start) - Start));
			Assert.Equal("http://www.portal.example/System/", Forward.GetLeftPart(UriPartial.Path));
			Assert.Equal(Forward.ToString(), Site.Run(() => LinkManager.Current.GetForwardLinkUrl(new Guid("5f0c6c1e-2a3b-4c5d-8e9f-0a1b2c3d4e01"), RequestSource.CommonLinks)));

			string Before = Site.Run(() => Counts("5f0c6c1e-2a3b-4c5d-8e9f-0a1b2c3d4e01", RequestSource.CommonLinks));
			Assert.Equal(200, Site.Request("System/Default.aspx", Forward.Query.TrimStart('?')).Status);
			string After = Site.Run(() => Counts("5f0c6c1e-2a3b-4c5d-8e9f-0a1b2c3d4e01", RequestSource.CommonLinks));
			// Only the click part before '/' is compared, and it must rise by exactly one.
			Assert.Equal(int.Parse(Before.Split('/')[0]) + 1, int.Parse(After.Split('/')[0]));
		}
	}
}
