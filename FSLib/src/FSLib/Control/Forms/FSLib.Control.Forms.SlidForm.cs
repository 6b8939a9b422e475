/*
 * Slides the form in from an edge of the primary screen's working area when it loads, and slides
 * it back out before it closes. One WinForms timer moves Location one step per tick. On Load, the
 * start point (chosen automatically when x_From or y_From is 0) and the target point are worked
 * out from the form's size, the speeds and the DirectX/DirectY flags; the timer then runs in show
 * mode until both axes reach their targets. The first close request is cancelled and the timer
 * reruns in retract mode. Once the form is back at the start point, closeFlag is cleared and Close
 * is called again, which then goes through. The animation properties are read in Load, so they
 * must be set before the form is shown.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace FSLib.Control.Forms
{
    /// <summary>
    /// 程序动画窗体
    /// </summary>
    [Obsolete("不建议使用。请使用新的 FSLib.Control.Controls.SlideComponent 组件来代替继承获得更加的灵活性。")]
    public class SlideForm : Form
    {
        /// <summary>
        /// 初始化 FSLib.Control.Forms.SlideForm 的新实例
        /// </summary>
        public SlideForm()
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
            // The slide handlers are wired only outside design mode, so the designer shows a plain
            // form.
            if (!DesignMode)
            {
                this.Load += new EventHandler(this.SlideForm_Load);
                this.FormClosing += new FormClosingEventHandler(this.SlideForm_FormClosing);
            }
        }

        /// <summary>
        /// 加载后事件
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">参数</param>
        private void SlideForm_Load(object sender, EventArgs e)
        {
            if (!DesignMode)
            {
                T = new Timer();
                T.Interval = interval;
                T.Tick += new EventHandler(this.timer_Tick);
                // Start and target positions come from the primary screen's working area, so the
                // taskbar region is excluded.
                workRect = Screen.PrimaryScreen.WorkingArea;
                sizeW = this.Width;
                sizeH = this.Height;
                // Example: with the defaults (DirectX false, speedX 10), a working area whose
                // Right is 1280 and a form 300 wide, xFrom becomes 1280, just off the right edge.
                // With speedX 0 it becomes 980 instead, and the form stays in place horizontally.
                if (xFrom == 0)
                {
                    //自动设置起点x坐标
                    if (_DirectX)
                    {
                        // When moving left to right, the form starts fully off the left edge.
                        xFrom = workRect.Left - sizeW;
                    }
                    else
                    {
                        if (speedX > 0)
                        {
                            xFrom = workRect.Right;
                        }
                        else
                        {
                            xFrom = workRect.Right - sizeW;
                        }
                    }

                }
                if (yFrom == 0)
                {
                    //自动设置起点y坐标
                    if (_DirectY)
                    {
                        yFrom = workRect.Top - sizeH;
                    }
                    else
                    {
                        if (speedY > 0)
                        {
                            yFrom = workRect.Bottom;
                        }
                        else
                        {
                            yFrom = workRect.Bottom - sizeH;
                        }
                    }
                }
                // The target lies one full form height from the start, in the moving direction;
                // with a speed of 0 the target equals the start, so that axis never moves.
                // Continuing the example with Bottom 1040, height 200 and speedY 7, yFrom is 1040
                // and yTo is 840.
                if (speedY > 0)
                {
                    if (_DirectY)
                    {
                        yTo = yFrom + sizeH;
                    }
                    else
                    {
                        yTo = yFrom - sizeH;
                    }
                }
                else
                    yTo = yFrom;

                if (speedX > 0)
                {
                    if (_DirectX)
                    {
                        xTo = xFrom + sizeW;
                    }
                    else
                    {
                        xTo = xFrom - sizeW;
                    }
                }
                else
                    xTo = xFrom;
                //设置最高优先级
                TopMost = true;
                //设置双缓冲控制
                this.DoubleBuffered = true;
                //放置到起始点
                this.Location = new Point(xFrom, yFrom);
                // Setting closeFlag to true makes the next close request run the slide-out instead
                // of closing at once. Before Load it is false, so a close at that point happens
                // immediately.
                closeFlag = true;
                currentMode = true;
                //开始计时器
                T.Enabled = true;
                T.Start();
            }
        }

        /// <summary>
        /// 关闭事件
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">参数</param>
        private void SlideForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancelling while closeFlag is true keeps the form open for the slide-out. The final
            // Close from timer_Tick runs with closeFlag false and is allowed.
            e.Cancel = closeFlag; //如果是本程序请求的关闭则同意返回
            if (closeFlag)
            {
                // If the form is closed while still sliding in, currentMode flips and the same
                // timer reverses the form from its current position.
                currentMode = false; //进入收缩模式
                //开始收缩计时器
                T.Enabled = true;
                T.Start();
            }
        }

        /// <summary>
        /// 周期性事调
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">参数</param>
        void timer_Tick(object sender, EventArgs e)
        {
            bool moveFlag = false;
            int xNow;
            int yNow;
            Point P;
            // Each axis steps toward its target while it is still short of it, and the timer stops
            // only on a tick where neither axis moved.
            if (currentMode) //显示模式
            {

                P = this.Location;
                xNow = P.X;
                P = this.Location;
                yNow = P.Y;
                if (_DirectX)
                {
                    if (xNow < xTo)
                    {
                        xNow += speedX;
                        moveFlag = true;
                    }
                }
                else
                {
                    if (xNow > xTo)
                    {
                        xNow -= speedX;
                        moveFlag = true;
                    }
                }

                if (_DirectY)
                {
                    if (yNow < yTo)
                    {
                        yNow += speedY;
                        moveFlag = true;
                    }
                }
                else
                {
                    // The last step can pass the target. In the example, y goes 1040, 1033, … 844,
                    // 837 and then stops, because 837 is not above 840; x reaches 980 exactly
                    // after 30 steps.
                    if (yNow > yTo)
                    {
                        yNow -= speedY;
                        moveFlag = true;
                    }
                }
                if (moveFlag)
                    this.Location = new Point(xNow, yNow);
                else
                {
                    // In show mode, reaching the target only stops the timer; the form stays open.
                    T.Stop();
                    T.Enabled = false;
                }
            }
            else //退出模式
            {
                // Retract mode mirrors show mode, stepping each axis back toward xFrom/yFrom.
                Point p = this.Location;
                int x = p.X;
                int y = this.Location.Y;
                if (_DirectX)
                {
                    if (x > xFrom)
                    {
                        x -= speedX;
                        moveFlag = true;
                    }

                }
                else
                {
                    if (x < xFrom)
                    {
                        x += speedX;
                        moveFlag = true;
                    }

                }

                if (_DirectY)
                {
                    if (y > yFrom)
                    {
                        y -= speedY;
                        moveFlag = true;
                    }

                }
                else
                {
                    if (y < yFrom)
                    {
                        y += speedY;
                        moveFlag = true;
                    }

                }

                if (moveFlag)
                    this.Location = new Point(x, y);
                else
                {
                    // Clearing closeFlag before Close lets FormClosing accept this request instead
                    // of starting another slide-out.
                    T.Stop();
                    T.Enabled = false;
                    closeFlag = false;
                    this.Close();
                }
            }


        }


        /// <summary>
        /// 水平方向移动方向，为True时从左向右移动
        /// </summary>
        [Description("水平方向移动方向，为True时从左向右移动"), DefaultValue(false), Category("动画"), DisplayName("水平方向移动方向")]
        public bool DirectX
        {
            get { return _DirectX; }
            set { _DirectX = value; }
        }

        /// <summary>
        /// 垂直方向移动方向，为True时从上向下移动
        /// </summary>
        [Description("垂直方向移动方向，为True时从上向下移动"), DefaultValue(false), Category("动画"), DisplayName("垂直方向移动方向")]
        public bool DirectY
        {
            get { return _DirectY; }
            set { _DirectY = value; }
        }

        /// <summary>
        /// 水平方向移动速度，单位为像素。为0时不做移动
        /// </summary>
        [Description("水平方向移动速度，单位为像素。为0时不做移动"), DefaultValue(10), Category("动画"), DisplayName("水平方向移动速度")]
        public int MoveSpeedX
        {
            get { return speedX; }
            // A negative value falls back to 10; 0 is kept and means no horizontal movement.
            set { if (value > -1) speedX = value; else speedX = 10; }
        }

        /// <summary>
        /// 垂直方向移动速度，单位为像素。为0时不做移动
        /// </summary>
        [Description("垂直方向移动速度，单位为像素。为0时不做移动"), DefaultValue(7), Category("动画"), DisplayName("垂直方向移动速度")]
        public int MoveSpeedY
        {
            get { return speedY; }
            // A negative value falls back to 7; 0 is kept and means no vertical movement.
            set { if (value > -1) speedY = value; else speedY = 7; }
        }

        /// <summary>
        /// 两次移动之间间隔，单位是毫秒
        /// </summary>
        [Description("两次移动之间间隔，单位是毫秒"), DefaultValue(20), Category("动画"), DisplayName("周期")]
        public int TimerInterval
        {
            get { return interval; }
            // Zero or negative values fall back to 20 ms; the value is copied to the timer only in
            // Load.
            set { if (value > 0) interval = value; else interval = 20; }
        }
        /// <summary>
        /// 窗体横坐标最终目标位置
        /// </summary>
        [Browsable(false)]
        public int x_To { get { return xTo; } }

        /// <summary>
        /// 窗体纵坐标最终目标位置
        /// </summary>
        [Browsable(false)]
        public int y_To { get { return yTo; } }

        /// <summary>
        /// 窗体起点横坐标值，为0时将会自动设置。
        /// </summary>
        [Description("窗体起点横坐标值，为0时将会自动设置。"), DefaultValue(0), Category("动画"), DisplayName("起点横坐标值")]
        public int x_From { get { return xFrom; } set { xFrom = value; } }

        /// <summary>
        /// 窗体起点纵坐标值，为0时将会自动设置。
        /// </summary>
        [Description("窗体起点纵坐标值，为0时将会自动设置。"), DefaultValue(0), Category("动画"), DisplayName("起点纵坐标值")]
        public int y_Form { get { return yFrom; } set { yFrom = value; } }

        #region 设计器生成的代码
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        ///  清理所有正在使用的资源。
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                // components is disposed only when disposing is true; the finally block ensures
                // the base Form is disposed even if that throws.
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        [global::System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // frmSlid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(497, 258);
            this.Name = "SlideForm";
            this.ShowInTaskbar = false;
            this.Text = "SlideFrom";
            this.ResumeLayout(false);

        }

        #endregion

        #region --私有变量--


        Rectangle workRect;//工作去域
        /// <summary>
        /// Created in Load and shared by the slide-in and the slide-out; currentMode decides which
        /// one a tick performs.
        /// </summary>
        Timer T;
        /// <summary>
        /// Load replaces 0 with the computed start, so once the form has loaded, x_From and y_Form
        /// return the real start coordinates.
        /// </summary>
        int xFrom = 0; //起始点x坐标，为0时将根据实际情况自动获取
        int yFrom = 0; //起始点y坐标，为0时将根据实际情况自动获取
        int xTo;//终止点x坐标
        int yTo;//终止点y坐标
        int sizeW;//本程序宽度
        int sizeH;//本程序的高度
        bool currentMode;//当前模式，true为显示模式即弹出,false表示隐藏模式即回收。
        int speedX = 10;//横向每次移动的距离，单位为像素。为0时不做移动
        int speedY = 7;//纵向每次移动的距离，单位为像素。为0时不做移动
        int interval = 20;//时间间隔,单位为毫秒
        bool closeFlag; //关闭程序前需要改变关闭方式为回收;改变方式后需要真正关闭程序
        bool _DirectX = false;//水平方向相反
        bool _DirectY = false;//垂直方向相反
        #endregion
    }
}
