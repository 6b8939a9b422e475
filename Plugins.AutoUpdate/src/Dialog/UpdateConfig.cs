/*
 * Edits the update check interval. The number box starts at Module.CheckUpdateRate, and OK writes
 * its whole-number value back and saves the host configuration before the dialog closes with OK.
 */
namespace Plugins.AutoUpdate.Dialog
{
    using System.Windows.Forms;

    /// <summary>Sets how often updates are checked for and saves the configuration.</summary>
    public class UpdateConfig : Form
    {
        public readonly NumericUpDown Rate = new NumericUpDown { Minimum = -1, Maximum = int.MaxValue, Dock = DockStyle.Top };

        public UpdateConfig()
        {
            Text = "自动更新设置";
            Width = 300;
            Height = 140;
            // Needs Module.M set. A stored value below -1 is outside the box's range and throws
            // here.
            Rate.Value = Module.CheckUpdateRate;
            Button ok = new Button { Text = "确定", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            ok.Click += delegate
            {
                Module.CheckUpdateRate = (int)Rate.Value;
                Module.M.M_ConfigItem.SaveConfig();
            };
            AcceptButton = ok;
            Controls.Add(Rate);
            Controls.Add(new Label { Text = "检查更新间隔 (天; 0 = 禁用, -1 = 每次启动)", Dock = DockStyle.Top, AutoSize = true });
            Controls.Add(ok);
        }
    }
}
