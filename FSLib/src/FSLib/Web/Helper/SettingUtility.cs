/*
 * Renders an HTML form control for one setting from a compact type descriptor. Options_Render
 * reads the first character of VarType as a VarOptType number and drops the first two characters.
 * It then splits the rest on '|' into arguments whose meaning depends on the type. Every attribute
 * value goes through AttrEncode before it is placed in single-quoted HTML attributes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using JSString = FSLib.Value.String.Encode;

namespace FSLib.Web.Helper
{
    /// <summary>
    /// 配置管理工具
    /// </summary>
    public class SettingUtility
    {
        public SettingUtility()
        {
        }
        /// <summary>
        /// 变量类型
        /// </summary>
        public enum VarOptType
        {
            /// <summary>
            /// The digit in the descriptor maps to these members by declaration order, from 0 for
            /// Bol to 7 for MsOI.
            /// </summary>
            Bol,
            Int,
            Flt,
            Str,
            McA,
            McP,
            MsOS,
            MsOI
        }
        /// <summary>
        /// 将字段描述框格式化为HTML代码
        /// </summary>
        /// <param name="VarName">字段名称</param>
        /// <param name="VarType">描述文本</param>
        /// <param name="Value">默认值</param>
        /// <returns>对应的Html代码</returns>
        public static string Options_Render(string VarName, string VarType, string Value)
        {
            StringBuilder sb = new StringBuilder();
            // A first character that is not a digit parses as 0 and selects Bol. The digits 8 and
            // 9 give values outside the enum, fall through every branch and return an empty
            // string. A VarType shorter than two characters throws.
            VarOptType type = (VarOptType)FSLib.Value.Number.IsNum(VarType.Substring(0, 1));
            VarType = VarType.Remove(0, 2);
            string[] str_arg = VarType.Split('|');
            if (type == VarOptType.Bol)
            {
                // Expects a mode, a first label and a second label; for example, "0,2|No|Yes"
                // becomes a select holding No and Yes. Any other count or mode renders nothing.
                if (str_arg.Length == 3)
                {
                    switch (str_arg[0])
                    {
                        case "0":
                            // Each option is marked unless Value equals, ignoring case, the word
                            // for the other option. A null Value throws at ToLower.
                            sb.AppendFormat("<input class='optset' type='radio' name='{0}' id='{0}_0' value='0' {2}/><label for='{0}_0'>{1}</label>", AttrEncode(VarName), AttrEncode(str_arg[1]), (Value.ToLower() == "true" ? "" : "checked='checked' "));
                            sb.AppendFormat("<input type='radio' name='{0}' id='{0}_1' value='1' {2}/><label for='{0}_1'>{1}</label>", AttrEncode(VarName), AttrEncode(str_arg[2]), (Value.ToLower() == "false" ? "" : "checked='checked' "));
                            break;
                        case "1":
                            sb.AppendFormat("<input class='optset' type='checkbox' name='{0}' id='{0}' value='1' {2}/><label for='{0}'>{1}</label>", AttrEncode(VarName), AttrEncode(str_arg[1]), (Value.ToLower() == "false" ? "" : "checked='checked' "));
                            break;
                        case "2":
                            sb.AppendFormat("<select class='optset' name='{0}' id='{0}'>", AttrEncode(VarName));
                            sb.AppendFormat("<option value='0' {1}/>{0}</option>", AttrEncode(str_arg[1]), (Value.ToLower() == "true" ? "" : "selected='selected' "));
                            sb.AppendFormat("<option value='1' {1}/>{0}</option>", AttrEncode(str_arg[2]), (Value.ToLower() == "false" ? "" : "selected='selected' "));
                            sb.AppendFormat("</select>");
                            break;
                    }
                }
            }
            else if (type == VarOptType.Int || type == VarOptType.Flt)
            {
                // Two arguments are taken as the min and max attributes; any other count writes
                // only the name and value.
                if (str_arg.Length == 2)
                {
                    sb.AppendFormat("<input class='optset' type='textbox' min='{1}' max='{2}' name='{0}' id='{0}' value='{3}' />", AttrEncode(VarName), AttrEncode(str_arg[0]), AttrEncode(str_arg[1]), AttrEncode(Value));
                }
                else
                {
                    sb.AppendFormat("<input class='optset' type='textbox' name='{0}' id='{0}' value='{1}' />", AttrEncode(VarName), AttrEncode(Value));
                }
            }
            else if (type == VarOptType.McA)
            {
                int oi = 0;
                string spliter = str_arg[0];
                // Wrapping Value in the splitter lets each option be found as a whole token. With
                // "," and "a,b" the text becomes ",a,b,", which contains ",b," but not ",ab,".
                Value = string.Format("{0}{1}{0}", spliter, Value);
                // The splitter and mode are followed by value/label pairs, so the argument count
                // must be even and greater than two.
                if ((str_arg.Length > 2) && (str_arg.Length % 2 == 0))
                {
                    if (str_arg[1] == "1")
                    {
                        sb.AppendFormat("<select multiple='multiple' id='{0}' name='{0}' size='10'>", AttrEncode(VarName));
                    }
                    for (int i = 2; i <= (str_arg.Length - 1); i += 2)
                    {
                        switch (str_arg[1])
                        {
                            case "0":
                                // oi numbers the checkbox ids _0, _1 and so on, in pair order.
                                sb.AppendFormat("<input type='checkbox' id='{0}_{1}' name='{0}' value='{2}' {4}/><label for='{0}_{1}'>{3}</label>&nbsp;&nbsp;&nbsp;&nbsp;", AttrEncode(VarName), oi++, AttrEncode(str_arg[i]), JSString.HTMLEncode(str_arg[i + 1]), (Value.IndexOf(spliter + str_arg[i] + spliter) == -1) ? "" : "checked='checked' ");
                                break;
                            case "1":
                                sb.AppendFormat("<option value='{0}' {2}/>{1}</option>", AttrEncode(str_arg[i]), JSString.HTMLEncode(str_arg[i + 1]), (Value.IndexOf(spliter + str_arg[i] + spliter) == -1) ? "" : "selected='selected' ");
                                break;
                        }
                    }
                    if (str_arg[1] == "1")
                    {
                        sb.Append("</select>");
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Null or empty input becomes empty. The extra replacement turns apostrophes into
        /// &amp;#39; so a value cannot close the single-quoted attributes used above.
        /// </summary>
        private static string AttrEncode(string s)
        {
            if (string.IsNullOrEmpty(s)) return string.Empty;
            return System.Web.HttpUtility.HtmlEncode(s).Replace("'", "&#39;");
        }
    }
}
