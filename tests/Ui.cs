using System;
using System.Diagnostics;
using System.Windows.Forms;

/// <summary>Runs the WinForms message loop until a condition holds or the time is up.</summary>
static class Ui
{
    public static bool Pump(Func<bool> until, int ms = 5000)
    {
        Stopwatch sw = Stopwatch.StartNew();
        while (!until())
        {
            if (sw.ElapsedMilliseconds > ms) return false;
            Application.DoEvents();
            System.Threading.Thread.Sleep(10);
        }
        return true;
    }

    /// <summary>Calls a protected On... event raiser, as the window system would.</summary>
    public static void Raise(Control c, string method, EventArgs e)
    {
        typeof(Control).GetMethod(method, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(c, new object[] { e });
    }

    /// <summary>Runs action on each tick until it returns true; for modal dialogs.</summary>
    public static Timer Whenever(Func<bool> action)
    {
        Timer t = new Timer { Interval = 50 };
        t.Tick += delegate { if (action()) t.Stop(); };
        t.Start();
        return t;
    }
}
