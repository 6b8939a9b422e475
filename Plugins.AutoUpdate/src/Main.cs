/*
 * Hooks the auto-update plugin into the host. On load it registers itself as Module.M, makes sure
 * the autoupdate config section exists, adds a ribbon tab and runs a rate-limited update check.
 * The ribbon's check button forces a check, and the configure button opens the settings dialog.
 * Checks go through one lazily created UpdateFactory, whose busy event disables the check button
 * while a download runs.
 */
namespace Plugins.AutoUpdate
{
    using FS_IPMessager;
    using Plugins.AutoUpdate.Control;
    using System;
    using System.Diagnostics;
    using System.Reflection;
    using System.Windows.Forms;

    public class Main : PluginsBase
    {
        private RibbonControl rc;
        private UpdateFactory uf;

        /// <summary>
        /// Force skips the rate test. Otherwise CheckUpdateRate is a day count: 0 disables
        /// checking, -1 checks on every call, and any other value checks only once that many days
        /// have passed; with 7 and a last check 3 days ago nothing happens.
        /// </summary>
        private void checkForUpdate(bool Force)
        {
            if (!Force)
            {
                if (Module.CheckUpdateRate == 0)
                {
                    base.SetStatus("自动升级已经被禁用 :-(");
                    return;
                }
                if (Module.CheckUpdateRate != -1)
                {
                    if ((DateTime.Now - Module.LastUpdate).TotalDays < Module.CheckUpdateRate)
                    {
                        return;
                    }
                }
                // The timestamp is set before the download starts, so a failed download still
                // counts as a check for the rate.
                Module.LastUpdate = DateTime.Now;
            }
            this.StartCheckForUpdate();
        }

        private void InitGUI()
        {
            this.rc = new RibbonControl();
            base.AddRibbonTab(this.rc.rbAutoUpdate);
            this.rc.btnCheckUpdate.Click += delegate (object sender, EventArgs e) {
                this.checkForUpdate(true);
            };
            this.rc.btnAboutUpdate.Click += delegate (object sender, EventArgs e) {
                MessageBox.Show("飞鸽传书 高级版 自动更新插件 by 示例作者 @ 2008年1月20日 , for..for...for...for Who I want for :-)");
            };
            this.rc.btnConfigAutoUpdate.Click += delegate (object sender, EventArgs e) {
                new Plugins.AutoUpdate.Dialog.UpdateConfig().ShowDialog();
            };
        }

        public override void Init()
        {
            // Set first, because UpdateFactory reaches the host's status bar and config through
            // Module.M.
            Module.M = this;
            // The autoupdate section must exist before lastmessageid is read or written in it.
            if (base.M_Config.CConfigBase.GetConfigNode("autoupdate") == null)
            {
                base.M_Config.CConfigBase.AddConfigNode("autoupdate");
            }
            // The GUI has to exist before the check, since the busy handler toggles
            // rc.btnCheckUpdate.
            this.InitGUI();
            this.checkForUpdate(false);
        }

        private void StartCheckForUpdate()
        {
            // Created once and reused, so the busy handler is attached only once.
            if (this.uf == null)
            {
                this.uf = new UpdateFactory();
                this.uf.BusyStateStatusChanged += delegate (bool busy) {
                    this.rc.btnCheckUpdate.Enabled = !busy;
                };
            }
            base.SetStatus("正在从服务器下载版本信息...");
            this.uf.DownloadUpdateFile();
        }

        public override void Unload()
        {
        }

        public override object GetAuthor
        {
            get
            {
                // Read from the file version resource of the plugin assembly itself, not the host.
                return FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).CompanyName;
            }
        }

        public override object GetName
        {
            get
            {
                return FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).ProductName;
            }
        }

        public override object GetVersion
        {
            get
            {
                return Assembly.GetExecutingAssembly().GetName().Version.ToString();
            }
        }
    }
}
