/*
 * Adds file and folder drag-and-drop to any WinForms control. The constructor turns on AllowDrop
 * and hooks DragEnter and DragDrop: DragEnter shows LinkType only when every dragged path is
 * acceptable, and DragDrop raises PathDroped once for each acceptable path. Both apply the same
 * rule: a path that exists as a directory needs the Folder flag in DropTypeEnable, and any other
 * path needs its lower-cased extension in FileTypeFilter. The filter is kept wrapped in "|"
 * delimiters so that a lookup of "|ext|" matches whole entries only.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace FSLib.Control.Effect
{
    /// <summary>
    /// 路径/文件拖放辅助器
    /// </summary>
    public class FileDropHelper
    {
        /// <summary>
        /// 拖放类型
        /// </summary>
        public enum DropType : int
        {
            /// <summary>
            /// 路径
            /// </summary>
            Folder = 1,
            /// <summary>
            /// 文件
            /// </summary>
            File = 2,
        }
        /// <summary>
        /// One accepted path; IsFolder is true when the path existed as a directory at drop time.
        /// </summary>
        public class PathDropedEventArgs : EventArgs
        {
            public string Path { get; set; }
            public Boolean IsFolder { get; set; }
        }
        /// <summary>
        /// 路径拖放事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void PathDropedEventHandler(object sender, PathDropedEventArgs e);

        public FileDropHelper(System.Windows.Forms.Control ControlToAttach, DropType EnableType)
        {
            AttachedControl = ControlToAttach;
            DropTypeEnable = EnableType;
            LinkType = DragDropEffects.Link;
            ControlToAttach.AllowDrop = true;
            ControlToAttach.DragEnter += new DragEventHandler(ControlToAttach_DragEnter);
            ControlToAttach.DragDrop += new DragEventHandler(ControlToAttach_DragDrop);
        }
        /// <summary>
        /// Defaults to DropType.File, so dropped folders are refused unless DropTypeEnable is
        /// changed.
        /// </summary>
        public FileDropHelper(System.Windows.Forms.Control ControlToAttach)
            : this(ControlToAttach, DropType.File)
        {

        }
        /// <summary>
        /// 被附加的控件
        /// </summary>
        public System.Windows.Forms.Control AttachedControl { get; set; }
        /// <summary>
        /// 允许拖放的类型
        /// </summary>
        public DropType DropTypeEnable { get; set; }
        /// <summary>
        /// Begins as a lone delimiter, so no extension matches and every file is refused until
        /// FileTypeFilter is set.
        /// </summary>
        private String _filetypefilter = "|";
        /// <summary>
        /// 允许的文件类型（扩展名，不包含"."）允许多个用"|"分开如"htm|html"
        /// </summary>
        public String FileTypeFilter
        {
            get
            {
                return _filetypefilter.Trim('|');
            }
            set
            {
                // Stored with a delimiter at each end: setting "htm|html" stores "|htm|html|", so
                // the lookup "|htm|" finds a whole entry while "|ht|" does not. Setting an empty
                // string stores "||", which matches files with no extension.
                _filetypefilter = "|" + value.Trim('|') + "|";
            }
        }
        /// <summary>
        /// 拖放效果
        /// </summary>
        public DragDropEffects LinkType { get; set; }
        /// <summary>
        /// 控件的拖放事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ControlToAttach_DragDrop(object sender, DragEventArgs e)
        {
            // Each path is checked again on drop and refused paths are skipped silently;
            // PathDroped fires once per accepted path, in the order the drag source supplied them.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                Array dropdata = e.Data.GetData(DataFormats.FileDrop) as Array;
                string tmppath;
                foreach (object o in dropdata)
                {
                    tmppath = o.ToString();
                    if (Directory.Exists(tmppath))
                    {
                        // Only the Folder bit is tested; files are judged by the extension filter
                        // alone.
                        if ((DropTypeEnable & DropType.Folder) == DropType.Folder)
                        {
                            if (PathDroped != null)
                            {
                                PathDroped(this, new PathDropedEventArgs() { IsFolder = true, Path = tmppath });
                            }
                        }
                    }
                    else
                    {
                        // Example: "C:\docs\Report.HTML" gives ".HTML", trimmed to "html"; because
                        // of the lower-casing, filter entries must be lower case to match.
                        string ext = Path.GetExtension(tmppath).Trim('.').ToLower();
                        if (_filetypefilter.IndexOf("|" + ext + "|") != -1)
                        {
                            if (PathDroped != null)
                            {
                                PathDroped(this, new PathDropedEventArgs() { IsFolder = false, Path = tmppath });
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 控件的拖进事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ControlToAttach_DragEnter(object sender, DragEventArgs e)
        {
            // Acceptance is all or nothing: one refused path in the dragged set stops the loop and
            // leaves Effect unchanged.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                Array dropdata = e.Data.GetData(DataFormats.FileDrop) as Array;
                Boolean isgood = true;
                string tmppath, ext;
                foreach (object o in dropdata)
                {
                    tmppath = o.ToString();
                    if (Directory.Exists(tmppath))
                    {
                        if ((DropTypeEnable & DropType.Folder) == DropType.Folder)
                        {
                            continue;
                        }
                        else
                        {
                            isgood = false;
                            break;
                        }
                    }
                    else
                    {
                        ext = Path.GetExtension(tmppath).Trim('.').ToLower();
                        if (_filetypefilter.IndexOf("|" + ext + "|") == -1)
                        {
                            isgood = false;
                            break;
                        }
                    }
                }
                if (isgood)
                {
                    e.Effect = LinkType;
                    return;
                }
            }
            else
            {
                // Data that is not a file list, such as dragged text, shows no drop effect.
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// 路径拖放事件
        /// </summary>
        public event PathDropedEventHandler PathDroped;
    }
}
