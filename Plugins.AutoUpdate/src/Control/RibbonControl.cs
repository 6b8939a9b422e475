/*
 * Builds the plug-in's ribbon tab holding three buttons (check for updates, settings, about) in
 * that order. The tab and buttons are public fields, and no click handlers are attached here.
 */
namespace Plugins.AutoUpdate.Control
{
    using System.Windows.Forms;

    public class RibbonControl
    {
        public RibbonTab rbAutoUpdate = new RibbonTab { Text = "自动更新" };
        public RibbonButton btnCheckUpdate = new RibbonButton { Text = "检查更新" };
        public RibbonButton btnConfigAutoUpdate = new RibbonButton { Text = "设置" };
        public RibbonButton btnAboutUpdate = new RibbonButton { Text = "关于" };

        public RibbonControl()
        {
            rbAutoUpdate.Buttons.AddRange(new System.Windows.Forms.Control[] { btnCheckUpdate, btnConfigAutoUpdate, btnAboutUpdate });
        }
    }
}
