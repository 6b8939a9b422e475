/*
 * Builds random strings from a chosen character set and masks IPv4 addresses for display. Every
 * GetRandomString overload ends in the four-argument one, which draws each character index from
 * NextInt and then applies the case option. NextInt is backed by a cryptographic
 * RandomNumberGenerator. The IPMask overloads all end in the string form, and numeric input is
 * first turned into dotted text by Server.IPDisGen.
 */
using System;
using System.Security.Cryptography;
using System.Web;

namespace FSLib.Value.String
{
    public class Other
    {
        #region 生成随机数
        public static string GetRandomString()
        {
            return GetRandomString(4, ContentType.NumberOnly, OutType.NoChange);
        }
        public static string GetRandomString(int Length)
        {
            return GetRandomString(Length, ContentType.NumberOnly, OutType.NoChange);
        }
        public static string GetRandomString(int Length, ContentType Contents)
        {
            return GetRandomString(Length, Contents, OutType.NoChange);
        }
        public static string GetRandomString(int Length, ContentType Contents, OutType OT)
        {
            //新建存储变量，初始值为空
            string strTmp = "";
            char ch;
            // A new generator is created for each call. A Length of zero or less skips the loop
            // and returns an empty string.
            RandomNumberGenerator rng = RandomNumberGenerator.Create();
            //循环生成内容
            for (int i = 1; i <= Length; i++)
            {
                //判断内容类型
                switch (Contents)
                {
                    case ContentType.All:
                        //设置为包含所有字符，上下界为ASCII范围
                        ch = Convert.ToChar(33 + NextInt(rng, 93));
                        break;
                    case ContentType.NumberOnly:
                        //设置内容为数字
                        ch = Convert.ToChar(48 + NextInt(rng, 10));
                        break;
                    default:
                        //其余情况为字符和数字的随机混合
                        int iTmp = NextInt(rng, 62);
                        // Index 0-9 maps to codes 48-57, 10-35 to 65-90 and 36-61 to 97-122,
                        // giving digits, then A-Z, then a-z; for example, 12 becomes 67, which is
                        // 'C'.
                        if (iTmp < 10) { ch = Convert.ToChar(48 + iTmp); }
                        else if (iTmp < 36) { ch = Convert.ToChar(55 + iTmp); }
                        else { ch = Convert.ToChar(iTmp + 61); }
                        break;
                }
                //将结果累加为结果字符串
                strTmp = strTmp + ch;
            }
            //判断输出结果缩写形式
            switch (OT)
            {
                case OutType.NoChange:
                    //不变的情况直接返回结果字符串
                    return strTmp;
                case OutType.LowerCase:
                    //小写的返回形式
                    return strTmp.ToLower();
                // UpperCase and any undefined OutType value both reach this branch.
                default:
                    //大写的返回形式
                    return strTmp.ToUpper();
            }
        }

        private static int NextInt(RandomNumberGenerator rng, int maxValue)
        {
            byte[] buf = new byte[4];
            // Rejection sampling: limit is the largest multiple of maxValue that fits in a uint,
            // so redrawing any value at or above it gives every remainder the same odds. For
            // maxValue 10, uint.MaxValue % 10 is 5 and limit is 4294967290. maxValue must be
            // positive.
            uint limit = uint.MaxValue - (uint.MaxValue % (uint)maxValue);
            uint v;
            do
            {
                rng.GetBytes(buf);
                v = BitConverter.ToUInt32(buf, 0);
            } while (v >= limit);
            return (int)(v % (uint)maxValue);
        }
        #endregion

        #region 定制IP打码
        /// <summary>
        /// 输入一个IP或者在此基础上进行处理的IP，数字或者字符串格式
        /// </summary>
        /// <param name="IP">double IP</param>
        /// <returns>string,格式为XX.XX.*.*</returns>
        public static string IPMask(double IP)
        {
            return IPMask(Web.Request.Server.IPDisGen(IP), true);
        }

        /// <summary>
        /// 输入一个IP或者在此基础上进行处理的IP，数字或者字符串格式
        /// </summary>
        /// <param name="IP">double IP</param>
        /// <param name="Encode"></param>
        /// <returns>string,格式为XX.XX.*.*</returns>
        public static string IPMask(double IP, bool Encode)
        {
            return IPMask(Web.Request.Server.IPDisGen(IP), Encode);
        }

        /// <summary>
        /// 输入一个IP或者在此基础上进行处理的IP，数字或者字符串格式
        /// </summary>
        /// <param name="IP">string IP</param>
        /// <returns>string,格式为XX.XX.*.*</returns>
        public static string IPMask(string IP)
        {
            return IPMask(IP, true);
        }

        /// <summary>
        /// 输入一个IP或者在此基础上进行处理的IP，数字或者字符串格式
        /// </summary>
        /// <param name="IP">string IP</param>
        /// <param name="Encode"></param>
        /// <returns>string,格式为XX.XX.*.*</returns>
        public static string IPMask(string IP, bool Encode)
        {
            //如果加密
            if (Encode)
            {
                //截一部分串，不足两段(如IPv6地址)时全部隐藏
                int end = IP.IndexOf(".", IP.IndexOf(".") + 1);
                return end < 0 ? "*.*.*.*" : IP.Substring(0, end) + ".*.*";
            }
            //否则直接返回
            return IP;
        }
        #endregion

        //设置枚举
        public enum ContentType : int
        {
            /// <summary>
            /// These numbers are the values the switch in GetRandomString sees. CharactersOnly,
            /// like any undefined value, takes the default branch that mixes digits and letters.
            /// </summary>
            NumberOnly = 0,
            CharactersOnly = 1,
            All = 2
        }
        //设置枚举
        public enum OutType : int
        {
            NoChange = 0,
            LowerCase = 1,
            UpperCase = 2
        }

    }
}
