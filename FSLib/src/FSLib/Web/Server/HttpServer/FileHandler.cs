/*
 * Serves a file named by the url query parameter after a chain of checks driven by a cached
 * FileHandlerConfigration. The configuration is read once per application path from the
 * ObvaLia.FileHandler section and kept in the ASP.NET cache without expiry. The url must pass the
 * regex rules, the extension allow and deny lists and the client IP prefix lists, and must map to
 * a physical path inside the application folder; any failed check answers 403 with "Forbidden.". A
 * passing request gets the configured content type and buffering and the file is written, with 500
 * on a write failure.
 */
using System;
using System.Web;
using System.Web.Caching;
using FSLib.Web.Request;
using System.Configuration;
using System.Text.RegularExpressions;

namespace FSLib.Web.Server.HttpServer
{
    using Cache = System.Web.Caching.Cache;
   public class FileHandler:IHttpHandler
{
/// <summary>
/// Returns true since the handler keeps no per-request state in fields.
/// </summary>
public bool IsReusable
{
get
{return true;
}
}

public void ProcessRequest(HttpContext context)
{
    string fileUrl = context.Request.QueryString["url"];
    if (string.IsNullOrEmpty(fileUrl))
    {
        context.Response.End();
        return;
    }
    //获取配置文件
    FileHandlerConfigration configraion = context.Cache[context.Request.ApplicationPath + "_FantasyFileHandler"] as FileHandlerConfigration;
    if (configraion == null)
    {
        configraion = ConfigurationSettings.GetConfig("ObvaLia.FileHandler") as FileHandlerConfigration;
        context.Cache.Add(context.Request.ApplicationPath + "_FantasyFileHandler", configraion, null, Cache.NoAbsoluteExpiration, Cache.NoSlidingExpiration, CacheItemPriority.Normal, null);
    }

    //检查匹配。
    bool matched = configraion.MatchMethod == FileHandlerConfigration.MatchType.AND;//and表示初始值默认为匹配，or则为不匹配
    foreach (Regex reg in configraion.Matches)
    {
        if (reg.IsMatch(fileUrl))
        {
            //都匹配
            if (configraion.MatchMethod != FileHandlerConfigration.MatchType.OR)
            {
                continue;
            }
            else
            {
                //有一个匹配即可
                matched = true;
                break;
            }
        }
        else
        {
            if (configraion.MatchMethod == FileHandlerConfigration.MatchType.AND)
            {
                matched = false;
                break;
            }
        }
    }
    if (!matched)
    {
        context.Response.StatusCode = 403;
        context.Response.Write("Forbidden.");
        context.Response.End();
        return;
    }
    //取得后缀名
    string ExtensionName = string.Empty;
    // An extension counts only when the last dot follows the last slash: "/dir/x.PDF" gives "pdf",
    // while "/v1.2/readme" gives an empty extension.
    if (fileUrl.LastIndexOf(".") > fileUrl.LastIndexOf("/"))
    {
        ExtensionName = fileUrl.Substring(fileUrl.LastIndexOf(".") + 1).ToLower();
    }
    // A non-empty allow list works as a whitelist, so a file without an extension is refused
    // unless an empty entry is listed; list entries are compared case-sensitively with the
    // lower-cased extension.
    if ((configraion.DisallowExtensions.Count > 0 && configraion.DisallowExtensions.Contains(ExtensionName))
        || (configraion.AllowExtensions.Count > 0 && !configraion.AllowExtensions.Contains(ExtensionName)))
    {
        context.Response.StatusCode = 403;
        context.Response.Write("Forbidden.");
        context.Response.End();
        return;
    }
    //获取客户端IP
    string VisIp = FSLib.Web.Request.Server.GetVisitIP();

    //是否在IP允许列表（如果有允许的列表）
    if (configraion.AllowIP.Count > 0)
    {
        bool bIpOk = false;
        foreach (string str in configraion.AllowIP)
        {
            if (VisIp.StartsWith(str))
            {
                bIpOk = true;
                break;
            }
        }
        if (!bIpOk)
        {
            context.Response.StatusCode = 403;
            context.Response.Write("Forbidden.");
            context.Response.End();
            return;
        }
    }

    //是否在IP禁止列表（如果有禁止列表）
    if (configraion.DisallowIP.Count > 0)
    {
        // Here the flag is true when the address matches a deny prefix.
        bool bIpOk = false;
        foreach (string str in configraion.DisallowIP)
        {
            if (VisIp.StartsWith(str))
            {
                bIpOk = true;
                break;
            }
        }
        if (bIpOk)
        {
            context.Response.StatusCode = 403;
            context.Response.Write("Forbidden.");
            context.Response.End();
            return;
        }
    }

    //映射为应用程序目录内的物理路径
    string filePath = MapToApplicationPath(context, fileUrl);
    if (filePath == null)
    {
        context.Response.StatusCode = 403;
        context.Response.Write("Forbidden.");
        context.Response.End();
        return;
    }

    context.Response.ContentType = configraion.ContentType;
    context.Response.Buffer = configraion.Buffer;
    try
    {
        context.Response.WriteFile(filePath);
    }
    catch (Exception)
    {
        context.Response.StatusCode = 500;
        context.Response.Write("Error While Try to write data stream.");
    }

}

private static string MapToApplicationPath(HttpContext context, string fileUrl)
{
    string filePath;
    try
    {
        // GetFullPath collapses ".." segments before the prefix check below; errors from MapPath
        // or GetFullPath for a bad path turn into a null result.
        filePath = System.IO.Path.GetFullPath(context.Request.MapPath(fileUrl));
    }
    catch (HttpException)
    {
        return null;
    }
    catch (ArgumentException)
    {
        return null;
    }
    string basePath = context.Request.PhysicalApplicationPath;
    if (string.IsNullOrEmpty(filePath) || string.IsNullOrEmpty(basePath)
        || !filePath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
    {
        return null;
    }
    return filePath;
}
    }
}
