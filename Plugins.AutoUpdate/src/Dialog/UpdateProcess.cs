/*
 * Installs the chosen updates on a background worker, started when the form is first shown.
 * Download gathers the files of every checked list and fetches each into an update folder under
 * the program folder. It then copies each file over the one at the same relative path in the
 * program folder. Progress and the current file name reach the bar and label through
 * ReportProgress. On completion, the label and the host status bar show success or the error.
 * UpdateInfo must be set before the form is shown.
 */
namespace Plugins.AutoUpdate.Dialog
{
    using FSLib.NET.Http;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    /// Downloads every file of each checked list into the update folder, then puts it in place
    /// under the program's folder.
    /// </summary>
    public class UpdateProcess : Form
    {
        public readonly ProgressBar Progress = new ProgressBar { Dock = DockStyle.Top };
        public readonly Label State = new Label { Dock = DockStyle.Fill };
        /// <summary>
        /// ReportProgress throws unless WorkerReportsProgress is true.
        /// </summary>
        private readonly BackgroundWorker bgw = new BackgroundWorker { WorkerReportsProgress = true };

        public UpdateProcess()
        {
            Text = "正在更新";
            Width = 400;
            Height = 120;
            Controls.Add(State);
            Controls.Add(Progress);
            bgw.DoWork += Download;
            bgw.ProgressChanged += delegate(object s, ProgressChangedEventArgs e)
            {
                Progress.Value = e.ProgressPercentage;
                State.Text = (string)e.UserState;
            };
            // An exception thrown in Download arrives here as e.Error. Files copied before the
            // failing one stay in place.
            bgw.RunWorkerCompleted += delegate(object s, RunWorkerCompletedEventArgs e)
            {
                State.Text = e.Error == null ? "更新完成, 请重新启动程序." : "更新失败: " + e.Error.Message;
                Module.M.SetStatus(State.Text);
            };
        }

        public UpdateInfoCollection UpdateInfo { get; set; }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            bgw.RunWorkerAsync();
        }

        private void Download(object sender, DoWorkEventArgs e)
        {
            List<UpdateInfoItem> files = new List<UpdateInfoItem>();
            foreach (Dictionary<string, UpdateInfoList> lists in new[] { UpdateInfo.UpdateMainList, UpdateInfo.UpdatePluginsList })
                foreach (UpdateInfoList list in lists.Values)
                    if (list.Checked) files.AddRange(list.FileList);
            HttpClient wc = new HttpClient();
            string root = Application.StartupPath + @"\update\";
            for (int i = 0; i < files.Count; i++)
            {
                // Percent is reported before each file: with 4 files it reads 0, 25, 50, 75, then
                // 100 after the loop. With no files only the final 100 is sent, and no division by
                // zero happens.
                bgw.ReportProgress(i * 100 / files.Count, files[i].FileName);
                string temp = root + files[i].FileName;
                // FileName may contain subfolders, which are created under both the update folder
                // and the program folder.
                Directory.CreateDirectory(Path.GetDirectoryName(temp));
                wc.DownloadFile(files[i].DownloadUrl, temp);
                string target = Application.StartupPath + @"\" + files[i].FileName;
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(temp, target, true);
            }
            bgw.ReportProgress(100, "");
        }
    }
}
