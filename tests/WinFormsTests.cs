/*
 * Exercises FSLib.Control components on real, shown WinForms forms: auto-close timers, fade and
 * slide effects, a folder picker, a file-drop helper, a gradient banner and a screen colour
 * picker. Most tests show a form, pass a condition to Ui.Pump, then assert on disposal, opacity,
 * location or pixels copied from the screen. The pixel tests place forms at fixed screen
 * positions, so they need those forms to be painted and uncovered.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FSLib.Control.Controls;
using FSLib.Control.Effect;
using FSLib.Control.Forms;
using Xunit;

public class WinFormsTests
{
    [Fact]
    public void AutoCloseFormComponentClosesUnlessHandled()
    {
        Form kept = new Form(), closed = new Form();
        // The AutoCloseRequired handler sets Handled, and the test expects that to keep the form
        // open. The second component has no handler, so its form is expected to be disposed.
        AutoCloseFormComponent keep = new AutoCloseFormComponent { AttachedForm = kept, TimeInterval = 50 };
        keep.AutoCloseRequired += (s, e) => e.Handled = true;
        new AutoCloseFormComponent { AttachedForm = closed, TimeInterval = 50 };
        kept.Show();
        closed.Show();
        Assert.True(Ui.Pump(() => closed.IsDisposed));
        // This is checked only after closed is disposed, so kept has outlived at least one 50
        // interval.
        Assert.False(kept.IsDisposed);
        kept.Close();
    }

    [Fact]
    public void FolderSelectorTakesTheBrowsedFolderUnlessRefused()
    {
        // The trailing slash is trimmed because the assertion expects SelectedPath to equal dir in
        // that form.
        string dir = Path.GetTempPath().TrimEnd('/');
        FolderSelector fs = new FolderSelector();
        Form f = new Form();
        f.Controls.Add(fs);
        f.Show();
        bool refuse = true;
        // The handler reads refuse when the event fires, so each loop pass changes the validation
        // result without adding another handler.
        fs.SelectedPathChanged += (s, e) => e.Valid = !refuse;
        Button browse = fs.Controls.OfType<Button>().Single();
        foreach (bool r in new[] { true, false })
        {
            refuse = r;
            // The callback is set up before the click. It finds the one open form other than f,
            // writes dir into the private fbd dialog through reflection, and ends that dialog with
            // OK.
            Ui.Whenever(() =>
            {
                Form dlg = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x != f);
                if (dlg == null) return false;
                ((FolderBrowserDialog)typeof(FolderSelector).GetField("fbd", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(fs)).SelectedPath = dir;
                dlg.DialogResult = DialogResult.OK;
                return true;
            });
            browse.PerformClick();
            // On the refused pass SelectedPath is expected to stay empty; on the accepted pass it
            // is expected to become dir.
            Assert.Equal(r ? "" : dir, fs.SelectedPath);
        }
        f.Close();
    }

    [Fact]
    public void AutoCloseClosesAfterItsInterval()
    {
        Form f = new Form();
        f.Show();
        new AutoClose(f, 50, true);
        Assert.True(Ui.Pump(() => f.IsDisposed));
    }

    [Fact]
    public void FadeInRaisesOpacityOnLoad()
    {
        Form f = new Form();
        new FadeIn(f);
        // Constructing FadeIn is expected to set Opacity to 0 at once. The second instance shows
        // that the optional argument becomes TimeInterval.
        Assert.Equal(0, f.Opacity);
        Assert.Equal(200, new FadeIn(new Form(), 200).TimeInterval);
        f.Show();
        Assert.True(Ui.Pump(() => f.Opacity >= 0.95));
        f.Close();
    }

    [Fact]
    public void FadeOutKeepsTheFormVisibleThenFadesItOnClose()
    {
        Form f = new Form();
        new FadeOut(f);
        // FadeOut is expected to start the form at 0.99 opacity, compared to two decimals.
        Assert.Equal(0.99, f.Opacity, 2);
        Assert.Equal(200, new FadeOut(new Form(), 200).TimeInterval);
        f.Show();
        f.Close();
        // Close is expected not to dispose the form at once; disposal is expected only after the
        // fade.
        Assert.False(f.IsDisposed);
        Assert.True(Ui.Pump(() => f.IsDisposed));
    }

    class DropTarget : Panel { }

    [Fact]
    public void FileDropHelperReportsFoldersAndFilteredFiles()
    {
        string dir = Path.Combine(Path.GetTempPath(), "drop" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        string txt = Path.Combine(dir, "a.txt"), bin = Path.Combine(dir, "b.bin");
        File.WriteAllText(txt, "");
        File.WriteAllText(bin, "");
        DropTarget p = new DropTarget();
        // The filter "htm|txt" lets a.txt through and rejects b.bin.
        FileDropHelper h = new FileDropHelper(p, FileDropHelper.DropType.Folder | FileDropHelper.DropType.File) { FileTypeFilter = "htm|txt" };
        var got = new System.Collections.Generic.List<string>();
        h.PathDroped += (s, e) => got.Add((e.IsFolder ? "D:" : "F:") + e.Path);

        DragEventArgs ok = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { dir, txt }), 0, 0, 0, DragDropEffects.All, DragDropEffects.None);
        Ui.Raise(p, "OnDragEnter", ok);
        // A drag holding a folder and a .txt file is expected to get the helper's LinkType as its
        // effect.
        Assert.Equal(h.LinkType, ok.Effect);
        Ui.Raise(p, "OnDragDrop", new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { dir, txt, bin }), 0, 0, 0, DragDropEffects.All, DragDropEffects.None));
        // Of dir, txt and bin, only the folder and the .txt file are reported, in drop order, each
        // with its D: or F: prefix.
        Assert.Equal(new[] { "D:" + dir, "F:" + txt }, got);

        DragEventArgs refused = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { bin }), 0, 0, 0, DragDropEffects.All, DragDropEffects.None);
        Ui.Raise(p, "OnDragEnter", refused);
        // A drag holding only the filtered-out .bin file gets no effect.
        Assert.Equal(DragDropEffects.None, refused.Effect);

        DropTarget unfiltered = new DropTarget();
        // The helper uses its defaults here, and the test expects a lone .txt file to be refused
        // with them.
        new FileDropHelper(unfiltered);
        DragEventArgs noFilter = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { txt }), 0, 0, 0, DragDropEffects.All, DragDropEffects.None);
        Ui.Raise(unfiltered, "OnDragEnter", noFilter);
        Assert.Equal(DragDropEffects.None, noFilter.Effect);
    }

    [Fact]
    public void SlideFormSlidesInWhenShownAndOutWhenClosed()
    {
        SlideForm f = new SlideForm();
        f.Show();
        // For example, with x_To 100 and MoveSpeedX 10, the final X must be between 91 and 100.
        // The same holds for Y with y_To and MoveSpeedY.
        Assert.True(Ui.Pump(() => f.Location.X <= f.x_To && f.Location.Y <= f.y_To));
        Assert.True(f.Location.X > f.x_To - f.MoveSpeedX && f.Location.Y > f.y_To - f.MoveSpeedY);
        f.Close();
        Assert.False(f.IsDisposed);
        Assert.True(Ui.Pump(() => f.IsDisposed));

        SlideForm horizontal = new SlideForm { MoveSpeedY = 0 };
        // A MoveSpeedY of 0 is not the default, so the designer is expected to serialize it.
        Assert.True(System.ComponentModel.TypeDescriptor.GetProperties(horizontal)["MoveSpeedY"].ShouldSerializeValue(horizontal));
    }

    static Bitmap Screenshot(Control c)
    {
        Bitmap b = new Bitmap(c.Width, c.Height);
        // CopyFromScreen reads whatever is on screen, so c must be visible and not covered by
        // another window.
        using (Graphics g = Graphics.FromImage(b)) g.CopyFromScreen(c.PointToScreen(Point.Empty), Point.Empty, c.Size);
        return b;
    }

    [Fact]
    public void GradientBannerDrawsTheBriefTextUnderTheTitleIndented()
    {
        Form f = new Form { Width = 500, Height = 200, StartPosition = FormStartPosition.Manual, Location = new Point(0, 0) };
        GradientBanner b = new GradientBanner { Dock = DockStyle.Top, Height = 90, StartColor = Color.White, EndColor = Color.White,
            TextAlign = GradientBanner.TextAlignType.TopLeft, DisplayTitle = "Title", BriefText = "IIIIIIIIII", BriefTextColor = Color.Red,
            BriefTextIndent = 100, BriefLineSpace = 5, ShowBottomBorder = true, BottomBorderColor = Color.Lime };
        f.Controls.Add(b);
        f.Show();
        Ui.Pump(() => false, 300);
        b.Refresh();
        using (Bitmap shot = Screenshot(b))
        {
            // Only the brief text is red, so red pixels found with these colour thresholds mark
            // where that text was drawn.
            var red = from x in Enumerable.Range(0, shot.Width) from y in Enumerable.Range(0, shot.Height)
                      let c = shot.GetPixel(x, y) where c.R > 200 && c.G < 80 && c.B < 80 select new Point(x, y);
            Assert.NotEmpty(red);
            Assert.True(red.Min(p => p.X) >= 100, "brief text indented");
            Assert.True(red.Min(p => p.Y) >= 20, "brief text under the title");
            // The bottom row at x 10 must be the lime bottom border.
            Assert.Equal(Color.Lime.ToArgb(), shot.GetPixel(10, shot.Height - 1).ToArgb());
        }
        f.Close();

        GradientBanner plain = new GradientBanner();
        // On a new banner these properties keep their defaults, so the designer is expected not to
        // serialize them.
        Assert.All(new[] { "ShowBottomBorder", "TextAlign" }, name => Assert.False(System.ComponentModel.TypeDescriptor.GetProperties(plain)[name].ShouldSerializeValue(plain), name));
    }

    [Fact]
    public void ScreenColorCapShowsThePixelUnderThePointerAndSpaceTakesIt()
    {
        Form red = new Form { BackColor = Color.FromArgb(255, 0, 0), FormBorderStyle = FormBorderStyle.None, StartPosition = FormStartPosition.Manual, Location = new Point(50, 50), Size = new Size(100, 100) };
        red.Show();
        Ui.Pump(() => false, 300);
        // The point (100,100) is the centre of the red form, which covers 50 to 150 on both axes.
        Cursor.Position = new Point(100, 100);
        ScreenColorCap cap = new ScreenColorCap();
        cap.Show();
        Assert.True(Ui.Pump(() => cap.SelectedColor.ToArgb() == Color.Red.ToArgb()));
        Assert.Contains(cap.Controls.OfType<Label>(), l => l.Text == "#FF0000");
        // Space is expected to accept the colour, set DialogResult to OK and dispose the picker.
        Ui.Raise(cap, "OnKeyDown", new KeyEventArgs(Keys.Space));
        Assert.Equal(DialogResult.OK, cap.DialogResult);
        Assert.True(cap.IsDisposed);

        ScreenColorCap esc = new ScreenColorCap();
        esc.Show();
        Ui.Raise(esc, "OnKeyDown", new KeyEventArgs(Keys.Escape));
        Assert.Equal(DialogResult.Cancel, esc.DialogResult);

        // Moving the red form to the corner and the pointer to (2,2) checks sampling near the
        // screen edge.
        red.Location = new Point(0, 0);
        Cursor.Position = new Point(2, 2);
        ScreenColorCap corner = new ScreenColorCap();
        corner.Show();
        Assert.True(Ui.Pump(() => corner.SelectedColor.ToArgb() == Color.Red.ToArgb()));
        corner.Close();
        red.Close();
    }
}
