/*
 * Turns a long into an uppercase hexadecimal string, building digits from remainders of repeated
 * division by 16.
 */
using System;

namespace FSLib.Value.Numer
{
    public class NumberHelper
    {
        /// <summary>
        /// 将一个10进制的数转化为16进制字符
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
        public static string convertToHex(long v)
        {
            long k=v;
            long temp;
            long temp1;
            string res="";
            // Negative values use the framework's "X" format, which gives the two's-complement
            // form.
            if (v < 0) return v.ToString("X");
            while (k > 0)
            {
                temp1 = System.Convert.ToInt64(Math.Floor((decimal)k / 16m));
                temp = k - temp1 * 16;
                k = temp1;
                if (temp >= 10)
                {
                    // 55 plus 10 is 65, the code of 'A', so 255 yields remainder 15 twice, giving
                    // "FF".
                    res = (char)System.Convert.ToInt32(55 + temp) + res;
                }
                else
                {
                    res = (temp).ToString() + res;
                }
            }
            // Zero skips the loop, so an empty result becomes "0".
            return res == "" ? "0" : res;
        }
    }
}
