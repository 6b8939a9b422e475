<%@ Page Language="C#" EnableSessionState="True" %>
<script runat="server">
void Page_Load(object sender, EventArgs e)
{
    switch (Request.QueryString["op"])
    {
        case "code": Response.Write(FSLib.Web.Safty.Request.CreateHiddenCode() + "," + FSLib.Web.Safty.Request.CreateHiddenCode(6)); break;
        case "validate": Response.Write(FSLib.Web.Safty.Request.ValidateCheck(Request.QueryString["key"], Request.QueryString["ter"] == "1")); break;
        case "post": Response.Write(FSLib.Web.Safty.Request.PostCheck(Request.QueryString["ter"] == "1")); break;
        case "refer": Response.Write(FSLib.Web.Safty.Request.ReferLimit("Login.aspx|SendMail.aspx", Request.QueryString["ter"] == "1")); break;
    }
}
</script>