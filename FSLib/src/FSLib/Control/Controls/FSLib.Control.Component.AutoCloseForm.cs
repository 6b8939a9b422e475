/*
 * Closes an attached form after a countdown. Setting AttachedForm hooks that form's Load event. On
 * load, the component starts a WinForms timer if AutoStart is on and TimeInterval is positive. On
 * the first tick the timer is stopped, AutoCloseRequired is raised, and the form is closed unless
 * a handler set Handled. Start and Stop let callers run or halt the countdown by hand.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace FSLib.Control.Controls
{
    /// <summary>
    /// 帮助用户自动关闭窗口的控件
    /// </summary>
    [DesignerCategory("幻想空间控件库"), ToolboxItem(true), DefaultEvent("AutoCloseRequired")]
    public class AutoCloseFormComponent : Component
    {
        /// <summary>
        /// 自动关闭窗口请求委托
        /// </summary>
        /// <param name="sender">事件源。本控件对象</param>
        /// <param name="e">窗口参数</param>
        public delegate void AutoCloseRequiredEventHanlder(object sender, AutoCloseRequiredEventArgs e);

        /// <summary>
        /// 需要自动关闭窗口的事件
        /// </summary>
        public event AutoCloseRequiredEventHanlder AutoCloseRequired;

        /// <summary>
        /// 自动关闭请求事件参数
        /// </summary>
        public class AutoCloseRequiredEventArgs
            : EventArgs
        {
            /// <summary>
            /// 指示窗口已经由用户完成自动关闭操作
            /// </summary>
            public bool Handled { get; set; }
        }
        #region 内部私有变量
        /// <summary>
        /// 窗口实例对象
        /// </summary>
        private Form m_AttachedForm = null;

        /// <summary>
        /// 定时器对象
        /// </summary>
        private Timer m_timer = null;

        #endregion

        #region 构造函数

        /// <summary>
        /// 初始化 FSLib.Control.Controls.AutoCloseFormComponent 的新实例
        /// </summary>
        public AutoCloseFormComponent()
        {
            m_timer = new Timer();
            // Stopping the timer before anything else means each Start produces a single tick, so
            // the form is asked to close only once per countdown.
            m_timer.Tick += delegate
            {
                m_timer.Stop();
                m_timer.Enabled = false;
                // If the form was detached while the timer ran, the tick does nothing further.
                if (m_AttachedForm != null)
                {
                    // Handled starts false, so the form is closed when there is no subscriber or
                    // when a handler leaves Handled unset.
                    AutoCloseRequiredEventArgs args = new AutoCloseRequiredEventArgs()
                    {
                        Handled = false,
                    };
                    if (AutoCloseRequired != null)
                    {
                        AutoCloseRequired(this, args);
                    }
                    if (!args.Handled)
                    {
                        m_AttachedForm.Close();
                    }

                }
            };
            // Setting AutoStart here makes the runtime value match its DefaultValue(true)
            // attribute.
            AutoStart = true;
        }

        #endregion

        #region 属性

        /// <summary>
        /// [读写]获取或设置自动关闭是否自动打开
        /// </summary>
        [DefaultValue(true)]
        [DisplayName("是否自动倒计时")]
        public bool AutoStart { get; set; }

        /// <summary>
        /// [读写]获取或设置附加到的窗体
        /// </summary>

        [DisplayName("附加到的窗体")]
        public Form AttachedForm
        {
            get { return m_AttachedForm; }
            set
            {
                // Unhooking the previous form first means replacing or clearing AttachedForm stops
                // the old form's Load from starting the countdown. Assigning the same form again
                // unhooks and then rehooks it, so it is never subscribed twice.
                if (m_AttachedForm != null)
                    m_AttachedForm.Load -= _load;
                m_AttachedForm = value;
                if (m_AttachedForm != null)
                {
                    m_AttachedForm.Load += _load;
                }
            }
        }

        /// <summary>
        /// [读写]获取或设置自动关闭时间
        /// </summary>
        [DisplayName("自动关闭的时间")]
        public int TimeInterval
        {
            // No separate field backs this value: it reads and writes the timer's Interval
            // directly, in milliseconds.
            get { return  m_timer.Interval; }
            set
            {
                m_timer.Interval = value;
            }
        }
        #endregion

        #region 私有方法

        /// <summary>
        /// 窗口加载处理函数
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">参数</param>
        private void _load(object sender, EventArgs e)
        {
            // Start checks the form and interval again; this handler adds only the AutoStart gate.
            if (AutoStart && TimeInterval > 0)
            {
                Start();
            }
        }
        #endregion


        /// <summary>
        /// 启动计时器
        /// </summary>
        public void Start()
        {
            if (m_AttachedForm != null)
            {
                if (TimeInterval > 0)
                {
                    // A countdown that is already running is left alone, so calling Start again
                    // does not restart the interval.
                    if (!m_timer.Enabled)
                    {
                        m_timer.Enabled = true;
                        m_timer.Start();
                    }
                }
            }
        }

        /// <summary>
        /// 停止计时器
        /// </summary>
        public void Stop()
        {
            // After Stop, a later Start begins a fresh full interval.
            if (m_timer.Enabled)
            {
                m_timer.Stop();
                m_timer.Enabled = false;
                
            }
        }

    }

}
