/*
 * Exercises the menu and common-link types against a two-link XML fixture. It covers CommonLink
 * script generation, XmlMenuItem reading and copying, building a node with
 * LinkManager.CreateNewMenuItemNode, and XmlMenuItemRandomizer. Nodes() parses the fixture anew on
 * each call, so no test shares or alters another's nodes. Script generation runs inside Site.Run,
 * while item reading, copying and randomizing run without it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using SytaVik.AspNet;
using SytaVik.Net;
using Xunit;

namespace SytaVik.Tests
{
	public class MenuTests
	{
		/// <summary>
		/// The fixture holds two Link elements. The first uses an entity and an apostrophe so the
		/// tests can check HTML and script escaping; the second has an empty ReturnUrl and IconUrl.
		/// </summary>
		const string Links = "<Links><Link DynamicLinkId='5f0c6c1e-2a3b-4c5d-8e9f-0a1b2c3d4e01' LinkTitle='A &amp; B' LinkDescription=\"It's\" ReturnUrl='/a' IconUrl='/a.png' ImpressionRequired='true' />"
			+ "<Link DynamicLinkId='5f0c6c1e-2a3b-4c5d-8e9f-0a1b2c3d4e02' LinkTitle='C' LinkDescription='D' ReturnUrl='' IconUrl='' ImpressionRequired='false' /></Links>";

		/// <summary>
		/// Returns the two Link elements under the Links root of a newly loaded document.
		/// </summary>
		static XmlNodeList Nodes()
		{
			XmlDocument Document = new XmlDocument();
			Document.LoadXml(Links);
			return Document.DocumentElement.ChildNodes;
		}

		[Fact]
		public void CommonLinkGeneratesItsLinkWithOrWithoutDescriptionAndUrl()
		{
			string[] Scripts = Site.Run(() =>
			{
				CommonLinkList List = new CommonLinkList(Nodes());
				// Generates the first link with both flags true, then with both false, then the
				// second link with both true, giving Scripts[0], Scripts[1] and Scripts[2].
				return new[] { true, false }.Select(Shown => new CommonLink(new ScriptBuilder("Links"), List[0]).Generate(Shown, Shown).ToString())
					.Concat(new[] { new CommonLink(new ScriptBuilder("Links"), List[1]).Generate(true, true).ToString() }).ToArray();
			});

			Assert.Contains("document.writeln('    <a onclick=\\\"return smc_TrackClick(\\'http://www.portal.example/System/?DynamicLinkId=5f0c6c1e-2a3b-4c5d-8e9f-0a1b2c3d4e01&RequestSource=CommonLinks\\');\\\"", Scripts[0]);
			// The apostrophe in "It's" comes out as &#39;, and single quotes in the markup come
			// out as \', so the document.writeln string literal stays closed.
			Assert.Contains("href=\\'/a\\' title=\\'It&#39;s\\'>A &amp; B</a>');", Scripts[0]);
			Assert.Contains("document.writeln('    <em>It&#39;s</em>');", Scripts[0]);
			Assert.Contains("<cite style=\\'font-style: normal; color: green;\\'>/a</cite>", Scripts[0]);
			// With both flags false, the description em and the div holding the URL are left out
			// of the script.
			Assert.DoesNotContain("<em>", Scripts[1]);
			Assert.DoesNotContain("<div", Scripts[1]);
			// The second link, whose ReturnUrl is empty, writes no line at all even with both
			// flags true.
			Assert.DoesNotContain("document.writeln", Scripts[2]);
			// Two separate generations of the same link must produce identical script text.
			Assert.Equal(Site.Run(() => new CommonLinkList(Nodes())[0].Generate(true, true).ToString()), Site.Run(() => new CommonLinkList(Nodes())[0].Generate(true, true).ToString()));
		}

		[Fact]
		public void XmlMenuItemsReadTheirNodes()
		{
			XmlMenuItemList List = new XmlMenuItemList(Nodes());
			// Attribute values come back entity-decoded ("A &amp; B" reads as "A & B"), and
			// ImpressionRequired='true' reads as the bool True.
			Assert.Equal(new[] { "A & B", "It's", "/a", "/a.png", "5f0c6c1e-2a3b-4c5d-8e9f-0a1b2c3d4e01", "True" },
				new[] { List[0].Text, List[0].ToolTip, List[0].NavigateUrl, List[0].ImageUrl, List[0].DynamicGuid.ToString(), List[0].ImpressionRequired.ToString() });
			Assert.Equal(2, new XmlMenuItemList(List).Count);

			XmlMenuItem Copy = new XmlMenuItem(List[1]);
			// Both the copy constructor and Clone must build a new MenuItem rather than share the
			// source item's one.
			Assert.NotSame(List[1].MenuItem, Copy.MenuItem);
			Assert.Equal("C", Copy.Text);
			Assert.NotSame(List[1].MenuItem, List[1].Clone().MenuItem);
		}

		[Fact]
		public void ANodeFromCreateNewMenuItemNodeIsReadBack()
		{
			XmlDocument Document = new XmlDocument();
			Document.LoadXml("<Items />");
			Guid Guid = Guid.NewGuid();
			System.Web.UI.WebControls.MenuItem MenuItem = new System.Web.UI.WebControls.MenuItem("Text", "v", "/i.png", "/n") { ToolTip = "Tip" };

			XmlNode Node = LinkManager.CreateNewMenuItemNode(Document.DocumentElement, MenuItem, Guid, true, false, new List<string> { "a", "b" });
			XmlMenuItem Item = new XmlMenuItem(Document.DocumentElement.FirstChild);

			// The returned node is the one appended under the parent, and the keyword list ["a",
			// "b"] is stored joined as "a, b".
			Assert.Same(Node, Document.DocumentElement.FirstChild);
			Assert.Equal(new[] { "Text", "Tip", "/n", "/i.png", Guid.ToString(), "True", "a, b" },
				new[] { Item.Text, Item.ToolTip, Item.NavigateUrl, Item.ImageUrl, Item.DynamicGuid.ToString(), Item.ImpressionRequired.ToString(), Node.Attributes["Keywords"].Value });
		}

		[Fact]
		public void TheRandomizerGivesEveryItemOnce()
		{
			XmlMenuItemList List = new XmlMenuItemList(Nodes());
			List<XmlMenuItem> Orders = new XmlMenuItemRandomizer().Randomize(List);
			// Sorting both lists by Text shows the randomized list holds each item exactly once.
			Assert.Equal(List.OrderBy(Item => Item.Text), Orders.OrderBy(Item => Item.Text));
			// Over 50 shuffles of the two items, each item must come first at least once.
			Assert.Equal(2, Enumerable.Range(0, 50).Select(_ => new XmlMenuItemRandomizer().Randomize(List)[0].Text).Distinct().Count());
		}
	}
}
