/*
 * Renders a browser-side rich-text editor as a server control: three toolbar rows of images and
 * drop-downs, an editing iframe, a status bar with mode tabs, a hidden form field, and script tags
 * that load editor.js from BasePath and from the chosen skin folder. Content travels through the
 * hidden field named ClientID + "_textfield". The Text getter reads that field from the posted
 * form, and RenderContents writes Text back into the page as an escaped JavaScript string passed
 * to InitContent. The settings properties reach the browser only as script globals and the
 * fsEditor_Init argument written during rendering.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlTypes;
namespace FSLib.Web.WebControls
{
    /// <summary>
    /// Declares the markup a designer toolbox inserts for the control and makes Text the property
    /// selected by default in the designer.
    /// </summary>
    [ToolboxData("<{0}:RichTextEditor runat=server></{0}:RichTextEditor>"), DefaultProperty("Text")]
    public class RichTextEditor : WebControl
    {
        /// <summary>
        /// Stays null or empty until a value is assigned or the Text getter fills it from the
        /// request; once it holds a non-empty value it is returned without reading the form again.
        /// </summary>
        private string _text;
        private string _basePath = "/editor";
        /// <summary>
        /// 资源路径
        /// </summary>        
        [Bindable(true), Category("内容"), DefaultValue("/editor"), Localizable(false)]
        public string BasePath
        {
            // Trailing slashes are removed because every emitted URL appends a path that starts
            // with a slash: "/editor/" becomes "/editor", giving "/editor/Images/cut.gif", and "/"
            // becomes an empty string, giving "/Images/cut.gif".
            set { _basePath = value.TrimEnd('/'); }
            get { return _basePath; }
        }
        /// <summary>
        /// Name of a folder under BasePath/Themes; the skin's Style.css and its own editor.js are
        /// both loaded from there.
        /// </summary>
        private string _skin = "office2003";
        /// <summary>
        /// 编辑器所使用的皮肤
        /// </summary>
        [Bindable(true), Category("外观"), DefaultValue("office2003"), Localizable(false)]
        public string Skin
        {
            get { return _skin; }
            set { _skin = value; }
        }

        /// <summary>
        /// Written into the page as the script global canusehtml, 1 when true and 0 when false.
        /// </summary>
        private bool _canusehtml = false;
        /// <summary>
        /// 可否使用源代码模式
        /// </summary>
        [Category("设置"), Bindable(true), DefaultValue(false), Description("可否使用源代码编辑模式")]
        public bool CanUseHtml
        {
            get { return _canusehtml; }
            set { _canusehtml = value; }
        }

        /// <summary>
        /// Inverted into the script global PostType: true writes PostType=0 and false writes
        /// PostType=1, and the design tab uses that value to choose its mode.
        /// </summary>
        private bool _isplaintext;
        /// <summary>
        /// 是否为纯文本模式
        /// </summary>
        [Category("设置"), Bindable(true), DefaultValue(false), Description("是否只是纯文本模式")]
        public bool IsPlainText
        {
            get { return _isplaintext; }
            set { _isplaintext = value; }
        }

        /// <summary>
        /// Passed as the single argument of fsEditor_Init, 1 when true and 0 when false.
        /// </summary>
        private bool _autoaddparseflag = true;
        /// <summary>
        /// 是否将编辑器的内容直接传到文本中（将自动添加对Form的支持）
        /// </summary>
        [Category("设置"), Bindable(true), DefaultValue(true), Description("是否自动对表单进行回发设置")]
        public bool AutoAddParseFlag
        {
            get { return _autoaddparseflag; }
            set { _autoaddparseflag = value; }
        }

        /// <summary>
        /// 文本内容
        /// </summary>
        [Bindable(true), Category("Appearance"), DefaultValue(""), Localizable(true)]
        public string Text
        {
            get
            {
                // Resolves the content lazily, only when nothing non-empty is stored and a request
                // context exists; an explicitly assigned empty string is therefore replaced by the
                // posted value on a postback.
                if (string.IsNullOrEmpty(_text) && this.Context != null)
                {                    
                    // On a first request nothing has been posted, so the content starts empty.
                    if (!Page.IsPostBack)
                        _text = string.Empty;
                    else
                    {
                        // Reads the hidden input that RenderContents emits under this same name. A
                        // missing field yields null, which becomes an empty string, so during a
                        // request the getter does not return null.
                        _text = Context.Request.Form[ClientID + "_textfield"];
                        if (_text == null)
                            _text = string.Empty;
                    }
                }
                return _text;
            }
            set
            {
                _text = value;
            }
        }
        /// <summary>
        /// 返回编辑器的HTML内容所对应的文本框ID
        /// </summary>
        public string ClientTextAreaID
        {
            // Same string as the hidden input's id and name and as the form key read by Text, so
            // client code can locate the field whose value the Text getter reads back.
            get { return ClientID + "_textfield"; }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
        }

        /// <summary>
        /// WebControl.Render wraps this output in the control's own begin and end tags, so only the
        /// inner markup is written here; nothing is written when the control has no page or is not
        /// visible.
        /// </summary>
        protected override void RenderContents(HtmlTextWriter output)
        {
            if ((Page == null) || (!Visible))
                return;
            //页面客户端
            output.WriteLine("<link href=\"" + _basePath + "/Themes/" + _skin + "/Style.css\" rel=\"StyleSheet\" type=\"text/css\" />");
            output.WriteLine("<!--Editor Begin-->");
            // Element ids inside the editor are fixed strings such as fsEditor_edit and
            // fsEditor_Composition; only the hidden field takes ClientID. Width and Height are
            // written into the inline style through their string form.
            output.WriteLine("<table id=\"fsEditor_edit\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" style=\"width:" + Width + ";height:" + Height + ";\">");
            output.WriteLine("<tr>");
            output.WriteLine("<td id=\"fsEditor_toolbar\">");
            // First toolbar row: paragraph format, font name and size drop-downs, colour,
            // special-character, replace and clean-up buttons, zoom and help. Each row is framed
            // by the toolbarhead and toolbarend images.
            output.WriteLine("<div>");
            output.WriteLine("<img class=\"toolbarhead\" src=\"" + _basePath + "/Images/tbl.gif\" />");
            output.WriteLine("<img class=\"toolbarend\" src=\"" + _basePath + "/Images/tbr.gif\" />");
            output.WriteLine("<div class=\"toolbarplace\">");
            // Option values are HTML-escaped tags: the browser decodes value="&lt;H1&gt;" to
            // "<H1>", and the select element itself is handed to fsEditor_doSelectClick with the
            // FormatBlock command. The first option has no value and serves as the caption.
            output.WriteLine("<select id=\"fsEditor_formatSelect\" onchange=\"fsEditor_doSelectClick('FormatBlock',this)\">");
            output.WriteLine("<option>段落格式</option>");
            output.WriteLine("<option value=\"&lt;P&gt;\">普通格式</option>");
            output.WriteLine("<option value=\"&lt;H1&gt;\">标题 1</option>");
            output.WriteLine("<option value=\"&lt;H2&gt;\">标题 2</option>");
            output.WriteLine("<option value=\"&lt;H3&gt;\">标题 3</option>");
            output.WriteLine("<option value=\"&lt;H4&gt;\">标题 4</option>");
            output.WriteLine("<option value=\"&lt;H5&gt;\">标题 5</option>");
            output.WriteLine("<option value=\"&lt;H6&gt;\">标题 6</option>");
            output.WriteLine("<option value=\"&lt;H7&gt;\">标题 7</option>");
            output.WriteLine("<option value=\"&lt;PRE&gt;\">已编排格式</option>");
            output.WriteLine("<option value=\"&lt;ADDRESS&gt;\">地址</option>");
            output.WriteLine("</select>");
            output.WriteLine("");
            // Each font option's value is passed with the fontname command to FormatText; the
            // first option is a caption that is selected by default.
            output.WriteLine("<select id=\"FontName\" onchange=\"FormatText ('fontname',this[this.selectedIndex].value);\">");
            output.WriteLine("<option selected=\"selected\">字体</option>");
            output.WriteLine("<option value=\"宋体\">宋体</option>");
            output.WriteLine("<option value=\"黑体\">黑体</option>");
            output.WriteLine("<option value=\"楷体_GB2312\">楷体</option>");
            output.WriteLine("<option value=\"仿宋_GB2312\">仿宋</option>");
            output.WriteLine("<option value=\"隶书\">隶书</option>");
            output.WriteLine("<option value=\"幼圆\">幼圆</option>");
            output.WriteLine("<option value=\"新宋体\">新宋体</option>");
            output.WriteLine("<option value=\"细明体\">细明体</option>");
            output.WriteLine("<option value=\"Arial\">Arial</option>");
            output.WriteLine("<option value=\"Arial Black\">Arial Black</option>");
            output.WriteLine("<option value=\"Arial Narrow\">Arial Narrow</option>");
            output.WriteLine("<option value=\"Bradley Hand ITC\">Bradley Hand ITC</option>");
            output.WriteLine("<option value=\"Brush Script MT\">Brush Script MT</option>");
            output.WriteLine("<option value=\"Century Gothic\">Century Gothic</option>");
            output.WriteLine("<option value=\"Comic Sans MS\">Comic Sans MS</option>");
            output.WriteLine("<option value=\"Courier\">Courier</option>");
            output.WriteLine("<option value=\"Courier New\">Courier New</option>");
            output.WriteLine("<option value=\"MS Sans Serif\">MS Sans Serif</option>");
            output.WriteLine("<option value=\"Script\">Script</option>");
            output.WriteLine("<option value=\"System\">System</option>");
            output.WriteLine("<option value=\"Times New Roman\">Times New Roman</option>");
            output.WriteLine("<option value=\"Viner Hand ITC\">Viner Hand ITC</option>");
            output.WriteLine("<option value=\"Verdana\">Verdana</option>");
            output.WriteLine("<option value=\"Wide Latin\">Wide Latin</option>");
            output.WriteLine("<option value=\"Wingdings\">Wingdings</option>");
            output.WriteLine("<option value=\"Calibri\">Calibri</option>");
            output.WriteLine("</select>");
            output.WriteLine("");
            // Sizes 1 to 7 are passed with the fontsize command, after a selected caption option.
            output.WriteLine("<select id=\"FontSize\" onchange=\"FormatText('fontsize',this[this.selectedIndex].value);\">");
            output.WriteLine("<option selected=\"selected\">字号</option>");
            output.WriteLine("<option value=\"1\">1</option>");
            output.WriteLine("<option value=\"2\">2</option>");
            output.WriteLine("<option value=\"3\">3</option>");
            output.WriteLine("<option value=\"4\">4</option>");
            output.WriteLine("<option value=\"5\">5</option>");
            output.WriteLine("<option value=\"6\">6</option>");
            output.WriteLine("<option value=\"7\">7</option>");
            output.WriteLine("</select>");
            output.WriteLine("");
            output.WriteLine("<img onclick=\"fsEditor_foreColor();\"alt=\"字体颜色\" src=\"" + _basePath + "/Images/fgcolor.gif\" />");
            output.WriteLine("<img onclick=\"fsEditor_backColor();\" alt=\"字体背景颜色\" src=\"" + _basePath + "/Images/fbcolor.gif\" />");
            output.WriteLine("<img onclick=\"insertSpecialChar();\" alt=\"插入特殊符号\" src=\"" + _basePath + "/Images/specialchar.gif\" />");
            output.WriteLine("<img onclick=\"fsEditor_replace();\" alt=\"替换\" src=\"" + _basePath + "/Images/replace.gif\" />");
            output.WriteLine("<img onclick=\"fsEditor_CleanCode();\" alt=\"清理代码\" src=\"" + _basePath + "/Images/cleancode.gif\" />");
            output.WriteLine("");
            // The first 100% entry is the one shown initially, ahead of the ascending list from
            // 50% to 200%; doZoom receives the select element itself.
            output.WriteLine("<select id=\"Zoom\" onchange=\"doZoom(this)\">");
            output.WriteLine("<option value=\"100\">100%</option>");
            output.WriteLine("<option value=\"50\">50%</option>");
            output.WriteLine("<option value=\"75\">75%</option>");
            output.WriteLine("<option value=\"100\">100%</option>");
            output.WriteLine("<option value=\"125\">125%</option>");
            output.WriteLine("<option value=\"150\">150%</option>");
            output.WriteLine("<option value=\"175\">175%</option>");
            output.WriteLine("<option value=\"200\">200%</option>");
            output.WriteLine("</select>");
            output.WriteLine("");
            output.WriteLine("<img alt=\"帮助\" src=\"" + _basePath + "/Images/help.gif\">");
            output.WriteLine("</div>");
            output.WriteLine("</div>");
            output.WriteLine("");
            // Second row: select-all, clipboard, undo and redo, link insertion and removal, image,
            // horizontal rule, table and row/column editing, and Flash, Windows Media and Real
            // Media insertion.
            output.WriteLine("<div>");
            output.WriteLine("<img class=\"toolbarhead\" src=\"" + _basePath + "/Images/tbl.gif\" />");
            output.WriteLine("<img class=\"toolbarend\" src=\"" + _basePath + "/Images/tbr.gif\" />");
            output.WriteLine("<div class=\"toolbarplace\">");
            output.WriteLine("<img onclick=\"FormatText('selectAll');\" alt=\"全选\" src=\"" + _basePath + "/Images/selectAll.gif\" />");
            // space.gif images carry no handler and only separate button groups.
            output.WriteLine("<img src=\"" + _basePath + "/Images/space.gif\" />");
            output.WriteLine("<img onclick=\"FormatText('cut');\" alt=\"剪切\" src=\"" + _basePath + "/Images/cut.gif\" />");
            output.WriteLine("<img onclick=\"FormatText('copy');\" alt=\"复制\" src=\"" + _basePath + "/Images/copy.gif\" />");
            output.WriteLine("<img onclick=\"FormatText('paste');\" alt=\"粘贴\" src=\"" + _basePath + "/Images/paste.gif\" />");
            output.WriteLine("<img src=\"" + _basePath + "/Images/space.gif\" />");
            output.WriteLine("<img onclick=\"FormatText('undo');\" alt=\"撤消\" src=\"" + _basePath + "/Images/undo.gif\" />");
            output.WriteLine("<img onclick=\"FormatText('redo');\" alt=\"恢复\" src=\"" + _basePath + "/Images/redo.gif\" />");
            output.WriteLine("<img src=\"" + _basePath + "/Images/space.gif\" />");
            output.WriteLine("<img onclick=\"fsEditor_forlink();\" alt=\"插入超级链接\" src=\"" + _basePath + "/Images/wlink.gif\">");
            output.WriteLine("<img onclick=\"FormatText('Unlink');\" alt=\"去掉超级链接\" src=\"" + _basePath + "/Images/unlink.gif\" />");
            output.WriteLine("<img onclick=\"fsEditor_forimg();\" alt=\"插入图片\" src=\"" + _basePath + "/Images/img.gif\" />");
            output.WriteLine("<img onclick=\"FormatText('InsertHorizontalRule', '');\" alt=\"插入水平线\" src=\"" + _basePath + "/Images/hr.gif\" />");
            output.WriteLine("<img src=\"" + _basePath + "/Images/space.gif\" />");
            output.WriteLine("<img onclick=\"fsEditor_fortable();\" alt=\"插入表格\" src=\"" + _basePath + "/Images/table.gif\" />");
            output.WriteLine ("<img onclick=\"fsEditor_InsertRow();\" alt=\"插入行\" src=\"" + _basePath + "/Images/insertrow.gif\" />");
            output.WriteLine("<img onclick=\"fsEditor_DeleteRow();\" alt=\"删除行\" src=\"" + _basePath + "/Images/deleterow.gif\" />");
            output.WriteLine("<img onclick=\"fsEditor_InsertColumn();\"\talt=\"插入列\" src=\"" + _basePath + "/Images/insertcolumn.gif\" />");
            output.WriteLine("<img onclick=\"fsEditor_DeleteColumn();\"alt=\"删除列\" src=\"" + _basePath + "/Images/deletecolumn.gif\" />");
            output.WriteLine("<img src=\"" + _basePath + "/Images/space.gif\" />");
            output.WriteLine("<img onclick=\"fsEditor_forswf();\" alt=\"插入Flash\" src=\"" + _basePath + "/Images/swf.gif\" />");
            output.WriteLine("<img onclick=\"fsEditor_forwmv();\" alt=\"插入Windows Media\" src=\"" + _basePath + "/Images/wmv.gif\" />");
            output.WriteLine("<img onclick=\"fsEditor_forrm();\" alt=\"插入Real Media\" src=\"" + _basePath + "/Images/rm.gif\" />");
            output.WriteLine("</div>");
            output.WriteLine("</div>");
            // Third row: bold, italic, underline, superscript, subscript, strikethrough, clear
            // formatting, alignment, lists, indentation, and emoticon, file, code and quote
            // inserts.
            output.WriteLine("<div>");
            output.WriteLine("<img class=\"toolbarhead\" src=\"" + _basePath + "/Images/tbl.gif\" />");
            output.WriteLine("<img class=\"toolbarend\" src=\"" + _basePath + "/Images/tbr.gif\" />");
            output.WriteLine("");
            output.WriteLine("<div class=\"toolbarplace\">");
            output.WriteLine("<img onclick=\"FormatText('bold', '')\"\talt=\"加粗\" src=\"" + _basePath + "/Images/bold.gif\" />");
            output.WriteLine("<img onclick=\"FormatText('italic', '');\" alt=\"斜体\" src=\"" + _basePath + "/Images/italic.gif\" />");
            output.WriteLine("<img onclick=\"FormatText('underline', '');\" alt=\"下划线\" src=\"" + _basePath + "/Images/underline.gif\" />");
            output.WriteLine("<img src=\"" + _basePath + "/Images/space.gif\" />");
            output.WriteLine("<img onclick=\"FormatText('superscript', '');\" alt=\"上标\" src=\"" + _basePath + "/Images/superscript.gif\" />");
            output.WriteLine("<img onclick=\"FormatText('subscript', '');\" alt=\"下标\" src=\"" + _basePath + "/Images/subscript.gif\" />");
            output.WriteLine("<img onclick=\"FormatText('strikethrough', '');\" alt=\"删除线\" src=\"" + _basePath + "/Images/strikethrough.gif\" />");
            output.WriteLine("<img onclick=\"FormatText('RemoveFormat', '');\" alt=\"取消格式\" src=\"" + _basePath + "/Images/removeformat.gif\" />");
            output.WriteLine("<img src=\"" + _basePath + "/Images/space.gif\" />");
            output.WriteLine("<img name=\"Justify\" onclick=\"FormatText('justifyleft', '');\" alt=\"左对齐\" src=\"" + _basePath + "/Images/aleft.gif\" />");
            output.WriteLine("<img name=\"Justify\" onclick=\"FormatText('justifycenter', '');\" alt=\"居中\" src=\"" + _basePath + "/Images/center.gif\" />");
            output.WriteLine("<img name=\"Justify\" onclick=\"FormatText('justifyright', '');\" alt=\"右对齐\" src=\"" + _basePath + "/Images/aright.gif\" />");
            output.WriteLine("<img src=\"" + _basePath + "/Images/space.gif\" />");
            output.WriteLine("<img onclick=\"FormatText('insertorderedlist', '');\" alt=\"编号\" src=\"" + _basePath + "/Images/numlist.gif\" />");
            output.WriteLine("<img onclick=\"FormatText('insertunorderedlist', '');\" alt=\"项目符号\" src=\"" + _basePath + "/Images/bullist.gif\" />");
            output.WriteLine("<img src=\"" + _basePath + "/Images/space.gif\" />");
            output.WriteLine("<img onclick=\"FormatText('outdent', '');\" alt=\"减少缩进量\" src=\"" + _basePath + "/Images/outdent.gif\" />");
            output.WriteLine("<img onclick=\"FormatText('indent', '');\" alt=\"增加缩进量\" src=\"" + _basePath + "/Images/indent.gif\" />");
            output.WriteLine("<img src=\"" + _basePath + "/Images/space.gif\" />");
            output.WriteLine("<img onclick=\"fsEditor_foremot()\" alt=\"插入表情\" src=\"" + _basePath + "/Images/smiley.gif\" />");
            output.WriteLine("<img onclick=\"fsEditor_forfile()\" alt=\"上传文件\" src=\"" + _basePath + "/Images/file.gif\" />");
            output.WriteLine("<img onclick=\"fsEditor_code()\" alt=\"插入代码\" src=\"" + _basePath + "/Images/code.gif\" />");
            output.WriteLine("<img onclick=\"fsEditor_quote()\" alt=\"插入引用\" src=\"" + _basePath + "/Images/quote.gif\" />");
            output.WriteLine("</div>");
            output.WriteLine("</div>");
            output.WriteLine("</td>");
            output.WriteLine("</tr>");
            output.WriteLine("");
            output.WriteLine("<tr><td style=\"height:100%;\">");
            // The iframe is the editing surface; it is written empty and gets its content only
            // from the script block at the end of this method.
            output.WriteLine("<iframe id=\"fsEditor_Composition\" marginheight=\"5\" marginwidth=\"5\" width=\"100%\" height=\"100%\"></iframe>");
            output.WriteLine("</td></tr>");
            output.WriteLine("");
            output.WriteLine("<tr><td id=\"fsEditor_status\">");
            output.WriteLine("<div style=\"float:right;\">");
            // The minus and plus images call fsEditor_Size with a negative and a positive argument
            // respectively.
            output.WriteLine("<img onclick=\"fsEditor_Size(-560);\" src=\"" + _basePath + "/Images/minus.gif\" />&nbsp;<img onclick=\"fsEditor_Size(320);\" src=\"" + _basePath + "/Images/plus.gif\" /></div>");
            // Design tab: unless fsEditor_bTextMode is already 1, calls fsEditor_setMode with 1
            // when PostType is 1 and with 3 when PostType is 0, so IsPlainText=true makes this tab
            // request mode 3.
            output.WriteLine("<span id=\"fsEditor_TabDesign\" class=\"fsEditor_TabOn\" onclick=\"if (fsEditor_bTextMode!=1) {fsEditor_setMode(PostType?1:3);}\">");
            output.WriteLine("<img align=\"absmiddle\" height=\"20\" src=\"" + _basePath + "/Images/mode.design.gif\" width=\"20\">&nbsp;设计");
            output.WriteLine("</span>");
            output.WriteLine("<span id=\"fsEditor_TabView\" class=\"fsEditor_TabOff\" onclick=\"fsEditor_View();\">");
            output.WriteLine("<img align=\"absmiddle\" height=\"20\" src=\"" + _basePath + "/Images/mode.view.gif\" unselectable=\"on\" width=\"20\" />&nbsp;预览");
            output.WriteLine("</span>");
            // Source tab requests mode 2 unless fsEditor_bTextMode is already 2; it is written
            // regardless of CanUseHtml, which reaches the browser only through the canusehtml
            // global.
            output.WriteLine("<span id=\"fsEditor_TabHtml\" class=\"fsEditor_TabOff\" onclick=\"if (fsEditor_bTextMode!=2) {fsEditor_setMode(2);}\" style=\"cursor: pointer;\">");
            output.WriteLine("<img align=\"absmiddle\" height=\"20\" src=\"" + _basePath + "/Images/mode.html.gif\" unselectable=\"on\" width=\"21\" />&nbsp;源码");
            output.WriteLine("</span>");
            output.WriteLine("</td></tr>");
            output.WriteLine("</table>");
            // Hidden input whose id and name are ClientID + "_textfield"; it is written without a
            // value, and ParseContent passes this id to fsEditor_CopyData before the Text getter
            // reads the field back on postback.
            output.WriteLine("<input type=\"hidden\" id=\"" + ClientID + "_textfield\" name=\"" + ClientID + "_textfield\" />");
            output.WriteLine("<script language=\"javascript\" type=\"text/javascript\">");
            // The globals are set before the two script files below are included. Example:
            // CanUseHtml true, IsPlainText false and the default BasePath produce
            // canusehtml=1;PostType=1;rp="/editor".
            output.WriteLine("canusehtml=" + (_canusehtml ? "1" : "0") + ";PostType=" + (_isplaintext ? "0" : "1") + ";rp=\"" + _basePath + "\"");
            output.WriteLine("</script>");
            // The shared script loads from BasePath/inc first and the skin's own script from its
            // theme folder second, so the skin script runs after the shared one.
            output.WriteLine("<script type=\"text/javascript\" src=\"" + _basePath + "/inc/editor.js\" ></script>");
            output.WriteLine("<script type=\"text/javascript\" src=\"" + _basePath + "/Themes/" + _skin + "/editor.js\" ></script>");
            output.WriteLine("<script language=\"javascript\" type=\"text/javascript\">");
            // InitContent and ParseContent are page-level functions; ParseContent is bound to this
            // control's hidden field id and passes it to fsEditor_CopyData.
            output.WriteLine("function InitContent(value){fsEditor_putText(value);}");
            output.WriteLine("function ParseContent(){fsEditor_CopyData('" + ClientID + "_textfield');}");
            // Reading Text here triggers the lazy postback lookup, so posted content is written
            // back into the editor. The value passes through enc because it sits inside a
            // double-quoted JavaScript literal; for example <p>"a"</p> is written as
            // <p>\"a\"<\/p>. fsEditor_Init runs only after InitContent.
            output.WriteLine("InitContent(\"" + enc(Text) + "\");fsEditor_Init(" + (_autoaddparseflag ? "1" : "0") + ");");
            output.WriteLine("</script>");
            output.WriteLine("<!--EditorEnd-->");
        }

        /// <summary>
        /// Escapes a string for use inside a JavaScript string literal in an inline script block;
        /// null or empty input returns an empty string.
        /// </summary>
        public string enc(string str)
        {
            if (string.IsNullOrEmpty(str))
                return string.Empty;
            // Backslashes are doubled first so that the backslashes added by the later
            // replacements are not doubled again. Both quote kinds are escaped, and "</" becomes
            // "<\/" so text such as </script> cannot end the surrounding script element.
            str = str.Replace("\\", "\\\\").Replace("'", "\\'").Replace("</", "<\\/").Replace("\"", "\\\"");
            // Line breaks become the two-character escape \n. When any LF is present, each LF is
            // escaped and every CR is dropped, so a, CR, LF, b gives a\nb. With no LF, each CR is
            // escaped instead, so a, CR, b also gives a\nb.
            if (str.IndexOf("\n") != -1)
                return str.Replace("\n", "\\n").Replace("\r", "");
            else
                return str.Replace("\r", "\\n");
        }
    }
}
