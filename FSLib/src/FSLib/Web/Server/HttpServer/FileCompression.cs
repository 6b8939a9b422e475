/*
 * Serves a static file named by the "u" query value and gzip-compresses it when the client accepts
 * gzip. ProcessRequest stores the request objects in fields and hands off to Process. Process sets
 * public caching and answers 404 unless the mapped file exists and has the same extension as the
 * handler path that was requested. It then buffers the file in memory and writes it through the
 * optional compression filter.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Web;
using System.Web.UI;
namespace FSLib.Web.Server.HttpServer
{
    /// <summary>
    /// HTTP processer for file compression.
    /// </summary>
    /// <remarks>
    /// <httpHandlers>
    /// <add verb="*" path="*.css,*.htm,*.js" type="FSLib.Web.Server.HttpServer.FileCompression"/>
    /// </httpHandlers>
    /// </remarks>
    public class FileCompression : IHttpHandler 
    {
        /// <summary>
        /// Per-request state written by ProcessRequest; IsReusable returning false keeps ASP.NET
        /// from sharing one instance, and so these fields, across requests.
        /// </summary>
        HttpContext _context;
        HttpRequest _request;
        HttpResponse _response;
        bool _usegzip;
        string _file;

       
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }

        /// <param name="context"></param>
        public void ProcessRequest(HttpContext context) 
        {
            _context = context;
            _request = context.Request;
            _response = context.Response;
            Process();
        }

        void Process() 
        {
            _response.Cache.SetCacheability(HttpCacheability.Public);
            _response.Cache.SetOmitVaryStar(true);
            _response.Cache.SetValidUntilExpires(true);
            // Keeps separate cached copies per file path and per Accept-encoding value, so a gzip
            // body is not served to a client that did not ask for one.
            _response.Cache.VaryByParams["u"] = true;
            _response.Cache.VaryByHeaders["Accept-encoding"] = true;

            string filepath = _request.QueryString["u"];
            // The checks stop at the first failure, and _file is assigned inside the existence
            // test. Example: "/x.js?u=/a.css" gives 404 because .css differs from the requested
            // .js.
            if (string.IsNullOrEmpty(filepath) || !System.IO.File.Exists(_file = _context.Server.MapPath(_context.Server.UrlDecode(filepath))) || !HasRequestedExtension(_file))
            {
                _response.Status = "404 Not Found";
                _response.StatusCode = 404;
                _response.Write("HTTP/1.1 404 Not Found.");
                _response.End();
                return;
            }

            // Only ".js" and ".css" get an explicit content type; other extensions keep the
            // response default.
            string ext = Path.GetExtension(_file).ToLower();
            switch (ext)
            {
                case ".js":
                    _response.ContentType = "application/x-javascript";
                    break;
                case ".css":
                    _response.ContentType = "text/css";
                    break;
            }

            FileInfo cssinfo = new FileInfo(_file);
            FileStream filestream;
            byte[] bytearray;
            string encoding;

            filestream = cssinfo.OpenRead();
            // The whole file is held in memory before anything is written.
            bytearray = new byte[(int)filestream.Length];
            filestream.Read(bytearray, 0, (int)filestream.Length);
            filestream.Close();

            encoding = _request.Headers["Accept-encoding"];
            // A substring test, so "gzip, deflate" turns compression on.
            _usegzip = !string.IsNullOrEmpty(encoding) && (encoding.Contains("gzip"));
            if (_usegzip)
            {
                // Installed before the body is written, so the bytes later written to OutputStream
                // pass through GZipStream.
                _response.Filter = new GZipStream(_response.Filter, CompressionMode.Compress);
                _response.AddHeader("Content-encoding", "gzip");
            }
            _response.Cache.SetLastModified(cssinfo.LastWriteTime);

            _response.OutputStream.Write(bytearray, 0, bytearray.Length);
            _response.End();
        }

        /// <summary>
        /// Compares extensions ignoring case; an executing path with no extension always fails the
        /// check.
        /// </summary>
        bool HasRequestedExtension(string file)
        {
            string requested = Path.GetExtension(_request.CurrentExecutionFilePath);
            return !string.IsNullOrEmpty(requested) && string.Equals(Path.GetExtension(file), requested, StringComparison.OrdinalIgnoreCase);
        }
    }
}
