<%@ Page Language="C#" %>
<%@ Import Namespace="FSLib.Web.Request" %>
<script runat="server">
void Page_Load(object sender, EventArgs e)
{
    Response.Write("q=" + QueryForm.GetQuery("q") + ";n=" + QueryForm.GetQueryInt(1, -1) + ";f=" + QueryForm.GetForm("f") + ";fi=" + QueryForm.GetFormInt("fi", 7)
        + ";other=" + QueryForm.GetOtherUrl("q") + ";combined=" + QueryForm.CombineQueryString(Request.QueryString)
        + ";cookie=" + Cookies.GetCookies("c") + ";sub=" + Cookies.GetCookies("k", "group"));
    Cookies.SetCookies("c", "a b&c");
    Cookies.SetCookies("k", "v", "", "group", Cookies.CookiesMode.AutoCheck, 1);
}
</script>