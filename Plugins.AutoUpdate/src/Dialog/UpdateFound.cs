/*
 * Lets the user choose which update lists to install. OnLoad fills a checkbox tree with one
 * top-level node per list, main lists before plug-in lists, each with a child node per file
 * showing its version change. UpdateInfo must be set before the form loads. On OK, each top-level
 * node's tick is copied back to its list's Checked, and the dialog closes with OK.
 */
namespace Plugins.AutoUpdate.Dialog
{
    using System.Collections.Generic;
    using System.Windows.Forms;

    /// <summary>
    /// Lists the main and plug-in update lists with their files; the user ticks the lists to take,
    /// required ones stay ticked. OK hands back UpdateInfo with Checked set.
    /// </summary>
    public class UpdateFound : Form
    {
        public readonly TreeView Lists = new TreeView { CheckBoxes = true, Dock = DockStyle.Fill };

        public UpdateFound()
        {
            Text = "发现更新";
            Width = 480;
            Height = 320;
            Button ok = new Button { Text = "更新", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            ok.Click += delegate
            {
                // Only top-level nodes are read; their Tag is the list set in OnLoad, so the cast
                // holds.
                foreach (TreeNode n in Lists.Nodes) ((UpdateInfoList)n.Tag).Checked = n.Checked;
            };
            Button cancel = new Button { Text = "取消", Dock = DockStyle.Bottom, DialogResult = DialogResult.Cancel };
            AcceptButton = ok;
            CancelButton = cancel;
            Lists.BeforeCheck += delegate(object s, TreeViewCancelEventArgs e)
            {
                UpdateInfoList list = e.Node.Tag as UpdateInfoList;
                // Cancels toggling a file node, which carries no list, and unticking a required
                // list. A required list that starts unticked can still be ticked.
                e.Cancel = list == null || (list.IsRequired && e.Node.Checked);
            };
            Controls.Add(Lists);
            Controls.Add(cancel);
            Controls.Add(ok);
        }

        public UpdateInfoCollection UpdateInfo { get; set; }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            foreach (Dictionary<string, UpdateInfoList> lists in new[] { UpdateInfo.UpdateMainList, UpdateInfo.UpdatePluginsList })
            {
                foreach (UpdateInfoList list in lists.Values)
                {
                    TreeNode node = Lists.Nodes.Add(list.Title + " " + list.Version + " (" + list.Author + ")");
                    // Tag is set before Checked because setting Checked raises BeforeCheck, which
                    // cancels the tick on any node without a list.
                    node.Tag = list;
                    node.Checked = list.Checked;
                    foreach (UpdateInfoItem item in list.FileList)
                        node.Nodes.Add(item.FileName + ": " + item.NowVersion + " -> " + item.NewVersion);
                }
            }
            Lists.ExpandAll();
        }
    }
}
