// Stand-in for the host program's start and main window: a ribbon of plug-in tabs and a status
// bar. It loads config.ini from beside the exe and the plug-ins from the exe's folder.
namespace FS_IPMessager
{
    using FSLib.Configration;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;

    public class HostForm : Form
    {
        internal readonly ConfigHolder Config = new ConfigHolder { CConfigBase = new Config() };
        internal readonly TabControl Ribbon = new TabControl { Dock = DockStyle.Top, Height = 80 };
        internal readonly ToolStripStatusLabel Status = new ToolStripStatusLabel();
        public readonly List<PluginsBase> Plugins = new List<PluginsBase>();

        public HostForm()
        {
            Text = "IP Messenger";
            Width = 640;
            Height = 240;
            StatusStrip bar = new StatusStrip();
            bar.Items.Add(Status);
            Controls.Add(Ribbon);
            Controls.Add(bar);
            Config.CConfigBase.LoadConfig(Path.Combine(Application.StartupPath, "config.ini"));
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            foreach (string dll in Directory.GetFiles(Application.StartupPath, "*.dll"))
            {
                Type[] types;
                try { types = Assembly.LoadFrom(dll).GetTypes(); }
                catch (Exception) { continue; }
                foreach (Type t in types)
                {
                    if (t.IsAbstract || !t.IsSubclassOf(typeof(PluginsBase))) continue;
                    PluginsBase p = (PluginsBase)Activator.CreateInstance(t);
                    p.Host = this;
                    Plugins.Add(p);
                    p.Init();
                }
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            foreach (PluginsBase p in Plugins) p.Unload();
            Config.CConfigBase.SaveConfig();
            base.OnFormClosed(e);
        }

        [STAThread]
        static void Main()
        {
            Application.Run(new HostForm());
        }
    }
}
