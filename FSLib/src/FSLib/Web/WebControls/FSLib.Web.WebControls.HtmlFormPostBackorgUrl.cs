/*
 * Renders a server form tag whose attributes are written by hand, so the form can carry a chosen
 * action and an onsubmit script. It writes id, name, method, enctype and onsubmit, and takes
 * action only from PostBackUrl. This lets pages served under a rewritten URL post back to the
 * address the browser shows.
 */
namespace FSLib.Web.WebControls
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    [ToolboxData("<{0}:HtmlFormPostBackorgUrl runat=\"server\"></{0}:HtmlFormPostBackorgUrl>")]
    [DefaultProperty("PostBackUrl")]
    public class HtmlFormPostBackorgUrl : HtmlForm
    {
        /// <summary>
        /// Holds the onsubmit script; while it is null, no onsubmit attribute is written.
        /// </summary>
        private string _onSubmit;

        [Description("用于设置当表单回发的时候要调用的Javascript方法，返回 false 则取消回发，默认总是返回 true 。"), Browsable(true), Category("Data")]
        public string onSubmit
        {
            get
            {
                return this._onSubmit;
            }
            set
            {
                this._onSubmit = value;
            }
        }

        /// <summary>
        /// 重写RenderAttributes(HtmlTextWriter writer)方法 
        /// </summary>
        /// <param name="writer"></param>
        protected override void RenderAttributes(HtmlTextWriter writer)
        {
            //设置表单的ID  
            if (ClientID != null)
                writer.WriteAttribute("id", ClientID);
            //设置表单的NAME  
            if (Name != null)
            {
                writer.WriteAttribute("name", Name);
            }
            //设置表单的METHOD  
            writer.WriteAttribute("method", this.Method);
            //设置表单的ENCTYPE  
            if (Enctype != null)
            {
                writer.WriteAttribute("enctype", Enctype);
            }
            // The script is written exactly as given, so cancelling the submit depends on the text
            // itself returning false, as in return check();.
            if (this._onSubmit != null)
            {
                writer.WriteAttribute("onsubmit", this._onSubmit);
            }
            //设置表单的ACTION  
            //原先的.net本身是通过Page.ClientScript.GetPostBackEventReference(this, "");实现的，但是不支持  
            //urlreWRITE技术，所以采用这种提交的方式  
            //Page.ClientScript.GetPostBackEventReference(this, "")还会生成诸如"javascript:__doPostBack('','')"的  
            //链接，其效果维与window.location.replace("ok.aspx")相同，FORM的默认属性是action="" enctype="" method="get"  
            //因此Page.ClientScript.GetPostBackEventReference(this, "")会得到Request.RawUrl+Request.QueryString[""]参数  
            //有点类似Response.Write(Request.PhysicalApplicationPath + "/" + Request.RawUrl.Remove(0, Request.ApplicationPath.Length).TrimStart('/'));
            if (!string.IsNullOrEmpty(PostBackUrl))
            {
                // Base RenderAttributes is not called, so only the attributes written here appear;
                // with no PostBackUrl the form has no action and the browser posts to the current
                // address.
                writer.WriteAttribute("action", PostBackUrl);
            }
        }

        public string PostBackUrl { get; set; }
    }
}
