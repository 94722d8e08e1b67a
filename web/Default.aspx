<%@ Page Language="C#" %>
<%@ Import Namespace="System.Xml" %>
<%@ Import Namespace="SytaVik.AspNet" %>
<%@ Import Namespace="SytaVik.Net" %>
<script runat="server">
	protected string CommonLinks;

	protected void Page_Load(object sender, EventArgs e)
	{
		XmlDocument LinksDocument = new XmlDocument();
		LinksDocument.Load(Server.MapPath("~/App_Data/CommonLinks.xml"));

		ScriptBuilder Script = new ScriptBuilder("Common Links");
		foreach (CommonLink Link in new CommonLinkList(LinksDocument.DocumentElement.SelectNodes("Link")))
		{
			new CommonLink(Script, Link).Generate(true, true);
			if (Link.ImpressionRequired)
				LinkManager.Analytics.RecordImpression(Link.DynamicGuid, RequestSource.CommonLinks);
		}
		CommonLinks = Script.ToString();
	}
</script>
<!DOCTYPE html>
<html>
<head>
	<title>Trading Center</title>
	<script type="text/javascript" src="<%= ResolveUrl(LinkManager.DefinedFiles.TrackClickJavaScript) %>"></script>
</head>
<body>
	<h1>Trading Center</h1>
	<%= CommonLinks %>
</body>
</html>
