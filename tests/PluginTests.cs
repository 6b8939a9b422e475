/*
 * Exercises the auto-update plug-in inside a host form. Each test writes config.ini next to the
 * test binary, opens the host, and drives the plug-in's ribbon buttons and dialogs. Modal dialogs
 * are handled by timers set up with Ui.Whenever before the click that opens them, and results are
 * awaited with Ui.Pump. Update checks fetch update.ini and files from a FileServer filled from the
 * sample update folder. Dispose closes every open form, so each test starts with none.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FS_IPMessager;
using Plugins.AutoUpdate;
using Plugins.AutoUpdate.Dialog;
using Xunit;
using PluginMessageBox = Plugins.AutoUpdate.Dialog.MessageBox;

public class PluginTests : IDisposable
{
    static readonly string Dir = Application.StartupPath;
    static readonly string ConfigFile = Path.Combine(Dir, "config.ini");
    HostForm host;

    /// <summary>
    /// Writes the config first, then creates and shows the host and requires exactly one loaded
    /// plug-in of type Main.
    /// </summary>
    void StartHost(string config)
    {
        File.WriteAllText(ConfigFile, config);
        host = new HostForm();
        host.Show();
        Assert.Single(host.Plugins.OfType<Main>());
    }

    string Status { get { return host.Controls.OfType<StatusStrip>().Single().Items[0].Text; } }

    RibbonTab Tab { get { return host.Controls.OfType<TabControl>().Single().TabPages.OfType<RibbonTab>().Single(); } }

    RibbonButton Button(string text) { return Tab.Buttons.OfType<RibbonButton>().Single(b => b.Text == text); }

    public void Dispose()
    {
        foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Close();
    }

    static FileServer SampleServer()
    {
        FileServer server = new FileServer();
        string sample = Path.Combine(Dir, "../../../update");
        // update.ini names its downloads under a fixed local address. Replacing that address with
        // this server's URL points them at the FileServer, whatever free port it got.
        server.Files["update.ini"] = System.Text.Encoding.UTF8.GetBytes(File.ReadAllText(Path.Combine(sample, "update.ini")).Replace("http://127.0.0.1:8000/", server.Url));
        server.Files["sample/readme.txt"] = File.ReadAllBytes(Path.Combine(sample, "sample/readme.txt"));
        return server;
    }

    [Theory]
    [InlineData("[autoupdate]\nCheckUpdateRate=0\n", "自动升级已经被禁用 :-(", false)]
    [InlineData("", "没有检测到更新", true)]
    [InlineData("[AutoUpdate]\nCheckUpdateRate=3\nLastUpdate={1}\n", "", false)]
    [InlineData("[autoupdate]\nCheckUpdateRate=3\nLastUpdate={5}\n", "没有检测到更新", true)]
    [InlineData("[autoupdate]\nCheckUpdateRate=-1\nLastUpdate={0}\n", "没有检测到更新", true)]
    public void HostLoadsThePluginWhichChecksAsOftenAsItsRateSays(string config, string status, bool checks)
    {
        // Placeholders {0} to {5} become the local time that many days ago in sortable format. For
        // example, {5} puts LastUpdate five days in the past.
        for (int days = 0; days <= 5; days++) config = config.Replace("{" + days + "}", DateTime.Now.AddDays(-days).ToString("s"));
        StartHost(config);
        Assert.Equal(new[] { "检查更新", "设置", "关于" }, Tab.Buttons.OfType<RibbonButton>().Select(b => b.Text));
        Assert.True(Ui.Pump(() => Status == status && Button("检查更新").Enabled));
        // A check ran exactly when Module.LastUpdate was set within the last minute. For example,
        // rate 3 with a last update one day ago expects no check, while five days ago expects one.
        Assert.Equal(checks, (DateTime.Now - Module.LastUpdate).TotalMinutes < 1);
        host.Close();
        // Closing the host must leave an autoupdate section in config.ini, even when the test
        // started from an empty config.
        Assert.NotNull(LoadConfig().GetConfigNode("autoupdate"));
    }

    static FSLib.Configration.Config LoadConfig()
    {
        FSLib.Configration.Config c = new FSLib.Configration.Config();
        c.LoadConfig(ConfigFile);
        return c;
    }

    [Fact]
    public void CheckListsChangedFilesShowsTheMessageOnceAndAppliesTheChosenLists()
    {
        string readme = Path.Combine(Dir, "sample/readme.txt");
        // The readme is deleted so the sample file is not installed and shows up as a changed
        // file.
        if (File.Exists(readme)) File.Delete(readme);
        using (FileServer server = SampleServer())
        {
            StartHost("[autoupdate]\nCheckUpdateRate=0\nUpdateUrl=" + server.Url + "\n");
            string[] listed = null;
            bool requiredStays = false;
            // Registered before the click because the update dialog is modal, and this timer is
            // what runs test code while it is open.
            Ui.Whenever(() =>
            {
                UpdateFound found = Application.OpenForms.OfType<UpdateFound>().FirstOrDefault();
                if (found == null) return false;
                listed = found.Lists.Nodes.Cast<TreeNode>().SelectMany(n => new[] { n.Text }.Concat(n.Nodes.Cast<TreeNode>().Select(c => c.Text))).ToArray();
                // Both lists are unchecked and then read back. The test expects the first node to
                // stay checked and the second to end unchecked, and records that in requiredStays.
                found.Lists.Nodes[0].Checked = false;
                found.Lists.Nodes[1].Checked = false;
                requiredStays = found.Lists.Nodes[0].Checked && !found.Lists.Nodes[1].Checked;
                ((Button)found.AcceptButton).PerformClick();
                return true;
            });
            Button("检查更新").PerformClick();
            Assert.True(Ui.Pump(() => Application.OpenForms.OfType<UpdateProcess>().Any(p => p.State.Text.StartsWith("更新完成"))));
            Assert.Equal(new[] { "Sample files 2.0 (Sample author)", "sample/readme.txt: 未安装 -> 26",
                "Auto update plug-in 1.0.0.1 (Sample author)", "Plugins.AutoUpdate.dll: 1.0.0.0 -> 1.0.0.1" }, listed);
            Assert.True(requiredStays);
            Assert.Equal("Sample file of an update.\n", File.ReadAllText(readme));
            Assert.Equal("Welcome to the sample update server.\r\nSecond line.", Application.OpenForms.OfType<PluginMessageBox>().Single().Message);
            Assert.Equal(1, LoadConfig().GetConfig("autoupdate", "lastmessageid", 0));
            Assert.StartsWith("更新完成", Status);

            // Every form but the host is closed before the second check, so the message box count
            // below starts from zero.
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != host).ToList()) f.Close();
            Ui.Whenever(() =>
            {
                UpdateFound found = Application.OpenForms.OfType<UpdateFound>().FirstOrDefault();
                if (found == null) return false;
                listed = found.Lists.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
                found.Close();
                return true;
            });
            Button("检查更新").PerformClick();
            Assert.True(Ui.Pump(() => Status == "自动更新已经取消."));
            // The second check lists only the plug-in entry after the first run installed the
            // readme. Closing the dialog without accepting gives the cancelled status, and no
            // message box appears once message id 1 is recorded.
            Assert.Equal(new[] { "Auto update plug-in 1.0.0.1 (Sample author)" }, listed);
            Assert.Empty(Application.OpenForms.OfType<PluginMessageBox>());
        }
    }

    [Fact]
    public void SameVersionsAndSizesOrAFailedDownloadFindNothing()
    {
        Directory.CreateDirectory(Path.Combine(Dir, "sample"));
        File.WriteAllText(Path.Combine(Dir, "sample/readme.txt"), "Sample file of an update.\n");
        using (FileServer server = SampleServer())
        {
            server.Files["update.ini"] = System.Text.Encoding.UTF8.GetBytes(System.Text.Encoding.UTF8.GetString(server.Files["update.ini"]).Replace("|1.0.0.1\n", "|1.0.0.0\n").Replace("MessageID=1", "MessageID=0")
                + "[ConfigChange]\nmain|Nick=<>|ALI|Renamed\nmain|Rate==|5|7\n");
            // Stops after closing the first update dialog that appears, if any does.
            Ui.Whenever(() => Application.OpenForms.OfType<UpdateFound>().Any(f => { f.Close(); return true; }));
            StartHost("[autoupdate]\nCheckUpdateRate=-1\nUpdateUrl=" + server.Url + "\n[main]\nNick=Ali Baba\nRate=5\n");
            Assert.True(Ui.Pump(() => Status == "没有检测到更新"));
            Assert.Equal("Renamed", Module.M.M_ConfigItem.GetConfig("main", "Nick", ""));
            Assert.Equal(7, Module.M.M_ConfigItem.GetConfig("main", "Rate", 0));
            // Without update.ini the server answers 404, and the failed download must end with the
            // same no-update status and a re-enabled button.
            server.Files.Remove("update.ini");
            Button("检查更新").PerformClick();
            Assert.True(Ui.Pump(() => Status == "没有检测到更新" && Button("检查更新").Enabled));
        }
    }

    [Fact]
    public void ConfigureSetsTheCheckRateAndSavesIt()
    {
        StartHost("[autoupdate]\nCheckUpdateRate=400\nLastUpdate=" + DateTime.Now.ToString("s") + "\n");
        decimal shown = 0;
        Ui.Whenever(() =>
        {
            UpdateConfig dlg = Application.OpenForms.OfType<UpdateConfig>().FirstOrDefault();
            if (dlg == null) return false;
            // The value the dialog opened with is read before it is changed, so the test can check
            // it showed the stored rate of 400.
            shown = dlg.Rate.Value;
            dlg.Rate.Value = 5;
            ((Button)dlg.AcceptButton).PerformClick();
            return true;
        });
        Button("设置").PerformClick();
        Assert.Equal(400, shown);
        Assert.Equal(5, LoadConfig().GetConfig("AutoUpdate", "CheckUpdateRate", 0));
    }

    [Fact]
    public void AboutShowsTheAboutBox()
    {
        StartHost("[autoupdate]\nCheckUpdateRate=0\n");
        string text = null;
        Ui.Whenever(() =>
        {
            // The about box is the first open form that is not the host. Its text is read by
            // reflection from the private field msgbox_text.
            Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != host);
            if (box == null) return false;
            text = (string)box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(box);
            box.Close();
            return true;
        });
        Button("关于").PerformClick();
        Assert.Contains("自动更新插件", text);
    }
}
