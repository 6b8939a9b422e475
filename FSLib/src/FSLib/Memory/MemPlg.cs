/*
 * Trims the working set of the current process, of a process found by ID, or of every process with
 * a given name. It does this by calling SetProcessWorkingSetSize with -1 as both minimum and
 * maximum, which asks Windows to remove as many pages as it can from that working set. Each public
 * operation first checks IsWinNT and does nothing on other platform families. The private
 * constructor leaves only the static members usable.
 */
using System;
using System.Runtime.InteropServices;

namespace FSLib.Memory
{
    public class MemPlg
    {
        public static string Version
        {
            get
            {
                return @"内存管理工具(内存压缩类) Ver 0.07 by SampleAuthor [QQ:10000/E-mail:author@mail.example]";
            }
        }
        [DllImport("kernel32.dll")]
        public static extern int SetProcessWorkingSetSize(int hProcess, int dwMinimumWorkingSetSize, int dwMaximumWorkingSetSize);
        private MemPlg()
        {
        }
        /// <summary>
        /// 判断当前系统是否启用了内存控制
        /// </summary>
        /// <returns>是否存在内存控制</returns>
        public static bool IsWinNT()
        {
            return Environment.OSVersion.Platform == PlatformID.Win32NT;
        }
        /// <summary>
        /// 压缩当前进程内存
        /// </summary>
        /// <returns>是否压缩成功</returns>
        public static bool CollectMemory()
        {
            if (!IsWinNT()) return false;
            // A nonzero return from the API is reported as true.
            return (SetProcessWorkingSetSize(System.Diagnostics.Process.GetCurrentProcess().Handle.ToInt32(), -1, -1) != 0);
        }
        /// <summary>
        /// 压缩指定进程内存
        /// </summary>
        /// <param name="ProcessID">进程ID</param>
        /// <returns>是否压缩成功</returns>
        public static bool CollectMemory(int ProcessID)
        {
            if (!IsWinNT()) return false;
            // GetProcessById throws ArgumentException when no process has that ID. The using block
            // disposes the Process, and a process that has already exited gives false.
            using (System.Diagnostics.Process pro = System.Diagnostics.Process.GetProcessById(ProcessID))
            {
                if ((pro != null) && (!pro.HasExited))
                {
                    return (SetProcessWorkingSetSize(pro.Handle.ToInt32(), -1, -1) != 0);
                }
            }
            return false;
        }
        /// <summary>
        /// Results of the individual calls are discarded, so a zero return for one process does not
        /// stop the loop. Every Process returned by GetProcessesByName is disposed, whether or not
        /// it was trimmed.
        /// </summary>
        public static void CollectMemory(string ProcessName)
        {
            if (!IsWinNT()) return;
            System.Diagnostics.Process[] pros = System.Diagnostics.Process.GetProcessesByName(ProcessName);
            foreach (System.Diagnostics.Process pro in pros)
            {
                if (!pro.HasExited)
                {
                    SetProcessWorkingSetSize(pro.Handle.ToInt32(), -1, -1);
                }
                pro.Dispose();
            }
        }
    }
}
