/*
 * A window that shows a message in a read-only, scrolling text box above a button that closes it.
 * Message gets and sets the box's text.
 */
namespace Plugins.AutoUpdate.Dialog
{
    using System.Windows.Forms;

    /// <summary>Shows the update server's message.</summary>
    public class MessageBox : Form
    {
        private readonly TextBox text = new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Vertical };

        public MessageBox()
        {
            Text = "服务器消息";
            Width = 400;
            Height = 250;
            Button ok = new Button { Text = "确定", Dock = DockStyle.Bottom };
            ok.Click += delegate { Close(); };
            // The Fill text box is added before the Bottom button, so it is docked last and takes
            // only the space the button leaves.
            Controls.Add(text);
            Controls.Add(ok);
        }

        public string Message
        {
            get { return text.Text; }
            set { text.Text = value; }
        }
    }
}
