<%@ Page Language="C#" %>
<script runat="server">
protected override void OnPreInit(EventArgs e)
{
    base.OnPreInit(e);
    FSLib.Web.Control.WebEventControl events = new FSLib.Web.Control.WebEventControl(this);
    events.AddEventHandler("Hello", delegate(object s, EventArgs a) { Response.Write("hello from " + (s == this)); });
}
</script>page body