// Stand-in for the host program's plug-in base class: only what the plug-ins call.
namespace FS_IPMessager
{
    using FSLib.Configration;
    using System.Windows.Forms;

    public class ConfigHolder
    {
        public Config CConfigBase { get; internal set; }
    }

    public abstract class PluginsBase
    {
        internal HostForm Host;

        public ConfigHolder M_Config { get { return Host.Config; } }

        public Config M_ConfigItem { get { return Host.Config.CConfigBase; } }

        public abstract void Init();

        public abstract void Unload();

        public abstract object GetAuthor { get; }

        public abstract object GetName { get; }

        public abstract object GetVersion { get; }

        public void SetStatus(string status) { Host.Status.Text = status; }

        protected void AddRibbonTab(RibbonTab tab) { Host.Ribbon.TabPages.Add(tab); }
    }
}
