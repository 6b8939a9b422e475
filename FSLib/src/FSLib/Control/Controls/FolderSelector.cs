/*
 * Composite folder picker: a read-only text box beside a browse button that opens a folder browser
 * dialog. Clicking the button shows the dialog; on OK the chosen path goes into event arguments
 * with Valid set to true, SelectedPathChanged is raised so handlers can veto or replace it, and
 * only afterwards is the path written to the text box. The text box is the only store of the
 * selected path, so the SelectedPath setter writes it directly and raises no event. The
 * dialog-related properties pass straight through to the dialog instance created in
 * InitializeComponent.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.Drawing;
using System.ComponentModel;

namespace FSLib.Control.Controls
{
    /// <summary>
    /// 用于选择文件夹的复合控件
    /// </summary>
    [DefaultEvent("SelectedPathChanged")]
    [ToolboxItem(true)]
    [System.ComponentModel.DesignerCategory("示例控件库")]
    public class FolderSelector : UserControl
    {
        private System.ComponentModel.IContainer components;
        private TextBox txtUrl;
        private Button btnBroswer;
        private FolderBrowserDialog fbd;

        /// <summary>
        /// 浏览按钮的显示文字
        /// </summary>
        public String BrowserButtonText
        {
            get
            {
                return btnBroswer.Text;
            }
            set
            {
                btnBroswer.Text = value;
            }
        }
        /// <summary>
        /// 显示在显示框上方的描述性文本
        /// </summary>
        public String BrowserDescription
        {
            get
            {
                return fbd.Description;
            }
            set
            {
                fbd.Description = value;
            }
        }

        /// <summary>选择文件夹发生变化后的事件处理(参数SelectedPathChangedEventArgs)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void SelectedPathChangedHandler(object sender, SelectedPathChangedEventArgs e);
        /// <summary>
        /// 选择文件夹发生改变时之后的事件处理
        /// </summary>
        public event SelectedPathChangedHandler SelectedPathChanged;
        /// <summary>
        /// 是否允许创建文件夹按钮的状态(true为允许创建文件夹,false为不允许) 
        /// </summary>
        public Boolean ShowNewFolderButton
        {
            get
            {
                return fbd.ShowNewFolderButton;
            }
            set
            {
                fbd.ShowNewFolderButton = value;
            }
        }
        /// <summary>
        /// 获取或设置已经选择的路径
        /// </summary>
        public String SelectedPath
        {
            get
            {
                return txtUrl.Text;
            }
            set
            {
                txtUrl.Text = value;
            }
        }
        /// <summary>
        /// 选择路径发生变化后的事件参数
        /// </summary>
        public class SelectedPathChangedEventArgs : EventArgs
        {
            private String _selectedpath;
            /// <summary>
            /// 发生事件时触发的路径
            /// </summary>
            public String SelectedPath
            {
                get
                {
                    return _selectedpath;
                }
                set
                {
                    _selectedpath = value;
                }
            }
            /// <summary>
            /// 选择是否合法（合法则链接中显示所选路径，否则无任何响应）
            /// </summary>
            public Boolean Valid
            {
                // The click handler starts this at true; a handler that sets it to false keeps the
                // text box at its previous path.
                get;
                set;
            }
        }
        public FolderSelector()
        {
            InitializeComponent();
            // Read-only so the path changes only through the dialog or SelectedPath; the window
            // back colour keeps the box from showing in the greyed read-only colour.
            txtUrl.ReadOnly = true;
            txtUrl.BackColor = SystemColors.Window;
        }
        /// <summary>
        /// 监控路径浏览按钮的Click事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnBroswer_Click(object sender, EventArgs e)
        {
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                SelectedPathChangedEventArgs arg = new SelectedPathChangedEventArgs()
                {
                    SelectedPath = fbd.SelectedPath,
                    Valid = true
                };
                // Handlers run before the text box is updated and all share one argument object,
                // so with several handlers the last one to set SelectedPath or Valid decides the
                // outcome.
                if (SelectedPathChanged != null)
                {
                    SelectedPathChanged(this, arg);
                }
                if (arg.Valid)
                {
                    txtUrl.Text = arg.SelectedPath;

                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the text box 334 pixels wide and the button at x=340, anchored so that widening
        /// the control stretches the text box while the button stays on the right edge.
        /// </summary>
        private void InitializeComponent()
        {
            txtUrl = new TextBox();
            btnBroswer = new Button();
            fbd = new FolderBrowserDialog();
            this.SuspendLayout();
            // 
            // txtUrl
            // 
            txtUrl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtUrl.Location = new Point(0, 0);
            txtUrl.Name = "txtUrl";
            txtUrl.Size = new Size(334, 21);
            txtUrl.TabIndex = 0;
            // 
            // btnBroswer
            // 
            btnBroswer.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnBroswer.Location = new Point(340, 0);
            btnBroswer.Name = "btnBroswer";
            btnBroswer.Size = new Size(75, 20);
            btnBroswer.TabIndex = 1;
            btnBroswer.Text = "浏览(&B)..";
            btnBroswer.UseVisualStyleBackColor = true;
            btnBroswer.Click += new EventHandler(btnBroswer_Click);
            // 
            // FolderSelector
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(btnBroswer);
            this.Controls.Add(txtUrl);
            this.Name = "FolderSelector";
            this.Size = new Size(415, 21);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

}
