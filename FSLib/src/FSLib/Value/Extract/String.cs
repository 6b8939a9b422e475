/*
 * Offers small string helpers: joining an array with a separator, and replacing tags by index in a
 * string or in a StringBuilder.
 */
using System;
using System.Linq;
using System.Text;

namespace FSLib.Value.Extract
{
    public static class String
    {
        /// <summary>
        /// 连接数组.
        /// </summary>
        public static string Join(string[] obj, string Sep)
        {
            // A null array gives an empty string; null elements add nothing but still get a
            // separator.
            if (obj == null) return string.Empty;
            StringBuilder sb = new StringBuilder();
            int i = 0;
            foreach (string s in obj)
            {
                // Adds the separator before every element except the first, so {"a","b","c"} with
                // "," gives "a,b,c".
                if (i++ > 0) sb.Append(Sep);
                sb.Append(s);
            }
            return sb.ToString();
        }
        /// <summary>
        /// 替换一个字符串的标记.
        /// </summary>
        public static string TemplateReplace(string template, string[] tags, string[] dest)
        {
            // Tags and replacements pair by index and are applied in order, so a later tag can
            // match text inserted by an earlier replacement.
            if (tags.Length != dest.Length)
                throw new InvalidOperationException("数组长度必须一样.");
            for (int i = 0; i < tags.Length; i++)
                template = template.Replace(tags[i], dest[i]);
            return template;
        }
        /// <summary>
        /// Changes the builder in place instead of returning a new string.
        /// </summary>
        public static void TemplateReplace(StringBuilder template,string[] tags, string[] dest)
        {
            if (tags.Length != dest.Length)
                throw new InvalidOperationException("数组长度必须一样.");
            for (int i = 0; i < tags.Length; i++)
                template.Replace(tags[i], dest[i]);
        }
    }
}
