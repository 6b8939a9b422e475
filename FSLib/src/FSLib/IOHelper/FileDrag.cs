/*
 * Receives shell file drops for one window by enabling DragAcceptFiles on its handle and watching
 * for WM_DROPFILES through an application-wide message filter. The constructor registers both and
 * Dispose removes both, so the filter stays active until Dispose is called. Each drop on that
 * handle raises FileDroped once per path, and the filter returns false so the window still
 * receives the message.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace FSLib.IOHelper
{
    public class FileDrag :IMessageFilter,IDisposable
    {
        private const int WM_DROPFILES = 0x0233;

        [DllImport("shell32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        private static extern int DragQueryFile(int HDROP, int UINT, StringBuilder lpStr, int ch);

        [DllImport("shell32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        private static extern void DragFinish(int hDrop);
        [DllImport("shell32.dll", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        private static extern void DragAcceptFiles(int hwnd, bool fAccept);

        public delegate void FileDropedEventHandler(string path);

        private FileDropedEventHandler FileDropedEvent;

        private IntPtr handle;

        public FileDrag(IntPtr h)
        {
            handle = h;
            DragAcceptFiles(h.ToInt32(), true);
            Application.AddMessageFilter(this);
        }

        protected void Dispose(bool disposing)
        {
            Application.RemoveMessageFilter(this);
            DragAcceptFiles(handle.ToInt32(), false);
        }

        public event FileDropedEventHandler FileDroped
        {
            add
            {
                FileDropedEvent += value;
            }
            remove
            {
                FileDropedEvent -= value;
            }
        }

        public bool PreFilterMessage(ref Message m)
        {
            if ((m.Msg == WM_DROPFILES) && (m.HWnd == handle))
            {
                int FilesDroped, i;
                StringBuilder fileName;
                // Index -1 asks the shell for the number of dropped files instead of a name.
                FilesDroped = DragQueryFile(m.WParam.ToInt32(), -1, null, 0);
                // One 256-character buffer is reused for every name, so at most 255 characters of
                // each path are copied.
                fileName = new StringBuilder(256);
                for (i = 0; i <= FilesDroped - 1; i++)
                {
                    DragQueryFile(m.WParam.ToInt32(), i, fileName, 256);
                    if (FileDropedEvent != null)
                    {
                        FileDropedEvent.Invoke(fileName.ToString());
                    }
                }
                // Releases the drop handle; it must follow all DragQueryFile calls for that drop.
                DragFinish(m.WParam.ToInt32());

            }
            return false;
        }

        public void Dispose()
        {
            Dispose(false);
        }

    }
}
