/*
 * Hashes a string with MD5 or SHA-1 through
 * FormsAuthentication.HashPasswordForStoringInConfigFile, which returns the digest as uppercase
 * hex: 32 characters for MD5 and 40 for SHA-1. Each algorithm has three overloads that chain into
 * the fullest one, filling in defaults. The full overload maps the type enum to a start position
 * and length, takes that Substring of the hex text, and then applies the requested letter case.
 * The numbers in the enum names count hex characters, not bits.
 */
using System;
using System.Security.Cryptography;
using System.Web.Security;


namespace FSLib.Safty
{
	/// <summary>
	/// 常用加密算法
	/// </summary>
	public class Security
	{
		
		#region CommonPwdEncrpt MD5加密
        /// <summary>
        /// MD5加密
        /// </summary>
        /// <param name="sMessage">加密串</param>
        /// <returns>加密结果</returns>
        public static string MD5(string sMessage)
        {
            // Defaults to the full 32-character digest; the next overload then defaults the case
            // to upper.
            return Security.MD5(sMessage, Security.MD5Type.BIT_32);
        }

        /// <summary>
        /// MD5加密
        /// </summary>
        /// <param name="sMessage">加密串</param>
        /// <param name="Type">加密类型</param>
        /// <returns>加密结果</returns>
        public static string MD5(string sMessage, Security.MD5Type Type)
        {
            // MD5 defaults to uppercase output, while the SHA overloads default to lowercase.
            return Security.MD5(sMessage, Type, Security.EncodingOutType.Upper);
        }
        /// <summary>
        /// MD5加密
        /// </summary>
        /// <param name="sMessage">加密串</param>
        /// <param name="Type">加密类型</param>
        /// <param name="ChCase">大小写选项</param>
        /// <returns>加密结果</returns>
        public static string MD5(string sMessage, Security.MD5Type Type, Security.EncodingOutType ChCase)
        {
            // The result is hex text, so every later position and length counts characters. Each
            // character encodes 4 bits, so the whole MD5 string is 128 bits.
            string passWord = FormsAuthentication.HashPasswordForStoringInConfigFile(sMessage, "md5");

            // Zero is the fallback for both values. A Type outside the listed cases keeps start 0
            // and length 0, and Substring(0, 0) then returns an empty string rather than throwing.
            short sPos = 0, sLength = 0;
            // In each case the name's first number is the length and the second is the start.
            // Every pair stays within the 32 characters; the furthest, BIT_24_8, ends exactly at
            // character 32.
            switch (Type)
            {
                case MD5Type.BIT_32:
                    sPos = 0;
                    sLength = 32;
                    break;
                // Example: BIT_16_8 takes characters 8 to 23, the middle 16 of the 32. BIT_16_0
                // and BIT_16_16 take the first and last halves.
                case MD5Type.BIT_16_0:
                    sPos = 0;
                    sLength = 16;
                    break;
                case MD5Type.BIT_16_8:
                    sPos = 8;
                    sLength = 16;
                    break;
                case MD5Type.BIT_16_16:
                    sPos = 16;
                    sLength = 16;
                    break;
                case MD5Type.BIT_8_0:
                    sPos = 0;
                    sLength = 8;
                    break;
                case MD5Type.BIT_8_8:
                    sPos = 8;
                    sLength = 8;
                    break;
                case MD5Type.BIT_8_16:
                    sPos = 16;
                    sLength = 8;
                    break;
                case MD5Type.BIT_8_24:
                    sPos = 24;
                    sLength = 8;
                    break;
                case MD5Type.BIT_24_0:
                    sPos = 0;
                    sLength = 24;
                    break;
                case MD5Type.BIT_24_8:
                    sPos = 8;
                    sLength = 24;
                    break;

            }
            //从密码串中取出一部分
            passWord = passWord.Substring(sPos, sLength);

            // The hasher already returns uppercase, so Upper leaves the text as it is. An
            // EncodingOutType value cast from any other integer falls to default and also keeps it
            // uppercase.
            switch (ChCase)
            {
                case Security.EncodingOutType.Lower:
                    passWord = passWord.ToLower();
                    break;
                case Security.EncodingOutType.Upper:
                    passWord = passWord.ToUpper();
                    break;
                default:
                    break;
            }
            // The returned string is between 8 and 32 characters long, or empty when Type is
            // unmatched.
            return passWord;
        }
        #endregion


        #region Encrypt SHA
        /// <summary>
        /// SHA加密
        /// </summary>
        /// <param name="sMessage">需要加密的字符串</param>
        /// <returns></returns>
        public static string SHA(string sMessage)
        {
            // The defaults are the full 40-character SHA-1 digest in lowercase.
            return SHA(sMessage, SHAType.BIT_40, EncodingOutType.Lower);
        }

        /// <summary>
        /// SHA加密
        /// </summary>
        /// <param name="sMessage">需要加密的字符串</param>
        /// <param name="Type">加密结果位数和开始结束</param>
        /// <returns></returns>
        public static string SHA(string sMessage, SHAType Type)
        {
            // Only the case is defaulted here, to lowercase, unlike the MD5 chain.
            return SHA(sMessage, Type, EncodingOutType.Lower);
        }

        /// <summary>
        /// SHA加密
        /// </summary>
        /// <param name="sMessage">需要加密的字符串</param>
        /// <param name="Type">加密结果位数和开始结束</param>
        /// <param name="chcase">小写还是大写请选择chcase项</param>
        /// <returns></returns>
        public static string SHA(string sMessage, SHAType Type, EncodingOutType chcase)
        {
            // SHA-1 gives 40 hex characters, so the ranges below may start as late as character
            // 32.
            string passWord = FormsAuthentication.HashPasswordForStoringInConfigFile(sMessage, "sha1");

            // As with MD5, an unmatched Type leaves start 0 and length 0, and the result is then
            // an empty string.
            short sPos = 0, sLength = 0;
            // Start plus length never passes 40. For example, BIT_8_32 reads characters 32 to 39
            // and BIT_32_8 reads characters 8 to 39, both ending at the last character.
            switch (Type)
            {
                case SHAType.BIT_40:
                    sPos = 0; sLength = 40;
                    break;
                case SHAType.BIT_8_0:
                    sPos = 0; sLength = 8;
                    break;
                case SHAType.BIT_8_8:
                    sPos = 8; sLength = 8;
                    break;
                case SHAType.BIT_8_16:
                    sPos = 16; sLength = 8;
                    break;
                case SHAType.BIT_8_24:
                    sPos = 24; sLength = 8;
                    break;
                case SHAType.BIT_8_32:
                    sPos = 32; sLength = 8;
                    break;
                case SHAType.BIT_16_0:
                    sPos = 0; sLength = 16;
                    break;
                case SHAType.BIT_16_8:
                    sPos = 8; sLength = 16;
                    break;
                case SHAType.BIT_16_16:
                    sPos = 16; sLength = 16;
                    break;
                case SHAType.BIT_16_24:
                    sPos = 24; sLength = 16;
                    break;
                case SHAType.BIT_24_0:
                    sPos = 0; sLength = 24;
                    break;
                case SHAType.BIT_24_8:
                    sPos = 8; sLength = 24;
                    break;
                case SHAType.BIT_24_16:
                    sPos = 16; sLength = 24;
                    break;
                case SHAType.BIT_32_0:
                    sPos = 0; sLength = 32;
                    break;
                case SHAType.BIT_32_8:
                    sPos = 8; sLength = 32;
                    break;
            }

            //从密码串中取出一部分
            passWord = passWord.Substring(sPos, sLength);

            // Lowercasing is the path taken by default. Any value other than Lower or Upper
            // returns the hasher's uppercase text unchanged.
            switch (chcase)
            {
                case EncodingOutType.Lower:
                    passWord = passWord.ToLower();
                    break;
                case EncodingOutType.Upper:
                    passWord = passWord.ToUpper();
                    break;
                default:
                    break;
            }
            return passWord;
        } 
        #endregion

        /// <summary>
        /// Picks the letter case of the hex result. The underlying int values matter only when the
        /// enum is cast from an integer.
        /// </summary>
        public enum EncodingOutType : int
        {
            Lower = 0,
            Upper = 1,
        }
        #region 加密位数类型
        /// <summary>
        /// Each member names a slice of the 32-character MD5 hex string; the MD5 method decodes it
        /// as length first, then start.
        /// </summary>
        public enum MD5Type : int
        {
            /// <summary>
            /// 32位加密，也就是直接加密
            /// </summary>
            BIT_32 = 0,
            /// <summary>
            /// 前16位加密
            /// </summary>
            BIT_16_0 = 1,
            /// <summary>
            /// 中间插16位加密
            /// </summary>
            BIT_16_8 = 2,
            /// <summary>
            /// 后16位加密
            /// </summary>
            BIT_16_16 = 3,
            /// <summary>
            /// 前8位加密
            /// </summary>
            BIT_8_0 = 4,
            /// <summary>
            /// 向后插8位，截取8位加密
            /// </summary>
            BIT_8_8 = 5,
            /// <summary>
            /// 向后插16位，截取8位加密
            /// </summary>
            BIT_8_16 = 6,
            /// <summary>
            /// 向后插24位，截取8位加密
            /// </summary>
            BIT_8_24 = 7,
            /// <summary>
            /// 截前24位加密
            /// </summary>
            BIT_24_0 = 8,
            /// <summary>
            /// 从第8位开始加密剩余24位
            /// </summary>
            BIT_24_8 = 9
        }
        #endregion

        #region SHA加密位数选项
        /// <summary>
        /// Each member names a slice of the 40-character SHA-1 hex string, decoded by the SHA
        /// method as length then start.
        /// </summary>
        public enum SHAType : int
        {
            /// <summary>
            /// 前40位
            /// </summary>
            BIT_40 = 0,

            /// <summary>
            /// 前8位
            /// </summary>
            BIT_8_0 = 1,

            /// <summary>
            /// 8，截8位
            /// </summary>
            BIT_8_8 = 2,

            /// <summary>
            /// 16，截8位
            /// </summary>
            BIT_8_16 = 3,

            /// <summary>
            /// 24，截8位
            /// </summary>
            BIT_8_24 = 4,

            /// <summary>
            /// 32,截8位
            /// </summary>
            BIT_8_32 = 5,

            /// <summary>
            /// 截取16位
            /// </summary>
            BIT_16_0 = 6,

            /// <summary>
            /// 从第8位开始，截16位
            /// </summary>
            BIT_16_8 = 7,

            /// <summary>
            /// 从16开始截取16位
            /// </summary>
            BIT_16_16 = 8,

            /// <summary>
            /// 从24开始截取16
            /// </summary>
            BIT_16_24 = 9,

            /// <summary>
            /// 截取24
            /// </summary>
            BIT_24_0 = 10,

            /// <summary>
            /// 从8开始截取24
            /// </summary>
            BIT_24_8 = 11,

            /// <summary>
            /// 从16开始截24
            /// </summary>
            BIT_24_16 = 12,

            /// <summary>
            /// Selects characters 0 to 31, the first 32 of the 40.
            /// </summary>
            BIT_32_0 = 13,

            /// <summary>
            /// Selects characters 8 to 39, the last 32 of the 40.
            /// </summary>
            BIT_32_8 = 14,
        }
        #endregion	
    }
}
