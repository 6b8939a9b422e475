/*
 * Wraps the current ASP.NET request and response for common reads and writes. It covers
 * query-string and form values as strings or integers with fallbacks, and rebuilds a query string
 * without chosen keys. It also reads, writes and expires cookies, including subkeys stored inside
 * a parent cookie. Every method goes through HttpContext.Current, so each must run inside a
 * request. SetCookies URL-encodes values and GetCookies decodes them through the same Encode
 * helper. Lookups that find nothing yield an empty string or the given default rather than null.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Collections.Specialized;
using System.Text;
using FSLib.Value.String;

namespace FSLib.Web.Request
{
    /// <summary>
    /// Query读取处理类
    /// </summary>
    public class QueryForm
    {
        #region Query读取处理函数
        /// <summary>
        /// 返回指定Query的String值
        /// </summary>
        /// <param name="QueryName">Query的所有者</param>
        /// <returns></returns>
        public static string GetQuery(string QueryName)
        {
            string QueryResult = "";
            // An empty name or a key absent from the query string leaves the result as an empty
            // string.
            if (QueryName != "" && System.Web.HttpContext.Current.Request.QueryString[QueryName] != null)
            {
                QueryResult = System.Web.HttpContext.Current.Request.QueryString[QueryName];
            }
            return QueryResult;
        }
        /// <summary>
        /// 返回指定Query的Int值
        /// </summary>
        /// <param name="QueryName">Query的所有者</parm>
        /// <param name="DefaultValue">默认值</parm>
        /// <returns></returns>
        public static int GetQueryInt(int QueryName, int DefaultValue)
        {
            // Looks up by position, not by name. For ?a=5&b=x, index 0 gives 5, index 1 fails to
            // parse and gives DefaultValue, and index 2 is past Count and also gives DefaultValue.
            int QueryResult;
            if (QueryName >= System.Web.HttpContext.Current.Request.QueryString.Count || !int.TryParse(System.Web.HttpContext.Current.Request.QueryString[QueryName], out QueryResult))
            {
                QueryResult = DefaultValue;
            }
            return QueryResult;
        }
        /// <summary>
        /// 返回指定Query的Int值
        /// </summary>
        /// <param name="QueryName">Query的所有者</param>
        /// <returns></returns>
        public static int GetQueryInt(int QueryName)
        {
            return GetQueryInt(QueryName, 0);
        }
        #endregion

        #region FORM读取处理函数
        /// <summary>
        /// 返回指定FORM的String值
        /// </summary>
        /// <param name="FormName">FORM的所有者</param>
        /// <returns></returns>
        public static string GetForm(string FormName)
        {
            string FormNameResult = "";
            if (FormName != "" && System.Web.HttpContext.Current.Request.Form[FormName] != null)
            {
                FormNameResult = System.Web.HttpContext.Current.Request.Form[FormName];
            }
            return FormNameResult;
        }
        /// <summary>
        /// 返回指定FORM的Int值
        /// </summary>
        /// <param name="FormName">FORM的所有者</parm>
        /// <param name="DefaultValue">默认值</parm>
        /// <returns></returns>
        public static int GetFormInt(string FormName, int DefaultValue)
        {
            int FormNameResult;
            // A missing field gives null, and a repeated field gives comma-joined text such as
            // "1,2". TryParse fails on both, so DefaultValue is returned.
            if (!int.TryParse(System.Web.HttpContext.Current.Request.Form[FormName], out FormNameResult))
            {
                FormNameResult = DefaultValue;
            }
            return FormNameResult;
        }
        /// <summary>
        /// 返回指定FORM的Int值
        /// </summary>
        /// <param name="FormName">FORM的所有者</parm>
        /// <returns></returns>
        public static int GetFormInt(string FormName)
        {
            return GetFormInt(FormName, 0);
        }
        #endregion

        #region Url参数获取
        public static string GetOtherUrl(string Filter)
        {
            // Uses the request path without its query string as the base, so the result looks like
            // /list.aspx?id=7& and the caller can append its own parameter.
            return GetOtherUrl(Filter, System.Web.HttpContext.Current.Request.Path + "?");
        }
        public static string GetOtherUrl(string Filter, string SourceURL)
        {
            // Filter is a pipe-separated list of keys, wrapped in pipes and lowercased so keys
            // match case-insensitively. The test is a plain substring search, so a key that occurs
            // anywhere in the filter text is dropped. For ?page=2&id=7&Sort=x and Filter "page",
            // id and Sort are kept and the result ends "id=7&Sort=x&".
            Filter = "|" + Filter + "|";
            Filter = Filter.ToLower();
            foreach (string LocalParm in System.Web.HttpContext.Current.Request.QueryString.Keys)
            {
                // Null keys, which come from query parts without an equals sign, are skipped.
                // Values are read from Request.Params, which also merges form, cookie and server
                // variables, and they are URL-encoded. Each pair is followed by "&", so the result
                // ends in "&", or in the base's "?" when nothing is kept.
                if (LocalParm != null && Filter.IndexOf(LocalParm.ToLower()) == -1) { SourceURL += LocalParm + "=" + System.Web.HttpContext.Current.Server.UrlEncode(System.Web.HttpContext.Current.Request.Params[LocalParm]) + "&"; }
            }
            return SourceURL;
        }
        #endregion

        /// <summary>
        /// Joins every key with its value as k=v, separated by "&amp;". Only values go through
        /// Encode.UrlEncode, and keys are written as they are. An empty collection gives an empty
        /// string.
        /// </summary>
        public static string CombineQueryString(NameValueCollection dist)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string k in dist.Keys)
            {
                if (sb.Length > 0)
                {
                    sb.Append("&");
                }
                sb.AppendFormat("{0}={1}", k, Encode.UrlEncode(dist[k]));
            }
            return sb.ToString();
        }

    }

    /// <summary>
    /// Cookies读取处理类
    /// </summary>
    public class Cookies
    {

        /// <summary>
        /// 读取Cookies值
        /// </summary>
        /// <param name="CookName">变量项</param>
        public static string GetCookies(string CookName)
        {
            return GetCookies(CookName, string.Empty);
        }
        /// <summary>
        /// 读取Cookies值
        /// </summary>
        /// <param name="CookName">变量项</param>
        /// <param name="BasePath">父变量名</param>
        public static string GetCookies(string CookName, string BasePath)
        {
            // With an empty BasePath the top-level cookie CookName is read; otherwise CookName is
            // a subkey inside the cookie BasePath. An empty CookName returns the decoded empty
            // string.
            string CookResult = "";
            if (CookName != "")
            {
                if (BasePath == "" && System.Web.HttpContext.Current.Request.Cookies[CookName] != null)
                {
                    CookResult = System.Web.HttpContext.Current.Request.Cookies[CookName].Value;
                }
                else
                {
                    if (System.Web.HttpContext.Current.Request.Cookies[BasePath] != null && System.Web.HttpContext.Current.Request.Cookies[BasePath][CookName] != "")
                    {
                        CookResult = System.Web.HttpContext.Current.Request.Cookies[BasePath][CookName];
                    }
                }
            }
            return Encode.UrlDecode(CookResult);
        }
        /// <summary>
        /// 删除指定Cookies值
        /// </summary>
        /// <param name="CookName">变量项</param>
        public static bool RemoveCookies(string CookName)
        {
            // Removal sends the same cookie back with an expiry one day in the past, which tells
            // the browser to discard it. False means the request did not carry the cookie.
            if (System.Web.HttpContext.Current.Request.Cookies[CookName] == null)
            {
                return false;
            }
            else
            {
                System.Web.HttpContext.Current.Response.Cookies.Add(System.Web.HttpContext.Current.Request.Cookies[CookName]);
                System.Web.HttpContext.Current.Response.Cookies[CookName].Expires = DateTime.Now.AddDays(-1);
                return true;
            }


        }
        /// <summary>
        /// 写入/更新Cookies值
        /// </summary>
        /// <param name="CookName">变量项</param>
        /// <param name="CookValue">变量值</param>
        public static void SetCookies(string CookName, string CookValue)
        { SetCookies(CookName, CookValue, string.Empty, string.Empty, CookiesMode.AutoCheck, 0); }
        /// <summary>
        /// 写入/更新Cookies值
        /// </summary>
        /// <param name="CookName">变量项</param>
        /// <param name="CookValue">变量值</param>
        /// <param name="Domain">域名</param>
        public static void SetCookies(string CookName, string CookValue, string Domain)
        { SetCookies(CookName, CookValue, Domain, string.Empty, CookiesMode.AutoCheck, 0); }
        /// <summary>
        /// 写入/更新Cookies值
        /// </summary>
        /// <param name="CookName">变量项</param>
        /// <param name="CookValue">变量值</param>
        /// <param name="Domain">域名</param>
        /// <param name="Add">更新模式参数</param>
        public static void SetCookies(string CookName, string CookValue, string Domain, CookiesMode Add)
        { SetCookies(CookName, CookValue, Domain, string.Empty, Add, 0); }
        /// <summary>
        /// 写入/更新Cookies值
        /// </summary>
        /// <param name="CookName">变量项</param>
        /// <param name="CookValue">变量值</param>
        /// <param name="Domain">域名</param>
        /// <param name="BasePath">父变量名</param>
        /// <param name="Add">更新模式参数</param>
        public static void SetCookies(string CookName, string CookValue, string Domain, string BasePath, CookiesMode Add)
        { SetCookies(CookName, CookValue, Domain, BasePath, Add, 0); }
        /// <summary>
        /// 写入/更新Cookies值
        /// </summary>
        /// <param name="CookName">变量项</param>
        /// <param name="CookValue">变量值</param>
        /// <param name="Domain">域名</param>
        /// <param name="BasePath">要写入的核心</param>
        /// <param name="Add">更新模式参数</param>
        /// <param name="TimeExp">过期时间(0为任何时刻)</param>
        public static void SetCookies(string CookName, string CookValue, string Domain, string BasePath, CookiesMode Add, int TimeExp)
        {
            // Encoded once up front so both the add and the modify path store the encoded form
            // that GetCookies decodes.
            CookValue = Encode.UrlEncode(CookValue);
            HttpCookie objCookie;
            if (BasePath == "")
            {
                objCookie = System.Web.HttpContext.Current.Request.Cookies[CookName];
            }
            else
            {
                objCookie = System.Web.HttpContext.Current.Request.Cookies[BasePath];
            }

            // AutoCheck resolves to JustAdd when the cookie, the parent cookie or the subkey is
            // missing or empty, creating the parent if needed, and to Modefily otherwise. Example:
            // SetCookies("uid", "5", "", "user", AutoCheck, 7), with a request cookie user holding
            // only name, finds uid empty. It adds uid to that cookie and sends it back with both
            // subkeys, expiring in seven days.
            if (Add == CookiesMode.AutoCheck)
            {
                if (BasePath == "" && objCookie == null)
                {
                    Add = CookiesMode.JustAdd;
                }
                else if (objCookie == null && BasePath != "")
                {
                    objCookie = new HttpCookie(BasePath);
                    Add = CookiesMode.JustAdd;
                }
                else if (string.IsNullOrEmpty(objCookie[CookName]) && BasePath != "")
                {
                    Add = CookiesMode.JustAdd;
                }
                else
                {
                    Add = CookiesMode.Modefily;
                }
            }
            if (Add == CookiesMode.JustAdd)
            {
                if (BasePath == "")
                {
                    objCookie = new HttpCookie(CookName, CookValue);
                }
                else
                {
                    objCookie.Values.Add(CookName, CookValue);
                }
                // TimeExp counts days, and 0 or less leaves Expires unset.
                if (TimeExp > 0)
                {
                    objCookie.Expires = DateTime.Now.AddDays(TimeExp);
                }
                if (!string.IsNullOrEmpty(Domain))
                {
                    objCookie.Domain = Domain;
                }
                System.Web.HttpContext.Current.Response.Cookies.Add(objCookie);
            }
            else
            {
                if (BasePath == "")
                {
                    // Response.Cookies creates the named cookie on first access, so this writes a
                    // fresh cookie carrying only the new value.
                    System.Web.HttpContext.Current.Response.Cookies[CookName].Value = CookValue;
                }
                else
                {
                    // The request's parent cookie goes out with the new value, keeping its other
                    // subkeys.
                    if (objCookie != null) System.Web.HttpContext.Current.Response.Cookies.Set(objCookie);
                    System.Web.HttpContext.Current.Response.Cookies[BasePath].Values[CookName] = CookValue;
                }
                if (TimeExp > 0)
                {
                    // The expiry goes on whichever cookie was written: the top-level one or the
                    // parent.
                    System.Web.HttpContext.Current.Response.Cookies[BasePath == "" ? CookName : BasePath].Expires = DateTime.Now.AddDays(TimeExp);
                }
            }
        }
        /// <summary>
        /// Cookies状态枚举
        /// </summary>
        public enum CookiesMode
        {
            /// <summary>
            /// SetCookies never writes with AutoCheck itself; it first turns it into one of the
            /// other two modes.
            /// </summary>
            AutoCheck = 1,
            JustAdd = 2,
            Modefily = 3
        }
    }
}
