/*
 * Fades a form out before it closes. The constructor hooks the form's FormClosing event and sets
 * up a System.Timers.Timer. The first close request is cancelled and starts the timer. Each tick
 * lowers the shared _opacity counter by the step and writes it to the form, marshalling onto the
 * UI thread. Once the counter drops below StartOpacity, the timer stops and the form is closed for
 * real.
 */
using System;
using System.Windows.Forms;
using System.Timers;
using System.ComponentModel;

namespace FSLib.Control.Effect
{

    /// <summary>
    /// 程序淡出效果
    /// </summary>
    [Obsolete("不建议使用。请使用新的 FSLib.Control.Controls.FadeEffectComponent 组件来代替继承获得更加的灵活性。")]
    public class FadeOut
    {
        /// <summary>
        /// Uses a default tick interval of 20 ms.
        /// </summary>
        public FadeOut(Form Container) : this(Container, 20) { }
        public FadeOut(Form Container, int Interval)
        {
            _container = Container;
            _timer = new System.Timers.Timer();
            _opacity = 0;
            // With these defaults each 20 ms tick lowers opacity by 5 from 99: 94, 89, … 4, then
            // -1 closes the form. That is 20 ticks, about 0.4 seconds.
            this.TimeInterval = this._timer.Interval = Interval;
            // Both setters write the form's Opacity; EndOpacity goes last so that the form stays
            // visible until it is closed.
            this.StartOpacity = 0;
            this.EndOpacity = 99;
            _opacitystep = 5;
            _timer.AutoReset = true;
            _timer.Enabled = false;
            _timer.Elapsed += new ElapsedEventHandler(_timer_Elapsed);
            // This subscription is what turns an ordinary close into a fade.
            _container.FormClosing += new FormClosingEventHandler(_container_FormClosing);
        }
        void _container_FormClosing(object sender, FormClosingEventArgs e)
        {
            // On the first close request _opacity still equals EndOpacity, so the close is
            // cancelled and the fade begins. With the defaults, the later Close from CloseForm
            // arrives with _opacity at -1, so it goes through.
            if (_opacity >= _endopacity)
            {
                e.Cancel = true;
                _timer.Enabled = true;
                _timer.Start();
            }
        }
        void _timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            _opacity -= _opacitystep;
            // The level is written only while it stays at or above StartOpacity; the first value
            // below it ends the fade instead.
            if (_opacity >= _startopacity)
            {
                this.SetOpacity(_opacity);
            }
            else
            {
                _timer.Stop();
                _timer.Enabled = false;
                this.CloseForm();
            }
        }

        private delegate void SetOpacityDelegate(int opacity);
        /// <summary>
        /// Elapsed fires on a thread-pool thread because no SynchronizingObject is set, so the form
        /// is reached through Invoke, which reruns this method on the UI thread.
        /// </summary>
        private void SetOpacity(int opacity)
        {
            if (_container.InvokeRequired)
            {
                _container.Invoke(new SetOpacityDelegate(SetOpacity), opacity);
            }
            else
            {
                // Converts the percent to the form's 0–1 range; for example, 45 becomes 0.45.
                _container.Opacity = opacity / 100.0;
            }
        }


        private delegate void VoidDelegate();
        void CloseForm()
        {
            if (_container.InvokeRequired)
            {
                _container.Invoke(new VoidDelegate(CloseForm));
            }
            else
            {
                // Close raises FormClosing again; the check there decides whether the fade
                // restarts or the form closes.
                _container.Close();
            }
        }
        Form _container;
        System.Timers.Timer _timer;
        /// <summary>
        /// Holds the current fade level in percent; only the EndOpacity setter resets it.
        /// </summary>
        int _opacity;
        int _startopacity;
        int _endopacity;
        int _opacitystep;
        /// <summary>
        /// 刷新周期.
        /// </summary>
        [DefaultValue(20)]
        [Description("显示窗口的时候刷新透明度的周期")]
        [DisplayName("动画周期")]
        public double TimeInterval
        {
            // The interval is in milliseconds.
            get { return _timer.Interval; }
            set { _timer.Interval = value; }
        }
        /// <summary>
        /// 起始透明度.
        /// </summary>
        [DefaultValue(0)]
        [Description("窗口显示最开始的时候透明度")]
        [DisplayName("初始化透明度")]
        public int StartOpacity
        {
            get { return _startopacity; }
            set
            {
                if (value < 0 || value > 100)
                    throw new ArgumentOutOfRangeException("StartOpacity");
                _startopacity = value;
                // Setting this also applies the value to the form at once.
                _container.Opacity = _startopacity / 100.0;
            }
        }
        /// <summary>
        /// 最终透明度.
        /// </summary>
        [DefaultValue(99)]
        [Description("窗口显示最终的时候透明度")]
        [DisplayName("最终透明度")]
        public int EndOpacity
        {
            get { return _endopacity; }
            set
            {
                if (value < 0 || value > 100)
                    throw new ArgumentOutOfRangeException("EndOpacity");
                _endopacity = value;
                _container.Opacity = _endopacity / 100.0;
                // Also resets the current level, so the next fade starts from this value.
                _opacity = value;
            }
        }
        /// <summary>
        /// 较少步进值
        /// </summary>
        [DefaultValue(5)]
        [Description("窗口一次改变透明度的量")]
        [DisplayName("透明度步进值")]
        public int OpacityStep
        {
            get { return _opacitystep; }
            set
            {
                if (value < 0 || value > 100)
                    throw new ArgumentOutOfRangeException("OpacityStep");
                _opacitystep = value;
            }
        }
    }
}
