<%@ Page Language="C#" %>
<script runat="server">
void Page_Load(object sender, EventArgs e)
{
    Response.Write(FSLib.Web.Server.Remote.RemoteFileCatcher.WriteRemoteFileDataToCurrentResponse(Request.QueryString["u"], "http://127.0.0.1/", Response));
}
</script>