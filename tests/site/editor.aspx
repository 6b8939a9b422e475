<%@ Page Language="C#" Inherits="FSLib.Web.WebControls.PageUnderUrlRewrite" %>
<script runat="server">
void Page_Load(object sender, EventArgs e)
{
    if (IsPostBack) tip.SetText(FSLib.Web.WebControls.MessageTip.State.Succeed, "TEXT:" + Server.HtmlEncode(editor.Text));
}
</script>
<html><body>
<fs:MessageTip ID="tip" runat="server" TipWidth="300" />
<fs:HtmlFormPostBackorgUrl ID="form1" runat="server" PostBackUrl="/editor.aspx" onSubmit="return true;">
<fs:RichTextEditor ID="editor" runat="server" BasePath="/editor/" Width="600" Height="300" />
<input type="text" name="title" value="" />
<input type="submit" id="save" name="save" value="Save" />
</fs:HtmlFormPostBackorgUrl>
</body></html>