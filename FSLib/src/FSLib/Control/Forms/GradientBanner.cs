/*
 * Paints a banner control with four layers: a linear gradient over the whole client area, a title
 * with an optional brief line under it, an optional image on the side opposite the text, and an
 * optional bottom border strip. Each appearance property stores its value in a field and calls
 * Invalidate, so OnPaint redraws from those fields on the next paint. The constructors set the
 * defaults and then call InitializeComponent, which creates the container that Dispose releases.
 * OnPaint derives the text and image positions from TextAlign, DisplayPadding and the measured
 * string sizes.
 */
using System.ComponentModel;
using System.Drawing;

namespace FSLib.Control.Forms
{
    [DesignerCategory("示例控件库"), System.ComponentModel.ToolboxItem(true)]
    public class GradientBanner : System.Windows.Forms.Control
    {
        /// <summary>
        /// OnPaint reads each value as two parts: a horizontal part (Left, Center, Right) for the
        /// title's X and a vertical part (Top, Middle, Bottom) for its Y.
        /// </summary>
        public enum TextAlignType
        {
            TopLeft,
            TopCenter,
            TopRight,
            MiddleLeft,
            MiddleCenter,
            MiddleRight,
            BottomLeft,
            BottomCenter,
            BottomRight
        }

        /// <summary>
        /// 显示底框
        /// </summary>
        [Description("是否显示底部的边框"), DefaultValue(true), Category("横幅外观"), System.ComponentModel.DisplayName("是否显示底框")]
        public bool ShowBottomBorder
        {
            get { return m_ShowBottomBorder; }
            set 
            {
                m_ShowBottomBorder = value;
                this.Invalidate();
            }
        }
        /// <summary>
        /// 底框高度
        /// </summary>
        [Category("横幅外观"), System.ComponentModel.DisplayName("底框高度"), Description("显示在底部的边框的高度")
            , DefaultValue(1)]
        public int BottomBorderHeight
        {
            get { return m_BottomBorderHeight; }
            set 
            { 
                m_BottomBorderHeight = value;
                this.Invalidate();
            }
        }
        /// <summary>
        /// 底框颜色
        /// </summary>
        [Category("横幅外观"), Description("显示底框的颜色"), System.ComponentModel.DisplayName("底框颜色")]
        public Color BottomBorderColor
        {
            get { return m_BottomBorderColor; }
            set 
            { 
                m_BottomBorderColor = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Created in InitializeComponent and released in Dispose when disposing is true.
        /// </summary>
        private System.ComponentModel.Container components;

        private bool m_ShowBottomBorder;

        private int m_BottomBorderHeight;

        private Color m_BottomBorderColor;

        [System.Diagnostics.DebuggerNonUserCode]
        protected override void Dispose(bool disposing)
        {
            try
            {
                // components is still null if InitializeComponent has not run; the finally block
                // makes base.Dispose run even if releasing components throws.
                if (disposing && components != null)
                    components.Dispose();
            }
            finally
            {
                base.Dispose(disposing);
            }
        }      

        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        private Color _startColor;
        private Font _textFont;
        private Color _endColor;
        private Color _textColor;
        private System.Drawing.Drawing2D.LinearGradientMode _drawType;
        private string _text;
        private float _displayPadding;
        private TextAlignType _textAlignType;
        private Image _image;
        /// <summary>
        /// The brief fields back the second line of text, drawn under the title and offset by the
        /// indent and line space.
        /// </summary>
        private string m_BriefText;
        private Font m_BriefTextFont;
        private int m_BriefTextIndent;
        private Color m_BriefTextColor;
        private int m_BriefLineSpace;

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            // The gradient spans the full control from StartColor to EndColor in the direction
            // given by DrawType.
            Rectangle rf = new Rectangle(0, 0, Width, Height);
            System.Drawing.Drawing2D.LinearGradientBrush brh
                = new System.Drawing.Drawing2D.LinearGradientBrush(rf, _startColor, _endColor, _drawType);
            g.FillRectangle(brh, rf);
            SolidBrush Txt = new SolidBrush(_textColor);
            // The title is measured with the same font it is drawn with, because TextFont returns
            // _textFont.
            SizeF TxtSizeF = g.MeasureString(this.DisplayTitle, _textFont);
            bool BriefTextExist = !string.IsNullOrEmpty(this.BriefText);
            // When there is no brief text its size counts as zero, but BriefLineSpace is still
            // subtracted in the vertical placement below.
            SizeF BRTxtSizeF = BriefTextExist ? g.MeasureString(this.BriefText, this.BriefTextFont) : new SizeF(0,0);
            float StrX = 0;
            // Left alignment puts the title DisplayPadding from the left edge. Right alignment
            // puts its right edge DisplayPadding from the right edge, and centre alignment halves
            // the leftover width. For example, Width 400, padding 5 and a title 120 wide give X =
            // 5, 275 or 140.
            if (_textAlignType == TextAlignType.BottomLeft || _textAlignType == TextAlignType.MiddleLeft || _textAlignType == TextAlignType.TopLeft)
            {
                StrX = _displayPadding;
            }
            else if (_textAlignType == TextAlignType.BottomRight || _textAlignType == TextAlignType.MiddleRight || _textAlignType== TextAlignType.TopRight)
            {
                StrX = Width - _displayPadding - TxtSizeF.Width;
            }
            else
            {
                StrX = (Width - TxtSizeF.Width) / 2;
            }
            float StrY = 0;
            // Top alignment puts the title at the padding. Bottom and middle alignment treat the
            // title, BriefLineSpace and the brief line as one block. For example, Height 60, title
            // 20, brief 13, space 10 and padding 5 give Y = 5 for top, 60-5-20-13-10 = 12 for
            // bottom, and (60-20-10-13)/2 = 8.5 for middle.
            if (_textAlignType == TextAlignType.TopCenter || _textAlignType == TextAlignType.TopLeft || _textAlignType == TextAlignType.TopRight)
            {
                StrY = _displayPadding;
            }
            else if (_textAlignType == TextAlignType.BottomRight || _textAlignType == TextAlignType.BottomLeft || _textAlignType == TextAlignType.BottomCenter)
            {
                StrY = Height - _displayPadding - TxtSizeF.Height - BRTxtSizeF.Height - BriefLineSpace;
            }
            else
            {
                StrY = (Height - TxtSizeF.Height - BriefLineSpace - BRTxtSizeF.Height) / 2;
            }
            g.DrawString(this.DisplayTitle, this.TextFont, Txt, StrX, StrY);
            SolidBrush BrTxt = new SolidBrush(this.BriefTextColor);
            // The brief line starts BriefTextIndent to the right of the title's X and
            // BriefLineSpace below the title's measured bottom.
            g.DrawString(BriefText, this.BriefTextFont, BrTxt, StrX + BriefTextIndent, StrY + TxtSizeF.Height + BriefLineSpace);
            if (_image != null)
            {
                float Imgheight = _image.Height;
                float ImgWidth = _image.Width;
                // Each dimension is clamped to the padded area on its own, so the aspect ratio
                // changes when only one side is clamped. For example, a 100x50 image in a control
                // 40 high with padding 5 is drawn 100x30.
                if (Imgheight > Height - _displayPadding * 2)
                {
                    Imgheight = Height - _displayPadding * 2;
                }
                if (ImgWidth > Width - _displayPadding * 2)
                {
                    ImgWidth = Width - _displayPadding * 2;
                }
                float ImgP = 0;
                // The image goes on the side opposite left-aligned text, at X = Width - 2*padding
                // - imageWidth (400 - 10 - 100 = 290). For centred or right-aligned text it sits
                // at X = padding.
                if (_textAlignType == TextAlignType.TopLeft || _textAlignType == TextAlignType.MiddleLeft || _textAlignType == TextAlignType.BottomLeft)
                {
                    ImgP = Width - _displayPadding * 2 - ImgWidth;
                }
                else
                {
                    ImgP = _displayPadding;
                }
                // The image is centred vertically inside the padded area. For example, Height 60,
                // padding 5 and an image 30 high give 5 + (60-10-30)/2 = 15.
                float ImgTop = _displayPadding + (Height - _displayPadding * 2 - Imgheight) / 2;
                g.DrawImage(_image, ImgP, ImgTop, ImgWidth, Imgheight);
            }
            if (this.ShowBottomBorder)
            {
                // The strip covers the bottom BottomBorderHeight pixels across the full width; it
                // is drawn after the text and image, so it paints over them.
                using (SolidBrush border = new SolidBrush(BottomBorderColor))
                    g.FillRectangle(border, new Rectangle(0, Height - BottomBorderHeight, Width, BottomBorderHeight));
            }
            // The Graphics belongs to the paint event; only the brushes made here are released.
            brh.Dispose();
            Txt.Dispose();
            BrTxt.Dispose();
        }

        /// <summary>
        /// The default banner runs from RoyalBlue to White.
        /// </summary>
        public GradientBanner():this(Color.RoyalBlue,Color.White)
        { }

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="StColor">起始颜色</param>
        /// <param name="EnColor">终止颜色</param>
        public GradientBanner(Color StColor, Color EnColor)
        {
            _startColor = StColor;
            _endColor = EnColor;
            _textColor= Color.White;
            // The brief line takes the title colour by default; later changes to TextColor do not
            // update it.
            this.BriefTextColor = _textColor;
            _drawType = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
            _textFont = new Font("Tahoma", 12, FontStyle.Bold);
            this.BriefTextFont = new Font("Tahoma", 8, FontStyle.Regular);
            this.BriefTextIndent = 20;
            this.BriefLineSpace = 10;
            _text = "横幅标题";
            m_ShowBottomBorder = true;
            _textAlignType = TextAlignType.MiddleLeft;
            _displayPadding = 5;
            // The banner docks to the top of its parent by default.
            this.Dock = System.Windows.Forms.DockStyle.Top;
            BottomBorderColor = SystemColors.WindowFrame;
            BottomBorderHeight = 1;
            // Runs after all defaults are set, so components exists before the control can be
            // disposed through its container.
            InitializeComponent();
        }

        /// <summary>
        /// 渐变背景的起始颜色
        /// </summary>
        [Description("背景颜色的起始颜色"), Category("横幅外观"), System.ComponentModel.DisplayName("背景渐变起始色")]
        public Color StartColor
        {
            get { return _startColor; }
            set { _startColor = value; Invalidate(); }
        }
        /// <summary>
        /// 标题文字的字体
        /// </summary>
        [System.ComponentModel.DisplayName("标题文字的字体"), System.ComponentModel.Category("横幅外观")]
        public Font TextFont
        {
            get { return _textFont; }
            // The same font is used both for measuring and for drawing the title, so the alignment
            // maths follows font changes.
            set { _textFont = value; Invalidate(); }
        }
        /// <summary>
        /// 渐变背景的终止颜色
        /// </summary>
        [Category("横幅外观"), System.ComponentModel.Description("背景颜色的终止颜色")
            , System.ComponentModel.DisplayName("背景渐变终止色")]
        public Color EndColor
        {
            get { return _endColor; }
            set { _endColor = value; Invalidate(); }
        }
        /// <summary>
        /// 文字颜色
        /// </summary>
        [System.ComponentModel.Category("横幅外观"), System.ComponentModel.Description("标题字体颜色")
            , System.ComponentModel.DisplayName("标题字体颜色")]
        public Color TextColor
        {
            get { return _textColor; }
            set { _textColor = value; Invalidate(); }
        }
        /// <summary>
        /// 背景色绘制方向
        /// </summary>
        [Category("横幅外观"), System.ComponentModel.DisplayName("背景颜色的绘制方向"), Description("背景颜色的绘制方向")
            , DefaultValue(System.Drawing.Drawing2D.LinearGradientMode.Horizontal)]
        public System.Drawing.Drawing2D.LinearGradientMode DrawType
        {
            get { return _drawType; }
            set { _drawType = value; Invalidate(); }
        }
        /// <summary>
        /// 显示的文本
        /// </summary>
        [DisplayName("要显示的标题"),DefaultValue("横幅标题"), Category("横幅外观"), Description("要显示的标题")]
        public string DisplayTitle
        {
            // _text is the string OnPaint measures and draws as the title.
            get { return _text; }
            set { _text = value; Invalidate(); }
        }
        /// <summary>
        /// 显示内容的内边距
        /// </summary>
        [Description("显示内容的内边距"), System.ComponentModel.DisplayName("显示内容的内边距"), Category("横幅外观"), DefaultValue(0d)]
        public float DisplayPadding
        {
            get { return _displayPadding; }
            set { _displayPadding = value; Invalidate(); }
        }
        /// <summary>
        /// 文本对齐
        /// </summary>
        [Category("横幅外观"), Description("标签文本的对齐方式"), DisplayName("标签文本的对齐方式")
            , DefaultValue(TextAlignType.MiddleLeft)]
        public TextAlignType TextAlign
        {
            get { return _textAlignType; }
            set { _textAlignType = value; Invalidate(); }
        }
        /// <summary>
        /// 要显示的图片
        /// </summary>
        [DisplayName("要显示的Image对象"),System.ComponentModel.Category("横幅外观")
            , System.ComponentModel.Description("要显示在横幅上的Image对象,会显示在文字的对称位置,始终垂直居中并且不会自动调整大小的.")]
        public Image HeadImage
        {
            // The setter stores the reference as given, and Dispose does not release it. OnPaint
            // shrinks the drawn size only when the image exceeds the padded area.
            get { return _image; }
            set { _image = value; Invalidate(); }
        }
        /// <summary>
        /// 状态文本
        /// </summary>
        [DisplayName("简要说明的文字"), System.ComponentModel.Category("横幅外观")]
        public string BriefText
        {
            get { return m_BriefText; }
            // A null or empty value makes OnPaint count the brief line's height as zero.
            set { m_BriefText = value; Invalidate(); }
        }
        /// <summary>
        /// 状态文本的字体
        /// </summary>
        [DisplayName("简要说明文字的字体"), System.ComponentModel.Category("横幅外观")]
        public Font BriefTextFont
        {
            get { return m_BriefTextFont; }
            set { m_BriefTextFont = value; Invalidate(); }
        }
        /// <summary>
        /// 简要说明字体的文字缩进
        /// </summary>
        [DisplayName("简要说明文字的缩进"), DefaultValue(20), System.ComponentModel.Category("横幅外观")]
        public int BriefTextIndent
        {
            get { return m_BriefTextIndent; }
            // This is an offset in pixels added to the title's X when the brief line is drawn.
            set { m_BriefTextIndent = value; Invalidate(); }
        }
        /// <summary>
        /// 简要说明文字的颜色
        /// </summary>
        [DisplayName("简要说明的文字颜色"), System.ComponentModel.Category("横幅外观")]
        public Color BriefTextColor
        {
            get { return m_BriefTextColor; }
            set { m_BriefTextColor = value; Invalidate(); }

        }

        /// <summary>
        /// 简要说明与标题之间的距离
        /// </summary>
        [DisplayName("说明与标题之间的间距"), DefaultValue(10), System.ComponentModel.Category("横幅外观")]
        public int BriefLineSpace
        {
            get { return m_BriefLineSpace; }
            // This gap is added between the title and the brief line, and it counts in the
            // vertical placement even without brief text.
            set { m_BriefLineSpace = value; Invalidate(); }
        }

    }
}
