/*
 * Closes a Windows Forms window once a one-shot timer elapses, started either from the constructor
 * or later through Start.
 */
using System.Windows.Forms;
using System.Timers;

namespace FSLib.Control.Effect
{
    /// <summary>
    /// 一个到时后调用窗口的关闭功能类。
    /// </summary>
    public class AutoClose
    {

        #region private field
        private Form _container;
        private System.Timers.Timer _timer;

        #endregion

        #region constructor
        public AutoClose(Form parent, int interval, bool autostart)
        {
            _container = parent;
            _timer = new System.Timers.Timer();
            // A non-positive interval leaves the timer's default period in place and also
            // suppresses autostart below.
            if (interval > 0) _timer.Interval = interval;
            _timer.AutoReset = false;
            _timer.Elapsed += new ElapsedEventHandler(_timer_Elapsed);
            // Raises Elapsed on the form's thread, because Form.Close must run on the UI thread.
            _timer.SynchronizingObject = parent;
            if(autostart && interval > 0 )
            {
                _timer.Start();
            }
        }

        #endregion

        #region public method
        public void Start()
        {
            _timer.Start();
        }
        #endregion
        #region private method
        private void _timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            _timer.Enabled = false;
            _container.Close();
        }
        #endregion
    }
}
