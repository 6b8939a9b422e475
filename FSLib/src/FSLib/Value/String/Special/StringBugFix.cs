/*
 * Cuts text to Limit characters ending in "...", then replaces each code point listed in chars1
 * with a decimal HTML numeric character reference.
 */
using System;

namespace FSLib.Value.String.Special
{
    public class StringBugFix
    {
        /// <summary>
        /// 替换于搜索有关的（比如标题标签等）日文字符
        /// </summary>
        public static string FixJpSpecWordsForSearch(string Str, int Limit)
        {
            int[] chars1 =new int[]{
                0x30B4,0x30AC,0x30AE,0x30B0,0x30B2,0x30B6,0x30B8,0x30BA,0x30C5,0x30C7,0x30C9,0x30DD,0x30D9,0x30D7,0x30D3,0x30D1,0x30F4,0x30DC,0x30DA,0x30D6,0x30D4,0x30D0,0x30C2,0x30C0,0x30BE,0x30BC};
            // Truncation runs before replacement, so the result can end up longer than Limit. A
            // Limit from 1 to 3 leaves only "..." when the text is longer.
            if (Limit > 0 && Str.Length > Limit)
                Str = Str.Substring(0, Math.Max(Limit - 3, 0)) + "...";
            foreach (int c in chars1)
                Str = Str.Replace(Char.ConvertFromUtf32(c), "&#"+c.ToString()+";");
            return Str;
        }
    }
}
