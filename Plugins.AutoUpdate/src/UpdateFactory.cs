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
        private BackgroundWorker bgw;
        private HttpClient wc;
        private string root;
        private UpdateInfoCollection uic;
        public event StatusChangedDelegate BusyStateStatusChanged;

        public UpdateFactory()
        {
            this.bgw = new BackgroundWorker();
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

        private string CheckFileUpdated(string f1, string v1)
        {
            string path = Application.StartupPath + @"\" + f1;
            if (!File.Exists(path))
            {
                return "未安装";
            }
            if (v1.IndexOf(".") > -1)
            {
                FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(path);
                if (versionInfo.FileVersion != v1)
                {
                    return versionInfo.FileVersion;
                }
                return string.Empty;
            }
            FileInfo info2 = new FileInfo(path);
            if (info2.Length.ToString() != v1)
            {
                return "文件内容更新";
            }
            return string.Empty;
        }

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

        private void CheckUpdateList(Config cfg, NameValueCollection nod, bool isMain)
        {
            foreach (string str in nod.Keys)
            {
                NameValueCollection configNode = cfg.GetConfigNode(str);
                UpdateInfoList item = new UpdateInfoList
                {
                    Author = configNode["author"],
                    Checked = true,
                    IsRequired = nod[str].Split(new char[] { '|' })[0] == "1",
                    Title = configNode["title"],
                    FileList = new List<UpdateInfoItem>(),
                    Version = nod[str].Split(new char[] { '|' })[1]
                };
                foreach (string str2 in configNode.Keys)
                {
                    if (str2.StartsWith("files"))
                    {
                        string[] strArray2 = configNode[str2].Split(new char[] { '|' });
                        if (!IsInStartupFolder(strArray2[0]))
                        {
                            continue;
                        }
                        string nowVersion = this.CheckFileUpdated(strArray2[0], strArray2[2]);
                        if (!string.IsNullOrEmpty(nowVersion))
                        {
                            UpdateInfoItem item2 = new UpdateInfoItem
                            {
                                DownloadUrl = strArray2[1],
                                FileName = strArray2[0],
                                NewVersion = strArray2[2],
                                NowVersion = nowVersion
                            };
                            item.FileList.Add(item2);
                        }
                    }
                }
                if (item.FileList.Count > 0)
                {
                    if (isMain)
                    {
                        this.uic.UpdateMainList.Add(str, item);
                    }
                    else
                    {
                        this.uic.UpdatePluginsList.Add(str, item);
                    }
                }
            }
        }

        private void DownloadUpdateFileFininshed(object sender, RunWorkerCompletedEventArgs e)
        {
            this.bgw.DoWork -= new DoWorkEventHandler(this.DownloadUpdateFileProcess);
            this.bgw.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(this.DownloadUpdateFileFininshed);
            if (((this.uic != null) && !string.IsNullOrEmpty(this.uic.Message)) && (Module.M.M_ConfigItem.GetConfig("autoupdate", "lastmessageid", 0) != this.uic.MessageID))
            {
                Module.M.M_ConfigItem.SetConfig("autoupdate", "lastmessageid", this.uic.MessageID);
                Module.M.M_ConfigItem.SaveConfig();
                if (!string.IsNullOrEmpty(this.uic.MessageUrl))
                {
                    if (System.Windows.Forms.MessageBox.Show(this.uic.Message + "\n\n您愿意现在就打开 " + this.uic.MessageUrl + " 吗?", "服务器消息", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        Uri uri;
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

        public void DownloadUpdateFile()
        {
            this.bgw.DoWork += new DoWorkEventHandler(this.DownloadUpdateFileProcess);
            this.bgw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.DownloadUpdateFileFininshed);
            this.RunWork();
        }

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
            if ((config.GetConfigNode("ConfigChange") != null) && (config.GetConfigNode("ConfigChange").Count > 0))
            {
                foreach (string str in config.GetConfigNode("ConfigChange").Keys)
                {
                    string[] strArray = str.Split(new char[] { '|' });
                    string[] strArray2 = config.GetConfigNode("ConfigChange")[str].Split(new char[] { '|' });
                    string config3 = Module.M.M_ConfigItem.GetConfig(strArray[0], strArray[1], null);
                    if (config3 != null)
                    {
                        string strA = strArray2[0];
                        if (strA != null)
                        {
                            if (!(strA == "*"))
                            {
                                if (strA == "=")
                                {
                                    if (strArray2[1].ToLower() == config3.ToLower())
                                    {
                                        Module.M.M_ConfigItem.SetConfig(strArray[0], strArray[1], strArray2[2]);
                                    }
                                }
                                else if (strA == "!=")
                                {
                                    if (strArray2[1].ToLower() != config3.ToLower())
                                    {
                                        Module.M.M_ConfigItem.SetConfig(strArray[0], strArray[1], strArray2[2]);
                                    }
                                }
                                else if (strA == "><")
                                {
                                    if (config3.ToLower().IndexOf(strArray2[1].ToLower()) == -1)
                                    {
                                        Module.M.M_ConfigItem.SetConfig(strArray[0], strArray[1], strArray2[2]);
                                    }
                                }
                                else if ((strA == "<>") && (config3.ToLower().IndexOf(strArray2[1].ToLower()) != -1))
                                {
                                    Module.M.M_ConfigItem.SetConfig(strArray[0], strArray[1], strArray2[2]);
                                }
                            }
                            else
                            {
                                Module.M.M_ConfigItem.SetConfig(strArray[0], strArray[1], strArray2[1]);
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
            this.uic.Message = config.GetConfig("Message", "Message", string.Empty).Replace(@"\n", "\r\n");
            this.uic.MessageUrl = config.GetConfig("Message", "MessageUrl", string.Empty);
            this.uic.MessageID = config.GetConfig("Message", "MessageID", 0);
            NameValueCollection configNode = config.GetConfigNode("Corel");
            foreach (string str3 in configNode.Keys)
            {
                this.uic.UpdateCore.Add(str3, configNode[str3]);
            }
            this.CheckUpdateList(config, config.GetConfigNode("Main"), true);
            this.CheckUpdateList(config, config.GetConfigNode("Plugins"), false);
        }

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

        public delegate void StatusChangedDelegate(bool busy);
    }
}
