<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="SytaVik.AspNet.TradingSystem.UI.TradingCenterPage" %>
<%@ Register TagPrefix="TradingCenter" Namespace="SytaVik.AspNet.TradingSystem.UI.Controls" Assembly="SytaVik.AspNet.TradingSystem.UI" %>
<%@ Import Namespace="System.Xml" %>
<%@ Import Namespace="SytaVik.AspNet" %>
<%@ Import Namespace="SytaVik.AspNet.TradingSystem" %>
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

	// The new user becomes a trading center member: a member record, a profile and its roles
	protected void Register_CreatedUser(object sender, EventArgs e)
	{
		TradingCenterMember.Create(Register.UserName, Register.Password, Register.Email, string.Empty, string.Empty);
	}
</script>
<asp:Content ContentPlaceHolderID="Main" runat="server">
	<%= CommonLinks %>
	<asp:LoginView ID="Welcome" runat="server">
		<LoggedInTemplate><p>Welcome, <asp:LoginName ID="Name" runat="server" />.</p></LoggedInTemplate>
	</asp:LoginView>
	<h2>Log in</h2>
	<TradingCenter:Login ID="Login" runat="server" />
	<h2 id="register">Register</h2>
	<asp:CreateUserWizard ID="Register" runat="server" OnCreatedUser="Register_CreatedUser" />
</asp:Content>
