/*
 * Copies the test site, the handler site and an editor stub into a fresh temp folder and puts the
 * needed assemblies in each bin. It then writes an nginx config that forwards every request over
 * FastCGI to a Mono server on a second free port. The constructor blocks until /files/a.txt
 * answers 200, polling up to 300 times 200 ms apart, and throws otherwise. Send and Get share one
 * cookie container across requests. Dispose asks nginx to stop and kills the FastCGI server.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;

/// <summary>
/// Runs the test site (tests/site at "/", tests/site-handler at "/h") in fastcgi-mono-server4
/// behind nginx, both on 127.0.0.1, for the web tests; stops them when disposed.
/// </summary>
public class WebHost : IDisposable
{
    public readonly string Url, SitePath;
    readonly Process fastcgi, nginx;
    readonly string root = Path.Combine(Path.GetTempPath(), "fslib-site-" + Guid.NewGuid().ToString("N"));

    static void Copy(string from, string to)
    {
        // Directories are created first, so each file copy has its target folder. Paths are mapped
        // by replacing the source prefix within the full path string.
        foreach (string dir in Directory.GetDirectories(from, "*", SearchOption.AllDirectories)) Directory.CreateDirectory(dir.Replace(from, to));
        Directory.CreateDirectory(to);
        foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories)) File.Copy(file, file.Replace(from, to));
    }

    public WebHost()
    {
        // The test sources sit three levels above the test binary folder.
        string bin = AppDomain.CurrentDomain.BaseDirectory, src = Path.GetFullPath(Path.Combine(bin, "../../.."));
        string site = SitePath = Path.Combine(root, "site"), handler = Path.Combine(root, "site-handler");
        Copy(Path.Combine(src, "site"), site);
        Copy(Path.Combine(src, "site-handler"), handler);
        Copy(Path.Combine(src, "../stubs/editor"), Path.Combine(site, "editor"));
        foreach (string app in new[] { site, handler })
        {
            Directory.CreateDirectory(Path.Combine(app, "bin"));
            foreach (string dll in new[] { "FSLib.dll", "ICSharpCode.SharpZipLib.dll", "Tests.dll" })
                File.Copy(Path.Combine(bin, dll), Path.Combine(app, "bin", dll));
        }
        // Two free ports are needed: one for nginx to listen on and one for the FastCGI link
        // between nginx and the Mono server.
        int port = Loopback.FreePort(), fport = Loopback.FreePort();
        Url = "http://127.0.0.1:" + port;
        // All nginx paths point under root. "daemon off" keeps nginx a foreground child process,
        // and PATH_INFO is sent empty.
        File.WriteAllText(Path.Combine(root, "nginx.conf"), @"
daemon off; worker_processes 1; pid " + root + @"/nginx.pid; error_log " + root + @"/error.log;
events {}
http {
  access_log off;
  client_body_temp_path " + root + @"/body; fastcgi_temp_path " + root + @"/fastcgi;
  proxy_temp_path " + root + @"/proxy; uwsgi_temp_path " + root + @"/uwsgi; scgi_temp_path " + root + @"/scgi;
  server {
    listen 127.0.0.1:" + port + @"; server_name 127.0.0.1;
    location / {
      fastcgi_pass 127.0.0.1:" + fport + @";
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO """";
      fastcgi_param SCRIPT_FILENAME $document_root$fastcgi_script_name;
    }
  }
}");
        fastcgi = Start("fastcgi-mono-server4", "--printlog --applications=/:" + site + ",/h:" + handler + " --socket=tcp:127.0.0.1:" + fport);
        nginx = Start("nginx", "-c " + root + "/nginx.conf -p " + root);
        for (int i = 0; i < 300; i++)
        {
            try { using (HttpWebResponse r = Send("/files/a.txt")) if (r.StatusCode == HttpStatusCode.OK) return; }
            catch (WebException) { }
            Thread.Sleep(200);
        }
        throw new TimeoutException("the test site did not start");
    }

    static Process Start(string file, string args)
    {
        ProcessStartInfo psi = new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
        // MONO_IOMAP=all makes Mono resolve file paths without regard to case or slash direction.
        psi.EnvironmentVariables["MONO_IOMAP"] = "all";
        Process p = Process.Start(psi);
        // Standard output and error are appended line by line to a per-program log in the temp
        // folder. The lock stops the two reader callbacks from interleaving writes.
        StreamWriter log = File.AppendText(Path.Combine(Path.GetTempPath(), "fslib-" + file + ".log"));
        log.AutoFlush = true;
        p.OutputDataReceived += (s, e) => { lock (log) log.WriteLine(e.Data); };
        p.ErrorDataReceived += (s, e) => { lock (log) log.WriteLine(e.Data); };
        p.BeginOutputReadLine();
        p.BeginErrorReadLine();
        return p;
    }

    public readonly CookieContainer Cookies = new CookieContainer();

    /// <summary>Sends a request; a non-2xx answer is returned, not thrown.</summary>
    public HttpWebResponse Send(string path, string post = null, Action<HttpWebRequest> setup = null)
    {
        HttpWebRequest req = (HttpWebRequest)WebRequest.Create(Url + path);
        req.CookieContainer = Cookies;
        // Redirects are not followed, so tests see the 3xx answer itself.
        req.AllowAutoRedirect = false;
        req.Timeout = 60000;
        // setup runs before any body is written, so it can change headers or replace the cookie
        // container.
        if (setup != null) setup(req);
        if (post != null)
        {
            req.Method = "POST";
            req.ContentType = "application/x-www-form-urlencoded";
            using (StreamWriter w = new StreamWriter(req.GetRequestStream())) w.Write(post);
        }
        // A WebException that carries a response, such as a 404 or 500, yields that response. One
        // without a response, such as a refused connection, still throws.
        try { return (HttpWebResponse)req.GetResponse(); }
        catch (WebException e) when (e.Response != null) { return (HttpWebResponse)e.Response; }
    }

    public string Get(string path, string post = null, Action<HttpWebRequest> setup = null)
    {
        using (HttpWebResponse r = Send(path, post, setup))
        using (StreamReader s = new StreamReader(r.GetResponseStream()))
            return s.ReadToEnd();
    }

    public void Dispose()
    {
        // nginx is stopped through its own stop signal using the same config and prefix, then
        // waited on. Errors from killing a FastCGI process that has already exited are ignored.
        Process.Start("nginx", "-c " + root + "/nginx.conf -p " + root + " -s stop").WaitForExit();
        nginx.WaitForExit(5000);
        try { fastcgi.Kill(); fastcgi.WaitForExit(5000); } catch (Exception) { }
    }
}
