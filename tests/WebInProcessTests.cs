using System;
using System.IO;
using System.Web;
using FSLib.Value.String;
using FSLib.Web.Helper;
using Xunit;

/// <summary>Web helpers that need only an HttpContext, built here in process.</summary>
public class WebInProcessTests : IDisposable
{
    public WebInProcessTests()
    {
        Assert.False(FSLib.Web.WebHelper.IsInWebMode);
        HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/a.aspx", "x=1"), new HttpResponse(new StringWriter()));
    }

    public void Dispose() { HttpContext.Current = null; }

    [Fact]
    public void IsInWebModeInsideARequest()
    {
        Assert.True(FSLib.Web.WebHelper.IsInWebMode);
    }

    [Fact]
    public void OptionsRenderWritesEachOptionType()
    {
        // The specs read as a value and a type before the colon and choices after it. For example,
        // "0:0|No|Yes" with value "true" renders radios with Yes checked, "0:2" renders a select,
        // and "1:1|10" renders a text box with min 1 and max 10.
        Assert.Equal("<input class='optset' type='radio' name='o' id='o_0' value='0' /><label for='o_0'>No</label><input type='radio' name='o' id='o_1' value='1' checked='checked' /><label for='o_1'>Yes</label>",
            SettingUtility.Options_Render("o", "0:0|No|Yes", "true"));
        Assert.Equal("<select class='optset' name='o' id='o'><option value='0' />No</option><option value='1' selected='selected' />Yes</option></select>",
            SettingUtility.Options_Render("o", "0:2|No|Yes", "true"));
        Assert.Equal("<input class='optset' type='checkbox' name='o' id='o' value='1' /><label for='o'>On &amp; off</label>",
            SettingUtility.Options_Render("o", "x:1|On & off|-", "false"));
        Assert.Equal("<input class='optset' type='textbox' min='1' max='10' name='n' id='n' value='5' />", SettingUtility.Options_Render("n", "1:1|10", "5"));
        Assert.Equal("<input type='checkbox' id='m_0' name='m' value='a' /><label for='m_0'>A&lt;</label>&nbsp;&nbsp;&nbsp;&nbsp;<input type='checkbox' id='m_1' name='m' value='b' checked='checked' /><label for='m_1'>B</label>&nbsp;&nbsp;&nbsp;&nbsp;",
            SettingUtility.Options_Render("m", "4:,|0|a|A<|b|B", "b"));
    }

    [Fact]
    public void EncodeCodesHtmlInsideARequest()
    {
        Assert.Equal("&lt;a&gt; &amp;", Encode.HTMLEncode("<a> &"));
        Assert.Equal("<a>", Encode.HTMLDecode("&lt;a&gt;"));
        Assert.Equal("a<br />b", Encode.HTMLTrans("a\r\nb"));
        Assert.Equal("x\r\ny\r\n", Encode.HTMLFilter("<p>x<br/>y</p>"));
        // DeEnc drops the backslash escapes and, when passed true, HTML-encodes the result.
        Assert.Equal("&lt;/a&gt;&#39;", Encode.DeEnc("<\\/a>\\'", true));
        Assert.Equal(string.Empty, Encode.HTMLEncode(null));
    }

    [Fact]
    public void UserNamesAndPasswordsAreCheckedForSafety()
    {
        Assert.True(FSLib.Web.Safty.Request.IsSaftyUserName("user1"));
        Assert.False(FSLib.Web.Safty.Request.IsSaftyUserName("user_1"));
        // A 17-character name fails even though it holds only letters and digits.
        Assert.False(FSLib.Web.Safty.Request.IsSaftyUserName("a234567890123456X"));
        Assert.False(FSLib.Web.Safty.Request.IsSaftyUserName(""));
        Assert.True(FSLib.Web.Safty.Request.IsSaftyPassword("secret"));
        // A five-character password fails, while a six-character one passes.
        Assert.False(FSLib.Web.Safty.Request.IsSaftyPassword("short"));
    }
}
