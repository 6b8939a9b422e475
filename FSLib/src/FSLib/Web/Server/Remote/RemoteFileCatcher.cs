/*
 * Relays a remote resource through the current ASP.NET response. It issues a GET with the given
 * referrer, copies status, length and content type, then streams the body unbuffered. It returns 1
 * when no HTTP request can be built from the URL and 2 when fetching fails.
 */
using System;
using System.Web;
using System.Net;
using System.IO;

namespace FSLib.Web.Server.Remote
{   
	public class RemoteFileCatcher
	{
        /// <summary>
        /// 写入远程文件到当前 response
        /// </summary>
        /// <param name="url"></param>
        /// <param name="refer"></param>
        /// <param name="wr"></param>
        /// <returns>0-成功, 1-URL无效，不能访问, 2-不能打开远程资源</returns>
        public static int WriteRemoteFileDataToCurrentResponse(string url, string refer, HttpResponse wr)
        {
           
            HttpWebRequest request;
            try
            {
                request = (HttpWebRequest)WebRequest.Create(url);
            }
            catch (Exception)
            {
                return 1;
            }
            request.Referer = refer;
            request.UserAgent = "Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 5.1)";
            request.Method = "GET";
            request.KeepAlive = false;
            HttpWebResponse r;
            try
            {
                r = (HttpWebResponse)request.GetResponse();
            }
            catch (Exception)
            {
                // GetResponse throws for error statuses such as 404, so those return 2 instead of
                // being relayed.
                return 2;
            }
            wr.StatusCode = (int)r.StatusCode;
            // ContentLength is -1 when the remote side sends none, so the header is copied only
            // when it is known.
            if (r.ContentLength > 0)
            {
                wr.AppendHeader("Content-Length", r.ContentLength.ToString());
            }
            wr.ContentType = r.ContentType;
            wr.ClearContent();
            wr.Buffer = false;
            if (r.StatusCode == HttpStatusCode.OK)
            {
                const int PACKAGE_SIZE = 10240;
                byte[] buffer = new byte[PACKAGE_SIZE];
                Stream rs = r.GetResponseStream();
                int rsize = rs.Read(buffer, 0, PACKAGE_SIZE);
                while (rsize > 0)
                {
                    wr.OutputStream.Write(buffer, 0, rsize);
                    rsize = rs.Read(buffer, 0, PACKAGE_SIZE);
                }
                rs.Close();
            }

            r.Close();
            // End stops the request, normally by raising ThreadAbortException, so the caller's
            // code after this call may not run.
            wr.End();
            return 0;
        }
	}
}
