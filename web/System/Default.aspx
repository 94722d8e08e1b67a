<%@ Page Language="C#" %>
<%@ Import Namespace="SytaVik.AspNet" %>
<script runat="server">
	// Answers a forward link: counts the click on the link from the request source in the query
	protected void Page_Load(object sender, EventArgs e)
	{
		Guid DynamicLinkId = LinkManager.ReceiveUrlQuery<Guid>(QueryOperator.DynamicLinkId, Guid.Empty);

		if (DynamicLinkId != Guid.Empty)
			LinkManager.Analytics.RecordClick(DynamicLinkId, LinkManager.ReceiveUrlQuery<RequestSource>(QueryOperator.RequestSource, RequestSource.Unspecified));
	}
</script>
