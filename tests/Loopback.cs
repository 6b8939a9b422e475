/*
 * Finds free loopback ports and serves fixed byte arrays over HTTP on one of them. A background
 * thread answers each request from the Files map until disposal closes the listener.
 */
using System.Net;
using System.Net.Sockets;

static class Loopback
{
    public static int FreePort()
    {
        // Port 0 lets the system pick an unused port. Starting the listener assigns it, so the
        // port is read after Start, and the listener is released before the number is returned.
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }
}

/// <summary>A static web server on 127.0.0.1 serving the given paths; others get 404.</summary>
class FileServer : System.IDisposable
{
    readonly HttpListener listener = new HttpListener();
    public readonly System.Collections.Generic.Dictionary<string, byte[]> Files = new System.Collections.Generic.Dictionary<string, byte[]>();
    public readonly string Url;

    public FileServer()
    {
        Url = "http://127.0.0.1:" + Loopback.FreePort() + "/";
        listener.Prefixes.Add(Url);
        listener.Start();
        new System.Threading.Thread(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); } catch (System.Exception) { return; }
                byte[] body;
                // Keys carry no leading slash, so a request for /sample/readme.txt looks up
                // "sample/readme.txt".
                if (Files.TryGetValue(ctx.Request.Url.AbsolutePath.TrimStart('/'), out body))
                    ctx.Response.OutputStream.Write(body, 0, body.Length);
                else
                    ctx.Response.StatusCode = 404;
                ctx.Response.Close();
            }
        }) { IsBackground = true }.Start();
    }

    public void Dispose() { listener.Close(); }
}
