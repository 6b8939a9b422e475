/*
 * Runs end-to-end checks of FSLib's web features against one shared WebHost, which xUnit creates
 * once for the class and disposes after its last test. Each test requests pages of the test site
 * and compares the bodies, headers or status codes they produce. Cookies persist across requests
 * in the host's container. A few tests write files into the site folder to drive the code under
 * test.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

public class WebTests : IClassFixture<WebHost>
{
    readonly WebHost site;
    public WebTests(WebHost site) { this.site = site; }

    [Fact]
    public void FSCacheAddsReadsListsExpiresAndRemovesEntries()
    {
        // dep.txt backs the file-dependent cache entry. After it is rewritten and 1.5 s pass, that
        // entry must be gone and the short-lived one expired, while the plain entry remains.
        File.WriteAllText(Path.Combine(site.SitePath, "dep.txt"), "1");
        Assert.Equal("plain=plain value;dep=file value;short=short value;ctor=Void .ctor();object=FSLib.Value.Number;null=False;list=a plain entry", site.Get("/cache.aspx?op=add"));
        File.WriteAllText(Path.Combine(site.SitePath, "dep.txt"), "2");
        Thread.Sleep(1500);
        Assert.Equal("plain=plain value;dep=;short=;ctor=Void .ctor();object=FSLib.Value.Number;null=False;list=a plain entry", site.Get("/cache.aspx"));
        Assert.Equal("plain=;dep=;short=;ctor=Void .ctor();object=FSLib.Value.Number;null=True;list=a plain entry", site.Get("/cache.aspx?op=remove"));
        Assert.StartsWith("<p>Error 1000</p>", site.Get("/cache.aspx?op=badassembly"));
    }

    [Fact]
    public void WebEventControlRunsTheActionsHandlerOnInit()
    {
        using (HttpWebResponse r = site.Send("/event.aspx?action=HELLO"))
        {
            Assert.Equal("no-cache", r.Headers["Cache-Control"]);
            Assert.Equal("hello from True", new StreamReader(r.GetResponseStream()).ReadToEnd());
        }
        Assert.Equal("page body", site.Get("/event.aspx?action=other").Trim());
    }

    [Fact]
    public void QueryFormReadsQueryAndFormAndCookiesRoundTrip()
    {
        // fi stays 7 when the posted value abc is not a number, and n reads -1 when it is absent
        // from the query.
        Assert.Equal("q=x;n=5;f=ff;fi=7;other=/query.aspx?n=5&zz=1&;combined=q=x&n=5&zz=1;cookie=;sub=", site.Get("/query.aspx?q=x&n=5&zz=1", "f=ff&fi=abc"));
        Assert.Equal("q=;n=-1;f=;fi=7;other=/query.aspx?a=1&b=x&;combined=a=1&b=x;cookie=a b&c;sub=v", site.Get("/query.aspx?a=1&b=x"));
        // These requests drop the shared container and send a raw Cookie header. The Set-Cookie
        // answer must show a subkey added to an existing group and an old subkey value replaced.
        using (HttpWebResponse r = site.Send("/query.aspx?a=1&b=x", null, q => { q.CookieContainer = null; q.Headers["Cookie"] = "group=j=keep"; }))
            Assert.Contains("group=j=keep&k=v", r.Headers["Set-Cookie"]);
        using (HttpWebResponse r = site.Send("/query.aspx?a=1&b=x", null, q => { q.CookieContainer = null; q.Headers["Cookie"] = "group=j=keep&k=old"; }))
            Assert.Contains("group=j=keep&k=v", r.Headers["Set-Cookie"]);
        Assert.StartsWith("q=;n=-1;", site.Get("/query.aspx"));
    }

    string WithReferer(string path, string referer)
    {
        return site.Get(path, null, r => r.Referer = referer);
    }

    [Fact]
    public void RequestSafetyChecksCodesPostsAndReferers()
    {
        string[] codes = site.Get("/safety.aspx?op=code").Split(',');
        Assert.Matches("^[A-Z0-9]{4}$", codes[0]);
        Assert.Matches("^[A-Z0-9]{6}$", codes[1]);
        // The first code validates only when sent in lower case, while the second validates as is.
        // With ter=1, a failure turns into the error page for code 10.
        Assert.Equal("True", site.Get("/safety.aspx?op=validate&key=" + codes[0].ToLower()));
        Assert.Equal("False", site.Get("/safety.aspx?op=validate&key=" + codes[0]));
        Assert.StartsWith("<p>Error 10</p>", site.Get("/safety.aspx?op=validate&ter=1&key=" + codes[0]));
        Assert.Equal("True", site.Get("/safety.aspx?op=validate&key=" + codes[1]));

        Assert.Equal("False", site.Get("/safety.aspx?op=post"));
        Assert.Equal("True", WithReferer("/safety.aspx?op=post", site.Url + "/form.aspx"));
        Assert.StartsWith("<p>Error 9</p>", WithReferer("/safety.aspx?op=post&ter=1", "http://example.invalid/form.aspx"));
        Assert.Equal("True", WithReferer("/safety.aspx?op=post", site.Url.Replace("http:", "https:") + "/form.aspx"));
        Assert.Equal("False", WithReferer("/safety.aspx?op=post", site.Url.Replace("://127.0.0.1", "://127.0.0.1.example.invalid") + "/form.aspx"));

        // Referers naming Login.aspx with a query, or SendMail.aspx in a subfolder, pass.
        // Other.aspx fails, and with ter=1 it shows error 36.
        Assert.Equal("True", WithReferer("/safety.aspx?op=refer", site.Url + "/Login.aspx?x=1"));
        Assert.Equal("True", WithReferer("/safety.aspx?op=refer", site.Url + "/dir/SendMail.aspx"));
        Assert.Equal("False", WithReferer("/safety.aspx?op=refer", site.Url + "/Other.aspx"));
        Assert.StartsWith("<p>Error 36</p>", WithReferer("/safety.aspx?op=refer&ter=1", site.Url + "/Other.aspx"));
    }

    [Fact]
    public void ApplicationManagerRunsTheConfiguredApplicationServers()
    {
        // A plain static file request is enough to run both SiteServer hooks.
        using (HttpWebResponse r = site.Send("/files/a.txt"))
        {
            Assert.Equal("site", r.Headers["X-Begin"]);
            Assert.Equal("site", r.Headers["X-Authenticate"]);
        }
    }

    [Fact]
    public void UrlRewriterModuleAndHandlerRewriteByTheConfiguredRules()
    {
        Assert.Equal("news 12", site.Get("/news/12.html").Trim());
        Assert.Equal(HttpStatusCode.NotFound, site.Send("/news/x.html").StatusCode);
        // The /h application's handler reports the rewritten path in an X-Path header.
        using (HttpWebResponse r = site.Send("/h/go.axd?to=hello"))
            Assert.Equal("/h/hello.aspx", r.Headers["X-Path"]);
    }

    [Fact]
    public void FileCompressionSendsCssAndJsGzippedOrPlain()
    {
        using (HttpWebResponse r = site.Send("/gzip.css?u=/style.css", null, q => q.Headers["Accept-Encoding"] = "gzip, deflate"))
        {
            Assert.Equal("gzip", r.Headers["Content-Encoding"]);
            Assert.StartsWith("text/css", r.ContentType);
            // The gzip body is decompressed before comparing. The js request sends no
            // Accept-Encoding and comes back plain.
            Assert.Equal("body { color: red; }\n", new StreamReader(new GZipStream(r.GetResponseStream(), CompressionMode.Decompress)).ReadToEnd());
        }
        using (HttpWebResponse r = site.Send("/gzip.js?u=/app.js"))
        {
            Assert.Null(r.Headers["Content-Encoding"]);
            Assert.StartsWith("application/x-javascript", r.ContentType);
            Assert.Equal("var answer = 42;\n", new StreamReader(r.GetResponseStream()).ReadToEnd());
        }
        string[] bodies = new string[20];
        // Twenty parallel requests, with the per-host connection limit raised to 20 so they are
        // not queued, must each get the full file.
        Thread[] threads = bodies.Select((b, i) => new Thread(() => bodies[i] = site.Get("/gzip.js?u=/app.js", null, q => q.ServicePoint.ConnectionLimit = 20))).ToArray();
        foreach (Thread t in threads) t.Start();
        foreach (Thread t in threads) t.Join();
        Assert.All(bodies, body => Assert.Equal("var answer = 42;\n", body));
        Assert.Equal(HttpStatusCode.NotFound, site.Send("/gzip.css?u=/app.js").StatusCode);
        Assert.Equal(HttpStatusCode.NotFound, site.Send("/gzip.css?u=/none.css").StatusCode);
    }

    [Fact]
    public void FileHandlerServesOnlyMatchingAllowedFilesInsideTheSite()
    {
        using (HttpWebResponse r = site.Send("/file.axd?url=/files/a.txt"))
        {
            Assert.StartsWith("text/plain", r.ContentType);
            Assert.Equal("file handler text\n", new StreamReader(r.GetResponseStream()).ReadToEnd());
        }
        // style.css is refused with 403 although it exists and is served by gzip.css. The same
        // goes for b.bin and for a path climbing out to outside.txt written just above the site
        // folder. A request with no url yields an empty body.
        Assert.Equal(HttpStatusCode.Forbidden, site.Send("/file.axd?url=/style.css").StatusCode);
        Assert.Equal(HttpStatusCode.Forbidden, site.Send("/file.axd?url=/files/b.bin").StatusCode);
        File.WriteAllText(Path.Combine(site.SitePath, "../outside.txt"), "outside");
        Assert.Equal(HttpStatusCode.Forbidden, site.Send("/file.axd?url=/../outside.txt").StatusCode);
        Assert.Equal("", site.Get("/file.axd"));
    }

    [Fact]
    public void RemoteFileCatcherRelaysAnotherServersFile()
    {
        // The page fetches a URL server-side and relays the body. It answers 1 for a string that
        // is not a URL and 2 for a free port where nothing listens.
        Assert.Equal("file handler text\n", site.Get("/remote.aspx?u=" + Uri.EscapeDataString(site.Url + "/files/a.txt")));
        Assert.Equal("1", site.Get("/remote.aspx?u=notaurl"));
        Assert.Equal("2", site.Get("/remote.aspx?u=" + Uri.EscapeDataString("http://127.0.0.1:" + Loopback.FreePort() + "/")));
    }

    [Fact]
    public void RichTextEditorPostsTheEditedTextBackUnderItsForm()
    {
        string page = site.Get("/editor.aspx");
        Assert.Contains("<form id=\"form1\" name=\"form1\" method=\"post\" enctype=\"\" onsubmit=\"return true;\" action=\"/editor.aspx\">", page);
        Assert.Contains("src=\"/editor/inc/editor.js\"", page);
        Assert.Contains("InitContent(\"\");fsEditor_Init(1);", page);
        Assert.DoesNotContain("TEXT:", page);
        Assert.Contains("function fsEditor_Init(autoParse)", site.Get("/editor/inc/editor.js"));

        // Rebuilds the page's hidden __ fields from the first response, so the postback below
        // carries the same form state a browser would send.
        string fields = string.Join("&", Regex.Matches(page, "<input type=\"hidden\" name=\"(__[A-Z]+)\" id=\"\\1\" value=\"([^\"]*)\"").Cast<Match>()
            .Select(m => m.Groups[1].Value + "=" + Uri.EscapeDataString(WebUtility.HtmlDecode(m.Groups[2].Value))));
        string posted = site.Get("/editor.aspx", fields + "&editor_textfield=" + Uri.EscapeDataString("<b>hi</b>") + "&title=t&save=Save");
        Assert.Contains("<div id=\"fstips\" class=\"notice\" style=\"width:300px;\">", posted);
        // The posted markup comes back HTML-encoded in the page text, and with its closing slash
        // escaped inside the InitContent call.
        Assert.Contains("TEXT:&lt;b&gt;hi&lt;/b&gt;", posted);
        Assert.Contains("InitContent(\"<b>hi<\\/b>\")", posted);
    }
}
