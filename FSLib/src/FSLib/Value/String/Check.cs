/*
 * Truncates strings to a character count and can mark the cut with "..."; the two-argument
 * overload leaves the dots out.
 */
namespace FSLib.Value.String
{
    /// <summary>
    /// 字符串检查
    /// </summary>
    public class Check
    {
        /// <summary>
        /// 截取字符串到指定长度
        /// </summary>
        public static string GetValue(string OrgStr, int Length)
        {
            return GetValue(OrgStr, Length, false);
        }

        /// <summary>
        /// 截取字符串到指定长度
        /// </summary>
        /// <param name="AddDots">截断时是否附加"..."</param>
        public static string GetValue(string OrgStr, int Length, bool AddDots)
        {
            // Null, or a string no longer than Length, comes back unchanged. "abcdef" with 4 and
            // dots gives "abcd...", seven characters, because the dots are added past the limit.
            if (OrgStr == null || OrgStr.Length <= Length) return OrgStr;
            return OrgStr.Substring(0, Length) + (AddDots ? "..." : "");
        }
    }
}
