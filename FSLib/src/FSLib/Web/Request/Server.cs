/*
 * Reads the visitor's address from the current request and formats a numeric IPv4 value as dotted
 * text.
 */
using System.Web;

namespace FSLib.Web.Request
{
    /// <summary>
    /// 服务器与访问者信息
    /// </summary>
    public class Server
    {
        /// <summary>
        /// 获取访问者的IP地址
        /// </summary>
        public static string GetVisitIP()
        {
            return HttpContext.Current.Request.UserHostAddress;
        }

        /// <summary>
        /// 将数字格式的IP转换为 a.b.c.d
        /// </summary>
        public static string IPDisGen(double IP)
        {
            long ip = (long)IP;
            // Only the low 32 bits count: 3232235777 gives 192.168.1.1.
            return string.Format("{0}.{1}.{2}.{3}", (ip >> 24) & 255, (ip >> 16) & 255, (ip >> 8) & 255, ip & 255);
        }
    }
}
