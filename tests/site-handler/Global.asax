<%@ Application Language="C#" %>
<script runat="server">
void Application_EndRequest(object sender, EventArgs e) { Response.AppendHeader("X-Path", Request.Path); }
</script>
