/*
 * Writes a short HTML error page for the current request and stops it. The shorter overloads
 * default to showing a back link and no message.
 */
using System.Web;

namespace FSLib.Web.Config
{
    /// <summary>
    /// 全局设置
    /// </summary>
    public class GlobalConfig
    {
        /// <summary>
        /// 输出错误信息并终止程序
        /// </summary>
        /// <param name="ErrorCode">错误号</param>
        public static void ShowError(int ErrorCode)
        {
            ShowError(ErrorCode, true, "");
        }

        /// <summary>
        /// 输出错误信息并终止程序
        /// </summary>
        /// <param name="ErrorCode">错误号</param>
        /// <param name="ShowBack">是否显示返回链接</param>
        public static void ShowError(int ErrorCode, bool ShowBack)
        {
            ShowError(ErrorCode, ShowBack, "");
        }

        /// <summary>
        /// 输出错误信息并终止程序
        /// </summary>
        /// <param name="ErrorCode">错误号</param>
        /// <param name="ShowBack">是否显示返回链接</param>
        /// <param name="Message">附加信息</param>
        public static void ShowError(int ErrorCode, bool ShowBack, string Message)
        {
            // Needs a live request, because HttpContext.Current is null outside one. Clear throws
            // away buffered output so only the error page is sent.
            HttpResponse resp = HttpContext.Current.Response;
            resp.Clear();
            resp.Write("<p>Error " + ErrorCode + (string.IsNullOrEmpty(Message) ? "" : ": " + HttpUtility.HtmlEncode(Message)) + "</p>");
            if (ShowBack) resp.Write("<a href='javascript:history.back()'>Back</a>");
            // Response.End ends the request, so any code after a ShowError call in the caller does
            // not run.
            resp.End();
        }
    }
}
