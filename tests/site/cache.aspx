<%@ Page Language="C#" %>
<%@ Import Namespace="FSLib.Web.Cache" %>
<script runat="server">
void Page_Load(object sender, EventArgs e)
{
    string op = Request.QueryString["op"];
    if (op == "add")
    {
        FSCache.AddCache("plain value", "plain", "", "a plain entry");
        FSCache.AddCache("file value", "dep", "dep.txt", "depends on dep.txt");
        FSCache.AddCache("short value", 300, FSCache.KeepTimeType.MilliSeconds, "short");
        FSCache.AddAssmblyCache("ctor", Server.MapPath("~/bin/FSLib.dll"), "FSLib.Value.Number");
    }
    else if (op == "remove") FSCache.RemoveObject("plain");
    else if (op == "badassembly") FSCache.AddAssmblyCache("bad", Server.MapPath("~/bin/none.dll"), "X", "missing");
    Response.Write("plain=" + FSCache.ReadObject("plain") + ";dep=" + FSCache.ReadObject("dep") + ";short=" + FSCache.ReadObject("short")
        + ";ctor=" + FSCache.ReadObject("ctor") + ";object=" + FSCache.ReadObject("CTOR", FSCache.ReadObjectType.UseableObject) + ";null=" + FSCache.ObjectIsNull("plain") + ";list=" + FSCache.GetCacheList()["plain"]);
}
</script>