namespace FSLib.Control.Forms
{
    public partial class ScreenColorCap
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Label2 = new System.Windows.Forms.Label();
            this.Label1 = new System.Windows.Forms.Label();
            this.tmr = new System.Windows.Forms.Timer(components);
            this.ml = new System.Windows.Forms.Label();
            this.Label7 = new System.Windows.Forms.Label();
            this.csrgb = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // Label2
            // 
            this.Label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.Label2.AutoSize = true;
            this.Label2.Location = new System.Drawing.Point(18, 141);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(65, 12);
            this.Label2.TabIndex = 5;
            this.Label2.Text = "鼠标位置：";
            // 
            // Label1
            // 
            this.Label1.AutoSize = true;
            this.Label1.Location = new System.Drawing.Point(10, 12);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(257, 12);
            this.Label1.TabIndex = 4;
            this.Label1.Text = "开始取色，[空格键]确定捕捉，[ESC] 放弃捕捉";
            // 
            // tmr
            // 
            this.tmr.Interval = 50;
            this.tmr.Tick += new System.EventHandler(this.tmr_Tick);
            // 
            // ml
            // 
            this.ml.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ml.AutoSize = true;
            this.ml.Location = new System.Drawing.Point(83, 170);
            this.ml.Name = "ml";
            this.ml.Size = new System.Drawing.Size(0, 12);
            this.ml.TabIndex = 6;
            // 
            // Label7
            // 
            this.Label7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Label7.AutoSize = true;
            this.Label7.Location = new System.Drawing.Point(274, 150);
            this.Label7.Name = "Label7";
            this.Label7.Size = new System.Drawing.Size(29, 12);
            this.Label7.TabIndex = 11;
            this.Label7.Text = "#RGB";
            // 
            // csrgb
            // 
            this.csrgb.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.csrgb.AutoSize = true;
            this.csrgb.Location = new System.Drawing.Point(333, 150);
            this.csrgb.Name = "csrgb";
            this.csrgb.Size = new System.Drawing.Size(0, 12);
            this.csrgb.TabIndex = 16;
            // 
            // ScreenColorCap
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(405, 191);
            this.Controls.Add(this.csrgb);
            this.Controls.Add(this.Label7);
            this.Controls.Add(this.ml);
            this.Controls.Add(this.Label2);
            this.Controls.Add(this.Label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "ScreenColorCap";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "屏幕颜色捕捉工具 by 林远山";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.ScreenColorCap_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.hok_KeyDown);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ScreenColorCap_Paint);
            this.MouseEnter += new System.EventHandler(this.ScreenColorCap_MouseEnter);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        internal System.Windows.Forms.Label Label2;
        internal System.Windows.Forms.Label Label1;
        internal System.Windows.Forms.Timer tmr;
        internal System.Windows.Forms.Label ml;
        internal System.Windows.Forms.Label Label7;
        internal System.Windows.Forms.Label csrgb;

        #endregion
    }
}
