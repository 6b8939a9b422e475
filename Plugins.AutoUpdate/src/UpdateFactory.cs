/*
 * Downloads update.ini from Module.UpdateUrl on a BackgroundWorker into an update folder under the
 * startup path, applies its ConfigChange rules to the host configuration and compares each listed
 * file with the local copy. The worker thread fills uic. The completion handler then shows a new
 * server message, if any. If packages have changed files, it opens the UpdateFound dialog and, on
 * OK, the UpdateProcess window. BusyStateStatusChanged reports true when a run starts and false
 * when it ends. DownloadUpdateFile attaches per-run handlers that the finished handler detaches
 * again.
 */
namespace Plugins.AutoUpdate
{
    using FSLib.Configration;
    using FSLib.NET.Http;
    using Plugins.AutoUpdate.Dialog;
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO;
    using System.Windows.Forms;

    public class UpdateFactory
    {
        /// <summary>
        /// One worker serves every run; the download handlers are added per run and removed on
        /// completion.
        /// </summary>
        private BackgroundWorker bgw;
        private HttpClient wc;
        private string root;
        private UpdateInfoCollection uic;
        public event StatusChangedDelegate BusyStateStatusChanged;

        public UpdateFactory()
        {
            this.bgw = new BackgroundWorker();
            // This permanent handler is subscribed before any per-run handler, so the busy=false
            // notice goes out before the results are shown.
            this.bgw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bgw_RunWorkerCompleted);
            this.wc = new HttpClient();
            this.root = Application.StartupPath + @"\update";
            if (!Directory.Exists(this.root))
            {
                Directory.CreateDirectory(this.root);
            }
        }

        private void bgw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (this.BusyStateStatusChanged != null)
            {
                this.BusyStateStatusChanged(false);
            }
        }

        private string CheckFileUpdated(string fileName, string version)
        {
            string path = Application.StartupPath + @"\" + fileName;
            if (!File.Exists(path))
            {
                return "未安装";
            }
            if (version.IndexOf(".") > -1)
            {
                FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(path);
                if (versionInfo.FileVersion != version)
                {
                    return versionInfo.FileVersion;
                }
                return string.Empty;
            }
            FileInfo info = new FileInfo(path);
            if (info.Length.ToString() != version)
            {
                return "文件内容更新";
            }
            return string.Empty;
        }

        /// <summary>
        /// Resolves the name against the startup folder and accepts it only if the full path still
        /// begins with that folder, so a name such as ..\x.dll is rejected. Names that
        /// Path.GetFullPath cannot handle also give false.
        /// </summary>
        private static bool IsInStartupFolder(string fileName)
        {
            try
            {
                string basePath = Path.GetFullPath(Application.StartupPath + @"\");
                string fullPath = Path.GetFullPath(Application.StartupPath + @"\" + fileName);
                return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Each key of section is a package name whose value is required|version, so "1|2.0" gives
        /// IsRequired true and Version "2.0". The package's own section, named by that key, holds
        /// author, title and any number of keys beginning with files, each
        /// fileName|downloadUrl|version.
        /// </summary>
        private void CheckUpdateList(Config cfg, NameValueCollection section, bool isMain)
        {
            foreach (string name in section.Keys)
            {
                NameValueCollection configNode = cfg.GetConfigNode(name);
                UpdateInfoList list = new UpdateInfoList
                {
                    Author = configNode["author"],
                    Checked = true,
                    IsRequired = section[name].Split(new char[] { '|' })[0] == "1",
                    Title = configNode["title"],
                    FileList = new List<UpdateInfoItem>(),
                    Version = section[name].Split(new char[] { '|' })[1]
                };
                foreach (string key in configNode.Keys)
                {
                    if (key.StartsWith("files"))
                    {
                        string[] fileParts = configNode[key].Split(new char[] { '|' });
                        // Files that resolve outside the startup folder are skipped and never
                        // reach the update list.
                        if (!IsInStartupFolder(fileParts[0]))
                        {
                            continue;
                        }
                        string nowVersion = this.CheckFileUpdated(fileParts[0], fileParts[2]);
                        // Only files whose check returns text are kept; NowVersion then shows the
                        // local version or state.
                        if (!string.IsNullOrEmpty(nowVersion))
                        {
                            UpdateInfoItem file = new UpdateInfoItem
                            {
                                DownloadUrl = fileParts[1],
                                FileName = fileParts[0],
                                NewVersion = fileParts[2],
                                NowVersion = nowVersion
                            };
                            list.FileList.Add(file);
                        }
                    }
                }
                // Packages with no changed file are left out. Dictionary.Add throws if the same
                // package name is added twice.
                if (list.FileList.Count > 0)
                {
                    if (isMain)
                    {
                        this.uic.UpdateMainList.Add(name, list);
                    }
                    else
                    {
                        this.uic.UpdatePluginsList.Add(name, list);
                    }
                }
            }
        }

        /// <summary>
        /// Runs when the worker completes. It detaches the per-run handlers first, so the next
        /// DownloadUpdateFile does not add them a second time.
        /// </summary>
        private void DownloadUpdateFileFininshed(object sender, RunWorkerCompletedEventArgs e)
        {
            this.bgw.DoWork -= new DoWorkEventHandler(this.DownloadUpdateFileProcess);
            this.bgw.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(this.DownloadUpdateFileFininshed);
            // A server message is shown only when its MessageID differs from the stored
            // lastmessageid (default 0). The new id is saved before showing it, so each message
            // appears once.
            if (((this.uic != null) && !string.IsNullOrEmpty(this.uic.Message)) && (Module.M.M_ConfigItem.GetConfig("autoupdate", "lastmessageid", 0) != this.uic.MessageID))
            {
                Module.M.M_ConfigItem.SetConfig("autoupdate", "lastmessageid", this.uic.MessageID);
                Module.M.M_ConfigItem.SaveConfig();
                if (!string.IsNullOrEmpty(this.uic.MessageUrl))
                {
                    if (System.Windows.Forms.MessageBox.Show(this.uic.Message + "\n\n您愿意现在就打开 " + this.uic.MessageUrl + " 吗?", "服务器消息", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        Uri uri;
                        // The URL is opened only if it parses as an absolute http or https
                        // address.
                        if (Uri.TryCreate(this.uic.MessageUrl, UriKind.Absolute, out uri) && ((uri.Scheme == Uri.UriSchemeHttp) || (uri.Scheme == Uri.UriSchemeHttps)))
                        {
                            Process.Start(this.uic.MessageUrl);
                        }
                    }
                }
                else
                {
                    new Plugins.AutoUpdate.Dialog.MessageBox { Message = this.uic.Message }.Show();
                }
            }
            // uic is null when the download failed or the schema check rejected the file; both
            // cases fall through to the no-update status.
            if ((this.uic != null) && ((this.uic.UpdatePluginsList.Count > 0) || (this.uic.UpdateMainList.Count > 0)))
            {
                UpdateFound found = new UpdateFound { UpdateInfo = this.uic };
                if (found.ShowDialog() == DialogResult.OK)
                {
                    new UpdateProcess { UpdateInfo = found.UpdateInfo }.Show();
                    Module.M.SetStatus("自动更新进行中....");
                }
                else
                {
                    Module.M.SetStatus("自动更新已经取消.");
                }
                return;
            }
            Module.M.SetStatus("没有检测到更新");
        }

        /// <summary>
        /// Attaches the download handlers and starts the worker. RunWork does nothing if the worker
        /// is already busy.
        /// </summary>
        public void DownloadUpdateFile()
        {
            this.bgw.DoWork += new DoWorkEventHandler(this.DownloadUpdateFileProcess);
            this.bgw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.DownloadUpdateFileFininshed);
            this.RunWork();
        }

        /// <summary>
        /// Runs on the worker thread. Any old update.ini is removed first, so a failed download
        /// cannot leave stale data behind; a download error returns with uic still null.
        /// </summary>
        private void DownloadUpdateFileProcess(object sender, DoWorkEventArgs e)
        {
            string path = this.root + @"\update.ini";
            this.uic = null;
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            try
            {
                this.wc.DownloadFile(Module.UpdateUrl + "update.ini", path);
            }
            catch (Exception)
            {
                return;
            }
            Config config = new Config();
            config.LoadConfig(path);
            if (!config.CheckSchema(new string[] { "Corel", "main" }))
            {
                return;
            }
            // Each ConfigChange key is section|item in the host config, and its value is
            // op|match|newValue or *|newValue. Rules apply only to items that already have a
            // value. "*" always sets newValue. "=" sets it when the current value equals match
            // ignoring case, "!=" when it differs, "><" when the current value does not contain
            // match and "<>" when it does. For example, rule "=|a|b" turns a current "A" into "b".
            if ((config.GetConfigNode("ConfigChange") != null) && (config.GetConfigNode("ConfigChange").Count > 0))
            {
                foreach (string key in config.GetConfigNode("ConfigChange").Keys)
                {
                    string[] target = key.Split(new char[] { '|' });
                    string[] rule = config.GetConfigNode("ConfigChange")[key].Split(new char[] { '|' });
                    string current = Module.M.M_ConfigItem.GetConfig(target[0], target[1], null);
                    if (current != null)
                    {
                        string op = rule[0];
                        if (op != null)
                        {
                            if (op != "*")
                            {
                                if (op == "=")
                                {
                                    if (rule[1].ToLower() == current.ToLower())
                                    {
                                        Module.M.M_ConfigItem.SetConfig(target[0], target[1], rule[2]);
                                    }
                                }
                                else if (op == "!=")
                                {
                                    if (rule[1].ToLower() != current.ToLower())
                                    {
                                        Module.M.M_ConfigItem.SetConfig(target[0], target[1], rule[2]);
                                    }
                                }
                                else if (op == "><")
                                {
                                    if (current.ToLower().IndexOf(rule[1].ToLower()) == -1)
                                    {
                                        Module.M.M_ConfigItem.SetConfig(target[0], target[1], rule[2]);
                                    }
                                }
                                else if ((op == "<>") && (current.ToLower().IndexOf(rule[1].ToLower()) != -1))
                                {
                                    Module.M.M_ConfigItem.SetConfig(target[0], target[1], rule[2]);
                                }
                            }
                            else
                            {
                                Module.M.M_ConfigItem.SetConfig(target[0], target[1], rule[1]);
                            }
                        }
                    }
                }
            }
            this.uic = new UpdateInfoCollection
            {
                UpdatePluginsList = new Dictionary<string, UpdateInfoList>(),
                UpdateCore = new Dictionary<string, string>(),
                UpdateMainList = new Dictionary<string, UpdateInfoList>()
            };
            // Literal \n sequences in the message text become real line breaks.
            this.uic.Message = config.GetConfig("Message", "Message", string.Empty).Replace(@"\n", "\r\n");
            this.uic.MessageUrl = config.GetConfig("Message", "MessageUrl", string.Empty);
            this.uic.MessageID = config.GetConfig("Message", "MessageID", 0);
            NameValueCollection configNode = config.GetConfigNode("Corel");
            foreach (string key in configNode.Keys)
            {
                this.uic.UpdateCore.Add(key, configNode[key]);
            }
            // Main program packages and plugin packages go into separate dictionaries.
            this.CheckUpdateList(config, config.GetConfigNode("Main"), true);
            this.CheckUpdateList(config, config.GetConfigNode("Plugins"), false);
        }

        /// <summary>
        /// While the worker is busy the request is ignored; otherwise busy is announced before the
        /// worker starts.
        /// </summary>
        private void RunWork()
        {
            if (!this.bgw.IsBusy)
            {
                if (this.BusyStateStatusChanged != null)
                {
                    this.BusyStateStatusChanged(true);
                }
                this.bgw.RunWorkerAsync();
            }
        }

        public enum CheckResult
        {
            ServerError,
            NoUpdate,
            UpdateRequired
        }

        public delegate void CheckForUpdateResultDelegate(UpdateFactory.CheckResult cr);

        /// <summary>
        /// Carries true when a run starts and false when it completes.
        /// </summary>
        public delegate void StatusChangedDelegate(bool busy);
    }
}
