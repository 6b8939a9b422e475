/*
 * Provides static conversions of text for HTML, URLs, JavaScript string literals and SQL literals,
 * plus a repeating-key XOR transform and a join helper. The HTML and URL methods delegate to the
 * server utility of System.Web.HttpContext.Current, so they need a current web request;
 * HTMLFilter, HTMLTrans and DeEnc build on them. The JavaScript escapers share one scheme covering
 * backslash, single quote, "</" and line breaks, which DeEnc partly reverses. RemoveLimitHTMLTags
 * relies on two case-insensitive Regex objects held in static fields at the end of the class.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace FSLib.Value.String
{
    /// <summary>
    /// 编码处理类
    /// </summary>
    public class Encode
    {
        /// <summary>
        /// HTML编码
        /// </summary>
        /// <param name="OrgString">原串</param>
        /// <returns>编码后的字串</returns>
        public static string HTMLEncode(string OrgString)
        {
            if (string.IsNullOrEmpty(OrgString)) return string.Empty;
            return System.Web.HttpContext.Current.Server.HtmlEncode(OrgString);
        }
        /// <summary>
        /// 解码Html
        /// </summary>
        /// <param name="OrgString">原串</param>
        /// <returns>解码后的字串</returns>
        public static string HTMLDecode(string OrgString)
        {
            if (string.IsNullOrEmpty(OrgString)) return string.Empty;
            return System.Web.HttpContext.Current.Server.HtmlDecode(OrgString);
        }
        /// <summary>
        /// 过虑网页
        /// </summary>
        /// <param name="OrgString">原串</param>
        /// <returns>过虑后的字串</returns>
        public static string HTMLFilter(string OrgString)
        {
            // Entities are decoded first and CRLF pairs dropped. Each <br...> or </P...> tag then
            // becomes CRLF, and every remaining tag is removed with a lazy match. For example,
            // "x<br>y<b>z</b></P>" becomes "x\r\nyz\r\n".
            if (string.IsNullOrEmpty(OrgString)) return string.Empty;
            return System.Text.RegularExpressions.Regex.Replace(System.Text.RegularExpressions.Regex.Replace(Encode.HTMLDecode(OrgString).Replace("\r\n", ""), "<(br|/P)[^>]*>", "\r\n", System.Text.RegularExpressions.RegexOptions.IgnoreCase), "<.*?>", "");
        }
        /// <summary>
        /// 对原串进行Html处理，输出容易阅读的字串
        /// </summary>
        /// <param name="OrgString">原串</param>
        /// <returns>处理后的字串</returns>
        public static string HTMLTrans(string OrgString)
        {
            if (string.IsNullOrEmpty(OrgString)) return string.Empty;
            // Encoding runs before the CRLF replacement so the inserted <br /> tags are not
            // escaped; a lone \n is left as it is.
            return HTMLEncode(OrgString).Replace("\r\n", "<br />");
        }
        /// <summary>
        /// 移除特定Html标签
        /// </summary>
        /// <param name="org">原串</param>
        /// <returns>处理后的字串</returns>
        public static string RemoveLimitHTMLTags(string org)
        {
            // _htmlreg1 turns the "<" before object, embed, iframe, script, frameset or applet
            // into "&lt;". _htmlreg2 writes the "o" of a matching on... name as the character
            // reference "&#111;" and keeps the rest. So "<script onclick=x>" becomes "&lt;script
            // &#111;nclick=x>". A null argument makes Regex.Replace throw ArgumentNullException.
            return _htmlreg2.Replace(_htmlreg1.Replace(org, "&lt;${verb}"), "&#111;n${verb}");
        }
        /// <summary>
        /// Url编码
        /// </summary>
        /// <param name="OrgString">原串</param>
        /// <returns>编码后的字串</returns>
        public static string UrlEncode(string OrgString)
        {
            if (string.IsNullOrEmpty(OrgString)) return string.Empty;
            return System.Web.HttpContext.Current.Server.UrlEncode(OrgString);
        }
        /// <summary>
        /// Url解码
        /// </summary>
        /// <param name="OrgString">原串</param>
        /// <returns>解码后的字串</returns>
        public static string UrlDecode(string OrgString)
        {
            if (string.IsNullOrEmpty(OrgString)) return string.Empty;
            return System.Web.HttpContext.Current.Server.UrlDecode(OrgString);
        }
        /// <summary>
        /// 主题进行JS编码
        /// </summary>
        /// <param name="SorceStr">原串</param>
        /// <returns>处理后的字串</returns>
        public static string Topic_Enc(string SorceStr)
        {
            // Caps the escaped output at 100 characters, counting any "..." suffix.
            return Encode.Topic_Enc(SorceStr, 100);
        }
        /// <summary>
        /// 指定长度的JS编码
        /// </summary>
        /// <param name="SorceStr">原串</param>
        /// <param name="Limit">截串长度</param>
        /// <returns>处理后的字串</returns>
        public static string Topic_Enc(string SorceStr, int Limit)
        {
            string result = "";
            int i; //循环因子
            if (SorceStr == null || SorceStr == "") return string.Empty;
            // c is the room left for escaped text: when the source is longer than Limit, three
            // characters are held back for the "..." added at the end. This length test uses the
            // source before "\n" is removed.
            int c = Limit;
            if (SorceStr.Length > Limit) c -= 3;

            SorceStr = SorceStr.Replace("\n", "");

            for (i = 0; i <= SorceStr.Length - 1; i++)
            {
                // A "</" pair is matched as one token; every other position is handled one
                // character at a time.
                switch (string.CompareOrdinal(SorceStr, i, "</", 0, 2) == 0 ? "</" : SorceStr.Substring(i, 1))
                {
                    case "\\":
                        // Each escape is appended whole or not at all; continue skips the
                        // character, and the loop goes on, so a later, shorter character can still
                        // fit. Example: Limit 5 and "ab'cdef" give c = 2 and keep "ab". The quote
                        // would need 4 and is skipped, as are the rest, so the result is "ab...".
                        if (result.Length + 2 > c) continue;
                        result = result + "\\\\";
                        break;
                    case "\'":
                        if (result.Length + 2 > c) continue;
                        result = result + "\\'";
                        break;
                    // With \n already removed, a CRLF pair is reduced to its \r and becomes the
                    // two-character escape \n.
                    case "\r":
                        if (result.Length + 2 > c) continue;
                        result = result + "\\n";
                        break;
                    case "</":
                        // The index moves past the "/" before the length check, so the slash is
                        // consumed even when the escape does not fit.
                        i++;
                        if (result.Length + 3 > c) continue;
                        result = result + @"<\/";
                        break;
                    default:
                        if (result.Length + 1 <= c) result = result + SorceStr.Substring(i, 1);
                        break;
                }
            }

            if (SorceStr.Length > Limit) result += "...";
            return result;
        }
        /// <summary>
        /// 字串编码
        /// </summary>
        /// <param name="SorceStr">原始串</param>
        /// <returns>编码后的字串</returns>
        public static string StrEnc(string SorceStr)
        {
            if (SorceStr == null || SorceStr == "") return string.Empty;
            // Backslashes are doubled first so that the backslashes added by the later
            // replacements are not doubled again. \r is then dropped and \n becomes the \n escape,
            // so a'CRLFb ends as a\'\nb.
            SorceStr = SorceStr.Replace("\\", "\\\\");
            SorceStr = SorceStr.Replace("</", "<\\/");
            SorceStr = SorceStr.Replace("\'", "\\\'");
            SorceStr = SorceStr.Replace("\r", "");
            SorceStr = SorceStr.Replace("\n", "\\n");
            return SorceStr;
        }
        /// <summary>
        /// 展示原串(把'符号变为\')
        /// </summary>
        /// <param name="OrgStr">原串</param>
        /// <returns></returns>
        public static string ShowString(string OrgStr)
        {
            return ShowString(OrgStr, "\'");
        }
        /// <summary>
        /// 变换所需字符串
        /// </summary>
        /// <param name="OrgStr">原串</param>
        /// <param name="ChrRep">需替换的字串</param>
        /// <returns>替换处理后的字串</returns>
        public static string ShowString(string OrgStr, string ChrRep)
        {
            // Each occurrence of ChrRep gets a backslash in front of it; existing backslashes are
            // not escaped, and a null OrgStr throws NullReferenceException.
            return OrgStr.Replace(ChrRep, "\\" + ChrRep);
        }
        /// <summary>
        /// 展示JS串
        /// </summary>
        /// <param name="OrgStr"></param>
        /// <returns></returns>
        public static string ShowScriptString(string OrgStr)
        {
            if (OrgStr == null || OrgStr == "") return "";
            // Works like StrEnc but also escapes double quotes, and chooses its line-break rule by
            // whether the text contains \n.
            OrgStr = OrgStr.Replace("\\", "\\\\").Replace("\'", "\\\'").Replace("</", "<\\/").Replace("\"", "\\\"");

            // When any \n is present, each line break keeps one escape and \r is dropped;
            // otherwise each lone \r is treated as a line break. So both "a\r\nb" and "a\rb" give
            // a\nb.
            if (OrgStr.IndexOf("\n") != -1)
            {
                OrgStr = OrgStr.Replace("\n", "\\n").Replace("\r", "");
                return OrgStr;
            }
            else
            {
                OrgStr = OrgStr.Replace("\r", "\\n");
                return OrgStr;
            }
        }
        /// <summary>
        /// 对经过处理的字串进行反处理
        /// </summary>
        /// <param name="SrcString">源串</param>
        /// <param name="UseHTMLEncode">是否进行Html处理</param>
        /// <returns>反处理后的字串</returns>
        public static string DeEnc(string SrcString, bool UseHTMLEncode)
        {
            // Reverses <\/, \' and \\ in that order, while \n and \" escapes stay as they are.
            // Because \\ is handled last, StrEnc's output for a backslash followed by a quote,
            // \\\', first loses the \' escape and then collapses to \'. A null argument throws
            // NullReferenceException.
            SrcString = SrcString.Replace(@"<\/", "</").Replace(@"\'", "'").Replace(@"\\", @"\");
            if (UseHTMLEncode) return Encode.HTMLEncode(SrcString);
            return SrcString;
        }
        //------SQL编码------
        public static string SqlEncode(string OrgString)
        {
            // Doubles each single quote for use inside a quoted SQL literal; other characters pass
            // through, and a null argument throws NullReferenceException.
            return OrgString.Replace("'", "''");
        }
        //-------XOR异或加密算法---------
        /// <summary>
        /// Xor异或加密算法
        /// </summary>
        /// <param name="S1">原串</param>
        /// <param name="S2">加密关键字</param>
        /// <returns>加密后的字串</returns>
        public static string XORObO(string S1, string S2)
        {
            // This overload passes true, so its result is always the hashed form.
            return Encode.XORObO(S1, S2, true);
        }
        /// <summary>
        /// Xor异或加密算法
        /// </summary>
        /// <param name="S1">原串</param>
        /// <param name="S2">加密关键字</param>
        /// <param name="MD5Encode">是否进行MD5加密</param>
        /// <returns>加密后的字串</returns>
        public static string XORObO(string S1, string S2, bool MD5Encode)
        {
            char[] O1 = S1.ToCharArray();
            char[] O2 = S2.ToCharArray();
            int j = 0;
            int i = 0;
            string result = "";
            // Each character is XORed with the key character at the same position modulo the key
            // length. For example, "AA" with key "B" gives two characters of code 3 (65 ^ 66). An
            // empty key throws IndexOutOfRangeException for any non-empty S1, and an empty S1
            // gives an empty string before the optional hash.
            for (i = 0; i <= O1.Length - 1; i++)
            {
                result += (char)(O1[i] ^ O2[j]);
                j++;
                if (j >= O2.Length) j = 0;
            }
            // When MD5Encode is true, the XOR text is replaced by what Security.MD5 returns for it
            // with the BIT_32 and Upper options.
            if (MD5Encode) result = FSLib.Safty.Security.MD5(result, FSLib.Safty.Security.MD5Type.BIT_32, FSLib.Safty.Security.EncodingOutType.Upper);
            return result;
        }
        /// <summary>
        /// Writes the separator only between items, so an empty array gives "" and a single item
        /// gives just its text; a null item throws NullReferenceException.
        /// </summary>
        public static string Join(object[] obj, string spliter)
        {
            StringBuilder sb = new StringBuilder();
            bool first = true;
            foreach (object item in obj)
            {
                if (!first) sb.Append(spliter);
                first = false;
                sb.Append(item.ToString());
            }
            return sb.ToString();
        }

        /// <summary>
        /// Static, case-insensitive patterns shared by every RemoveLimitHTMLTags call. The named
        /// group verb carries the matched word into the replacement, so only the "&lt;" or the "o"
        /// changes.
        /// </summary>
        private static Regex _htmlreg1 = new Regex(@"\<(?<verb>object|embed|iframe|script|frameset|applet)", RegexOptions.IgnoreCase);
        /// <summary>
        /// Matches "on" followed by one of these prefixes anywhere in the text, so names such as
        /// onmouseover and onkeydown are caught by their first part.
        /// </summary>
        private static Regex _htmlreg2 = new Regex(@"on(?<verb>load|click|dblclick|mouse|key|unload|error)", RegexOptions.IgnoreCase);
    }
}
