/*
 * Reports whether code is running inside an ASP.NET request by checking for a current HttpContext.
 */
namespace FSLib.Web
{
    using System.Web;
    using System.Web.UI;

    public class WebHelper
    {
        public static bool IsInWebMode
        {
            get
            {
                return (HttpContext.Current != null);
            }
        }
    }
}
