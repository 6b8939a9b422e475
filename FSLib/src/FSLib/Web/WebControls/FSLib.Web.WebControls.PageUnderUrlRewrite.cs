/*
 * Decides the postback mode from form field names alone, so a post is recognized as a postback
 * even when the URL was rewritten.
 */
namespace FSLib.Web.WebControls
{
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Collections.Specialized;

    public class PageUnderUrlRewrite : Page
    {
        /// <summary>
        /// 这里重写当前页面的Form提交时的默认的判定逻辑 用于URLRewrite情景下。
        /// 防止其它按钮的Click事件没有触发第二次才触发相应事件。
        /// </summary>
        /// <returns></returns>
        protected override NameValueCollection DeterminePostBackMode()
        {
            string[] formKeys = Request.Form.AllKeys;

            bool blnWinFormPostback = false;
            // A form with three or fewer fields is treated as no postback.
            if (formKeys.Length > 3)
            {
                foreach (string formItem in formKeys)
                {
                    if (formItem == postEventSourceID || formItem == "__VIEWSTATEFIELDCOUNT" || formItem.StartsWith("__VIEWSTATE"))
                    {
                        blnWinFormPostback = true;
                        break;
                    }
                }
            }

            if (blnWinFormPostback)
            {
                return Request.Form;
            }


            // Returning null makes the page run as a first request, skipping view state and
            // postback events.
            return null;
        }
    }
}
