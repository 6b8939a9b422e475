/*
 * Renders a message box as a div whose CSS class follows ShowState, with an h1 heading and a body
 * div that holds a lead-in and a paragraph of Text. Callers set Text and ShowState directly or
 * through SetText, and the markup appears on the next render. Succeed and Error use their own
 * heading and lead-in properties, and every other state uses the shared Header and PreContent.
 * Headings, lead-ins and Text are written as-is, without HTML encoding, which is why the default
 * lead-ins can carry <br /> tags.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FSLib.Web.WebControls
{
    /// <summary>
    /// MessageTip
    /// 信息提示控件,可以显示顺利执行信息(图标为绿色对号)，一般操作错误信息(图标为橙色x)、技术性错误信息(图标为红色X)，和、提示与警告信息.
    /// 控件使用了div,h1,p元素代替转换原来的table
    /// 控件及其相关CSS最初来自:http://www.bluetrip.org/
    /// </summary>
    [ToolboxData("<{0}:MessageTip runat=server></{0}:MessageTip>")]
    [DefaultProperty("Text")]
    public class MessageTip : WebControl
    {

         #region 属性

        /// <summary>
        /// 信息文本内容
        /// </summary>
        [Category("Appearance")]
        [Localizable(true)]
        [DefaultValue("")]
        [Bindable(true)]
        public string Text
        {
            get;
            set;
        }

        /// <summary>
        /// 当前信息类型
        /// </summary>
        [Category("Appearance")]
        [Localizable(false)]
        [Bindable(true)]
        [DefaultValue(State.Succeed)]
        public State ShowState
        {
            // The constructor sets this to None, and RenderContents writes nothing for None, so a
            // new control stays empty until a state is chosen.
            get;
            set;
        }

        /// <summary>
        /// 信息类型为操作已成功时显示的SucceedHeader
        /// </summary>
        [Category("Appearance")]
        [Localizable(true)]
        [Bindable(true)]
        [DefaultValue("操作完成")]
        public string SucceedHeader
        {
            // Used as the h1 text only for Succeed; if it is empty at render time, RenderContents
            // replaces it with Header.
            get;
            set;
        }

        /// <summary>
        /// 信息类型为错误信息时显示的Header
        /// </summary>
        [DefaultValue("对不起，有错误发生")]
        [Localizable(true)]
        [Category("Appearance")]
        [Bindable(true)]
        public string ErrorHeader
        {
            // Used as the h1 text only for Error; if it is empty at render time, RenderContents
            // replaces it with Header.
            get;
            set;
        }

        /// <summary>
        /// 信息类型为成功时显示在信息Text之前的成功提示语
        /// </summary>
        [Bindable(true)]
        [Localizable(true)]
        [Category("Appearance")]
        [DefaultValue(@"<br />
操作已经顺利完成。<br />
<br />
系统返回信息：<br /><br />")]
        public string SucceedPreContent
        {
            // Written raw inside the body div, just before the paragraph holding Text, and only
            // when ShowState is Succeed.
            get;
            set;
        }

        /// <summary>
        /// 信息类型为错误信息时显示在信息Text之前的错误提示语
        /// </summary>
        [Bindable(true)]
        [DefaultValue(@"<br />
对不起，当尝试进行操作的时候发生错误。<br />
<br />
系统返回的错误是：<br /><br />")]
        [Localizable(true)]
        [Category("Appearance")]
        public string ErrorPreContent
        {
            get;
            set;
        }

        /// <summary>
        /// 显示文字信息的容器元素的ID属性
        /// </summary>
        [DefaultValue("fstips")]
        [Localizable(false)]
        [Category("Appearance")]
        [Bindable(true)]
        public string ContentID
        {
            // Becomes the id of the inner container div; an empty or null value leaves the id off.
            get;
            set;
        }

        /// <summary>包裹容器的宽度
        /// 
        /// </summary>
        [Category("Appearance")]
        [Bindable(true)]
        [Localizable(false)]
        [DefaultValue("100%")]
        public string TipWidth
        {
            // A bare integer such as "300" is treated as pixels at render time; any other text is
            // used as the CSS width unchanged.
            get;
            set;
        }

        /// <summary>
        /// 提示内部标题
        /// </summary>
        [Bindable(true)]
        [Localizable(false)]
        [Category("Appearance")]
        [DefaultValue("")]
        public string Header
        {
            // Heading for Information, Status and Toolbar, and the fallback copied into an empty
            // SucceedHeader or ErrorHeader.
            get;
            set;
        }

        /// <summary>
        /// 信息类型为成功和错误以外时显示在信息Text之前的提示语
        /// </summary>
        [Localizable(false)]
        [DefaultValue((string)null)]
        [Bindable(true)]
        [Category("Appearance")]
        public string PreContent
        {
            // Lead-in for states other than Succeed and Error; the constructor leaves it null, so
            // those states show only Text.
            get;
            set;
        }
        #endregion

        /// <summary>
        /// Sets every display default in code, since the DefaultValue attributes only inform
        /// designers and serialization and assign nothing.
        /// </summary>
        public MessageTip()
            : base()
        {
            SucceedHeader = "操作完成";
            ShowState = State.None;
            ErrorHeader = "对不起，有错误发生";
            ContentID = "fstips";
            TipWidth = "100%";
            SucceedPreContent = @"
操作已经顺利完成。<br />
系统返回信息：";
            ErrorPreContent = @"
对不起，当尝试进行操作的时候发生错误。<br />
系统返回的错误是：";
            Header = "操作信息";
        }


        /// <summary>
        /// 设置提示信息和提示状态
        /// </summary>
        /// <param name="style">提示状态</param>
        /// <param name="content">提示内容</param>
        public void SetText(State style, string content)
        {
            // Only stores the values; nothing is written until the control renders.
            ShowState = style;
            Text = content;
        }

        /// <summary>
        /// 内容的CSS类
        /// </summary>
        public static string[] Classes = { "", "notice", "warning", "info", "status", "tool" };

        /// <summary>
        /// 信息提示类型
        /// </summary>
        public enum State
        {
            /// <summary>
            /// 未指定类型
            /// </summary>
            None = 0,

            /// <summary>
            /// 成功
            /// </summary>
            Succeed = 1,

            /// <summary>
            /// 错误
            /// </summary>
            Error = 2,

            /// <summary>
            /// 信息
            /// </summary>
            Information = 3,

            /// <summary>
            /// 状态信息
            /// </summary>
            Status = 4,

            /// <summary>
            /// 工具栏提示信息
            /// </summary>
            Toolbar = 5,
        }

        /// <summary>
        /// 设置html
        /// </summary>
        /// <param name="output"></param>
        protected override void RenderContents(HtmlTextWriter output)
        {
            // Empty Text suppresses the whole box, heading included, even when a state is set.
            if (!Visible || ShowState == State.None || string.IsNullOrEmpty(Text)) return;
            // These fallbacks assign the properties themselves, so the copied Header stays in
            // place for later renders of this instance.
            if (string.IsNullOrEmpty(ErrorHeader) && !string.IsNullOrEmpty(Header)) ErrorHeader = Header;
            if (string.IsNullOrEmpty(SucceedHeader) && !string.IsNullOrEmpty(Header)) SucceedHeader = Header;
            if (!string.IsNullOrEmpty(ContentID)) output.AddAttribute("id", ContentID);
            if (!string.IsNullOrEmpty(TipWidth))
            {
                // A bare number gets "px" appended, so "300" becomes "width:300px;". Values such
                // as "50%", "12px", "2em" or "auto" are kept as they are. TipWidth is rewritten in
                // place, and is then no bare number, so repeated renders don't append it twice.
                int bareWidth;
                if (int.TryParse(TipWidth, out bareWidth)) TipWidth += "px";
                output.AddAttribute("style", "width:" + TipWidth + ";");
            }
            // The enum value indexes Classes directly: Succeed gives "notice", Error "warning",
            // Information "info", Status "status" and Toolbar "tool"; a cast value outside 0 to 5
            // throws IndexOutOfRangeException.
            output.AddAttribute(HtmlTextWriterAttribute.Class, Classes[(int)ShowState]);
            // Attributes queued with AddAttribute attach to the next begin tag, so the id, style
            // and class all land on this div.
            output.RenderBeginTag(HtmlTextWriterTag.Div);//container
            output.RenderBeginTag(HtmlTextWriterTag.H1);
            // Heading choice: for example, ShowState Error with default settings writes
            // "对不起，有错误发生" into the h1.
            if (ShowState == State.Succeed)
            {
                if (!string.IsNullOrEmpty(SucceedHeader)) output.Write(SucceedHeader);
            }
            else if (ShowState == State.Error)
            {
                if (!string.IsNullOrEmpty(ErrorHeader)) output.Write(ErrorHeader);
            }
            else
            {
                if (!string.IsNullOrEmpty(Header)) output.Write(Header);
            }
            output.RenderEndTag();
            // Body div; the lead-in is written straight into it, ahead of the paragraph.
            output.RenderBeginTag(HtmlTextWriterTag.Div);
            if (ShowState == State.Succeed)
            {
                if (!string.IsNullOrEmpty(SucceedPreContent)) output.Write(SucceedPreContent);
            }
            else if (ShowState == State.Error)
            {
                if (!string.IsNullOrEmpty(ErrorPreContent)) output.Write(ErrorPreContent);
            }
            else
            {
                if (!string.IsNullOrEmpty(PreContent)) output.Write(PreContent);
            }
            output.RenderBeginTag(HtmlTextWriterTag.P);
            if (!string.IsNullOrEmpty(Text)) output.Write(Text);
            output.RenderEndTag();
            // Closes the body div and then the container div, matching the two opening Div tags.
            output.RenderEndTag();
            output.RenderEndTag();
        }
    }
}
