<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="SytaVik.AspNet.TradingSystem.UI.TradingCenterPage" %>
<%@ Import Namespace="System.Web.Security" %>
<%@ Import Namespace="SytaVik.AspNet" %>
<%@ Import Namespace="SytaVik.AspNet.TradingSystem" %>
<script runat="server">
	// The welcome e-mail's link carries the account's key: the account is approved and the member logged in
	protected void Page_Load(object sender, EventArgs e)
	{
		MembershipUser Account = Membership.GetUser(LinkManager.ReceiveUrlQuery<Guid>(QueryOperator.ActivationKey, Guid.Empty));

		Unknown.Visible = Account == null;
		if (Account != null)
			TradingCenterMember.Approve(Account, true);
	}
</script>
<asp:Content ContentPlaceHolderID="Main" runat="server">
	<asp:PlaceHolder ID="Unknown" runat="server"><p>The activation key is not known.</p></asp:PlaceHolder>
</asp:Content>
