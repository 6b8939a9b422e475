/*
 * Shows a borderless, topmost form that magnifies the 11 by 11 pixels around the mouse pointer and
 * reports the colour under it. On Load, BeginCap sizes the form, moves it to the bottom-right
 * corner of the primary screen's working area and starts a 50 ms WinForms timer. Each tick copies
 * the pixels round the pointer into a bitmap, and SetData fills the grid cells, draws the
 * crosshair and preview and stores the pointer pixel as SelectedColor. Paint draws only the grid
 * lines and the preview outline. Space ends capture with DialogResult.OK and Escape with Cancel,
 * and both stop the timer and close the form.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using FSLib.Drawing.Color;
using Color = System.Drawing.Color;
using System.Runtime.InteropServices;

namespace FSLib.Control.Forms
{
    public partial class ScreenColorCap : Form
    {
        private System.Drawing.Size workingArea;
        private System.Drawing.Point formLoc;
        /// <summary>
        /// The two corners the form moves between. BeginCap sets both from the working area and the
        /// form's size.
        /// </summary>
        private System.Drawing.Point ptLeftBottom;
        private System.Drawing.Point ptRightBottom;
        private Color _lineColor;
        private Color _boxColor;

        /// <summary>
        /// Set true in BeginCap and not cleared, so Processed reads true for any form that has
        /// loaded.
        /// </summary>
        bool _Processed;
        /// <summary>
        /// Side of the square preview in pixels. BeginCap replaces 0 with 100.
        /// </summary>
        private int _PreviewBoxSize;

        private Pen _linePen;
        private Pen _boxPen;

        /// <summary>
        /// baseX and baseY are the client coordinates of the grid's top-left line. The grid is
        /// _totalWidth by _totalHeight cells of _boxSize pixels, each followed by a one-pixel line.
        /// </summary>
        private int baseX = 12;
        private int baseY = 46;
        private int _totalWidth = 11;
        private int _totalHeight = 11;
        private int _boxSize = 10;

        /// <summary>
        /// Set in BeginCap. gridWidth and gridHeight are the grid's pixel extent, and centerX and
        /// centerY are the client coordinates of its centre lines, where the crosshair is drawn.
        /// </summary>
        private int gridWidth;
        private int gridHeight;
        private int centerY;
        private int centerX;

        public ScreenColorCap()
        {
            InitializeComponent();
            _lineColor = Color.Black;
            _boxColor = Color.RoyalBlue;
            _linePen = new Pen(_lineColor);
            _boxPen = new Pen(_boxColor);
        }

        [DllImport("gdi32.dll", EntryPoint = "BitBlt", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern bool BitBlt(IntPtr hdcDest, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr ddcSrc, int nXSrc, int nYSrc, int dwRop);

        [DllImport("gdi32.dll", EntryPoint = "CreateDCA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern IntPtr CreateDC(string lpszDriver, string lpszDevice, string lpszOutput, IntPtr lpInitData);


        private void tmr_Tick(object sender, EventArgs e)
        {
            // Only the 11 x 11 block round the pointer, as far as it lies on the screen, is copied,
            // at its screen coordinates.
            System.Drawing.Point p = MousePosition;
            int left = Math.Max(p.X - 5, 0), top = Math.Max(p.Y - 5, 0);
            // Example: a pointer at (3, 2) gives left = 0, top = 0 and a 9 by 8 bitmap, all of
            // which is copied. At (500, 400) the bitmap is 506 by 406, and only the 11 by 11 block
            // from (495, 395) is filled.
            using (Bitmap img = new Bitmap(p.X + 6, p.Y + 6))
            {
                using (Graphics g = Graphics.FromImage(img))
                    g.CopyFromScreen(left, top, left, top, new Size(p.X + 6 - left, p.Y + 6 - top));
                SetData(p.X, p.Y, img);
            }
        }

        private void ScreenColorCap_Load(object sender, EventArgs e)
        {
            BeginCap();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            if (Processed)
            {
                DialogResult = DialogResult.OK;
            }
            else
            {
                DialogResult = DialogResult.Cancel;
            }
            Close();
        }

        public bool Processed
        {
            get
            {
                return _Processed;
            }
        }

        public int PreviewBoxSize
        {
            get
            {
                return this._PreviewBoxSize;
            }
            set
            {
                this._PreviewBoxSize = value;
            }
        }

        public Color SelectedColor
        {
            get
            {
                return this._SelectColor;
            }
        }

        bool inCap;

        private void BeginCap()
        {
            this.Focus();
            this.Activate();
            this.inCap = true;
            this._Processed = true;
            // The width is computed before the zero default below is applied. So with
            // PreviewBoxSize left at 0 the form is 11 * 11 + 1 + 0 + 300 = 422 wide and 11 * 11 +
            // 100 = 221 high.
            this.Size = new Size(_totalWidth * (_boxSize + 1) + 1 + _PreviewBoxSize + 300, _totalWidth * (_boxSize + 1) + 100);
            this.workingArea = Screen.PrimaryScreen.WorkingArea.Size;
            // The form must be sized first, since both corners subtract its Width and Height from
            // the working area.
            this.ptLeftBottom = new System.Drawing.Point(0, this.workingArea.Height - this.Height);
            this.ptRightBottom = new System.Drawing.Point(this.workingArea.Width - this.Width, this.workingArea.Height - this.Height);
            this.formLoc = this.Location;
            this.Location = this.ptRightBottom;
            this.TopMost = true;
            this.tmr.Enabled = true;

            // 11 cells of 10 px plus 12 lines make 11 * 11 + 1 = 122. So centerY = 46 + 61 = 107
            // and centerX = 12 + 61 = 73.
            gridWidth = _totalHeight * (_boxSize + 1) + 1;
            gridHeight = _totalWidth * (_boxSize + 1) + 1;
            centerY = baseY + gridWidth / 2;
            centerX = baseX + gridHeight / 2;

            if (_PreviewBoxSize == 0)
            {
                _PreviewBoxSize = 100;
            }
        }

        /// <summary>
        /// KeyPreview is on, so the form sees Space and Escape before any child control does. inCap
        /// makes keys pressed after capture has ended do nothing.
        /// </summary>
        private void hok_KeyDown(object sender, KeyEventArgs e)
        {
            if (inCap)
            {
                bool cap = false;
                if (e.KeyCode == Keys.Space)
                {
                    e.Handled = true;

                    DialogResult = DialogResult.OK;
                    cap = true;
                }
                else if (e.KeyCode == Keys.Escape)
                {
                    e.Handled = true;
                    DialogResult = DialogResult.Cancel;
                    cap = true;
                }
                if (cap)
                {
                    StopCap();
                    inCap = false;
                    this.Close();
                }
            }
        }

        private void StopCap()
        {
            this.inCap = false;
            this.tmr.Stop();
            this.tmr.Enabled = false;
        }

        public Color BoxColor
        {
            get
            {
                return this._boxPen.Color;
            }
            set
            {
                _boxPen.Color = value;
            }
        }

        public Color LineColor
        {
            get
            {
                return this._linePen.Color;
            }
            set
            {
                _linePen.Color = value;
            }
        }

        private void ScreenColorCap_MouseEnter(object sender, EventArgs e)
        {
            // Moving the form to the opposite bottom corner whenever the pointer enters it keeps
            // the form out from under the pointer. At any other location the form stays where it
            // is.
            if (this.Location == ptLeftBottom)
            {
                this.Location = ptRightBottom;
            }
            else if (this.Location == ptRightBottom)
            {
                this.Location = ptLeftBottom;
            }
        }

        private void ScreenColorCap_Paint(object sender, PaintEventArgs e)
        {
            System.Drawing.Graphics g = this.CreateGraphics();
            g.SmoothingMode = SmoothingMode.None;
            //绘制纵向的直线
            for (int i = 0; i <= _totalWidth; i++)
            {
                // Draws twelve vertical lines at x = 12, 23, … 133, each from y = 46 to 46 + 11 *
                // 11 - 1 = 166. The horizontal loop mirrors this.
                g.DrawLine(_linePen, i * (_boxSize + 1) + baseX, baseY,
                    i * (_boxSize + 1) + baseX, (_boxSize + 1) * _totalHeight - 1 + baseY);
            }
            //绘制横向的直线
            for (int i = 0; i <= _totalHeight; i++)
            {
                g.DrawLine(_linePen, baseX, baseY + i * (_boxSize + 1),
                    (_boxSize + 1) * _totalWidth - 1 + baseX, baseY + i * (_boxSize + 1));
            }
            // Outline of the preview box to the right of the grid. SetData fills its inside one
            // pixel in, at baseX + gridWidth + 11.
            g.DrawRectangle(this._linePen, new Rectangle(baseX + gridWidth + 10, baseY, this._PreviewBoxSize + 1, this._PreviewBoxSize + 1));
            g.Dispose();
        }

        /// <summary>
        /// Reads the pointer from MousePosition, not from x and y. img is indexed in screen
        /// coordinates and must hold the pointer's pixel; cells outside it, as near the top or left
        /// edge of the screen, show the form's back colour.
        /// </summary>
        public void SetData(int x, int y, Bitmap img)
        {
            //显示鼠标位置，优化
            if ((_mouseX == System.Windows.Forms.Control.MousePosition.X) &&
                    (_mouseY == System.Windows.Forms.Control.MousePosition.Y))
            {
                // Skips all drawing while the pointer has not moved since the last drawn tick.
                // _mouseX and _mouseY start at 0.
                return;//鼠标没动
            }

            this._mouseX = System.Windows.Forms.Control.MousePosition.X;
            this._mouseY = System.Windows.Forms.Control.MousePosition.Y;
            this.ml.Text = "(" + this._mouseX.ToString() + ", " + this._mouseY.ToString() + ")";

            int i;
            int j;
            SolidBrush b;

            //创建Graphics对象
            Graphics g = this.CreateGraphics();
            g.SmoothingMode = SmoothingMode.Default;

            // i and j are the screen coordinates of the block's top-left pixel, 5 pixels up and
            // left of the pointer, so cell (5, 5) is the pointer itself.
            i = _mouseX - (_totalWidth - 1) / 2;
            j = _mouseY - (_totalHeight - 1) / 2;
            //依次绘制 横然格子 正方形
            for (int k = 0; k <= _totalWidth - 1; k++)
            {
                for (int l = 0; l <= _totalHeight - 1; l++)
                {
                    b = new SolidBrush(i + k < 0 || j + l < 0 || i + k >= img.Width || j + l >= img.Height ? this.BackColor : img.GetPixel(i + k, j + l));
                    // Each cell is drawn one pixel inside its grid lines. For k = 5 its left edge
                    // is 12 + 55 + 1 = 68 and it spans 68 to 77, which contains centerX = 73.
                    g.FillRectangle(b, new Rectangle(baseX + (k * (_boxSize + 1) + 1), baseY + (l * (_boxSize + 1) + 1), _boxSize, _boxSize));
                    b.Dispose();
                }
            }
            // The crosshair runs through the centre of the pointer's cell and extends 5 pixels
            // past the grid at each end.
            g.DrawLine(_boxPen, baseX - 5, centerY, baseX + gridWidth + 5, centerY);
            g.DrawLine(_boxPen, centerX, baseY - 5, centerX, baseY + gridHeight + 5);


            //设置预览图的颜色
            this._SelectColor = img.GetPixel(this._mouseX, this._mouseY);
            b = new SolidBrush(this._SelectColor);
            g.FillRectangle(b, new Rectangle(baseX + gridWidth + 11, baseY + 1, _PreviewBoxSize, _PreviewBoxSize));
            b.Dispose();
            csrgb.Text = ColorHelper.TransFormColor2String(this._SelectColor, true);
            g.Dispose();
        }
        private int _mouseX;
        private int _mouseY;
        private Color _SelectColor;
    }
}
