/*
 * Wraps the shell's ShellExecuteEx call so that it can open the Explorer properties dialog for a
 * file path.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace FSLib.Dialogs
{
    /// <summary>
    /// 一些API方法的封装.
    /// </summary>
    public class SystemFun
    {
        /// <summary>
        /// Mirrors the native SHELLEXECUTEINFO structure, so the field order must stay as it is for
        /// marshalling.
        /// </summary>
        public struct SHELLEXECUTEINFO
        {
            public uint cbSize;
            public uint fMask;
            public IntPtr hwnd;
            public string lpVerb;
            public string lpFile;
            public string lpParameters;
            public string lpDirectory;
            public int nShow;
            public IntPtr hInstApp;
            public IntPtr lpIDList;
            public string lpClass;
            public IntPtr hkeyClass;
            public uint dwHostkey;
            public IntPtr hIcon;
            public IntPtr hProcess;
        }

        /// <summary>
        /// SetLastError lets a caller read the native error code with Marshal.GetLastWin32Error
        /// after a false return.
        /// </summary>
        [DllImport("Shell32.dll", SetLastError = true, CharSet = CharSet.Unicode, ExactSpelling = true, EntryPoint = "ShellExecuteExA")]
        public static extern bool ShellExecuteEx(ref SHELLEXECUTEINFO lpExecInfo);



        /// <summary>
        /// Makes the shell resolve the verb through the item's context-menu handlers, which is how
        /// "properties" is found.
        /// </summary>
        public const int SEE_MASK_INVOKEIDLIST = 0x0000000C;
        /// <summary>
        /// 显示文件的属性.
        /// </summary>
        public static void ShowFilePropertys(string fileName)
        {
            SHELLEXECUTEINFO info = new SHELLEXECUTEINFO();
            info.lpFile = fileName;
            info.lpVerb = "properties";
            info.fMask = SEE_MASK_INVOKEIDLIST;
            // cbSize must hold the marshalled size of the structure before the call.
            info.cbSize = Convert.ToUInt32(Marshal.SizeOf(info));
            ShellExecuteEx(ref info);
        }
    }
}
