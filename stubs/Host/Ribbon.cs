// Stand-in for the ribbon library's RibbonTab and RibbonButton: a tab page of plain buttons.
namespace System.Windows.Forms
{
    public class RibbonTab : TabPage
    {
        private readonly FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill };

        public RibbonTab() { Controls.Add(panel); }

        public Control.ControlCollection Buttons { get { return panel.Controls; } }
    }

    public class RibbonButton : Button
    {
        public RibbonButton() { AutoSize = true; }
    }
}
