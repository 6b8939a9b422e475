/*
 * Fades a Windows Forms form in when it loads by raising its Opacity in steps on a
 * System.Timers.Timer. The constructor hooks the form's Load event and the timer's Elapsed event.
 * Load applies StartOpacity and starts the timer. Each tick adds OpacityStep to a running value
 * until that value passes EndOpacity, then stops the timer and raises FadeInFinished. Opacity is
 * kept as a whole percentage from 0 to 100 and divided by 100 when applied, and SetOpacity uses
 * Invoke to move its writes onto the form's UI thread.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Timers;

namespace FSLib.Control.Effect
{
    [Obsolete("不建议使用。请使用新的 FSLib.Control.Controls.FadeEffectComponent 组件来代替继承获得更加的灵活性。")]
    public class FadeIn
    {
        public delegate void FadeInFinishedEventHandler(object sender, EventArgs e);
        private Form _container;
        private System.Timers.Timer _timer;
        /// <summary>
        /// The running percentage: the StartOpacity setter resets it, and each tick adds
        /// _opacitystep to it.
        /// </summary>
        private int _opacity;
        private int _startopacity;
        private int _endopacity;
        private int _opacitystep;
        delegate void SetOpacityDelegate(int opacity);
        /// <summary>
        /// Uses a tick interval of 20 ms.
        /// </summary>
        public FadeIn(Form Container)
            : this(Container, 20)
        {
        }
        public FadeIn(Form Container, int Interval)
        {
            // The order matters here. _container must be set before StartOpacity, whose setter
            // writes the form's Opacity. _timer must exist before TimeInterval, which writes
            // straight through to it.
            this._container = Container;
            this._timer = new System.Timers.Timer();
            this._opacity = 0;
            this.TimeInterval = Interval;
            this._endopacity = 99;
            this.StartOpacity = 0;
            this._opacitystep = 5;
            this._timer.AutoReset = true;
            this._timer.Enabled = false;
            this._timer.Elapsed += new ElapsedEventHandler(this._timer_Elapsed);
            // The fade starts only from the form's Load event, so this object has to be built
            // before the form loads, or the timer never starts.
            this._container.Load += new EventHandler(_container_Load);
        }

        void _container_Load(object sender, EventArgs e)
        {
            this.SetOpacity(_startopacity);
            this._timer.Enabled = true;
            this._timer.Start();
        }

        private void _timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // The step is added before the check. With the defaults 0, 5 and 99 the ticks reach 5,
            // 10 … 95, and the twentieth tick reaches 100, which exceeds 99 and ends the fade.
            _opacity += _opacitystep;
            if (_opacity <= _endopacity)
            {
                if (_container.InvokeRequired)
                {
                    SetOpacity(_opacity);
                    return;
                }
            }
            else
            {
                _timer.Stop();
                _timer.Enabled = false;
                // No SynchronizingObject is set on the timer, so this event is raised on the
                // timer's thread-pool thread, and handlers that touch controls must marshal to the
                // UI thread themselves.
                if (FadeInFinished != null)
                {
                    FadeInFinished(this, new EventArgs());
                }
            }
        }
        private void SetOpacity(int opacity)
        {
            // Invoke blocks the calling thread until the UI thread has run the call, which
            // re-enters this method where InvokeRequired is false.
            if (_container.InvokeRequired)
            {
                this._container.Invoke(new SetOpacityDelegate(SetOpacity), opacity);
                return;
            }
            this._container.Opacity = (double)opacity / 100;
        }
        /// <summary>
        /// 间隔刻度的时间，单位毫秒。
        /// </summary>
        [DefaultValue(20)]
        [DisplayName("动画周期")]
        [Description("显示窗口的时候刷新透明度的周期")]
        public double TimeInterval
        {
            get
            {
                return this._timer.Interval;
            }
            set
            {
                // System.Timers.Timer rejects an interval of zero or less with ArgumentException.
                this._timer.Interval = value;
            }
        }
        /// <summary>
        /// 显示窗口一开始的透明度，取值 0-100。0是完全透明。
        /// </summary>
        [Description("窗口显示最开始的时候透明度")]
        [DisplayName("初始化透明度")]
        [DefaultValue(0)]
        public int StartOpacity
        {
            get
            {
                return this._startopacity;
            }
            set
            {
                if ((value < 0) || (value > 100))
                {
                    throw new ArgumentOutOfRangeException("StartOpacity");
                }
                this._startopacity = value;
                // Resetting _opacity here makes a changed start value the point the next fade
                // counts up from.
                this._opacity = this._startopacity;
                this._container.Opacity = (double)this._startopacity / 100;
            }
        }
        /// <summary>
        /// 显示窗口结束的时候透明度，取值 0-100。0是完全透明。
        /// </summary>
        [DisplayName("最终透明度")]
        [DefaultValue(99)]
        [Description("窗口显示最终的时候透明度")]
        public int EndOpacity
        {
            get
            {
                return this._endopacity;
            }
            set
            {
                if ((value < 0) || (value > 100))
                {
                    throw new ArgumentOutOfRangeException("EndOpacity");
                }
                this._endopacity = value;
            }
        }
        /// <summary>
        /// 显示窗口每轮一个透明度周期，增加的透明度量。
        /// </summary>
        [DisplayName("透明度步进值")]
        [DefaultValue(5)]
        [Description("窗口一次改变透明度的量")]
        public int OpacityStep
        {
            get
            {
                return this._opacitystep;
            }
            set
            {
                if ((value < 0) || (value > 100))
                {
                    throw new ArgumentOutOfRangeException("EndOpacity");
                }
                this._opacitystep = value;
            }
        }

        public event FadeInFinishedEventHandler FadeInFinished;
        /// <summary>
        /// 返回淡入操作完成是否已经结束。
        /// </summary>
        public bool IsFadeInFinished
        {
            get
            {
                // Reads the timer's Enabled flag, which is false both before Load has started the
                // timer and after the fade ends.
                return !this._timer.Enabled;
            }
        }
    }
}
