/*
 * Makes Windows reload its shell icon metric. RebuildIconCache reads the current user's "Shell
 * Icon Size" registry string, writes it back one lower, broadcasts WM_WININICHANGE, restores the
 * original value and broadcasts again. The public constants and the SendMessageTimeout import feed
 * these broadcasts. The method returns false without broadcasting when the key is missing or the
 * value does not parse as an integer.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace FSLib.Misc
{
    public class EnviroumentCache
    {
        public static string UserShellIconSizeKey = @"Control Panel\Desktop\WindowMetrics";
        public static string UserShellIconSizeKeyValue = @"Shell Icon Size";
        /// <summary>
        /// HWND_BROADCAST sends the message to every top-level window, and SMTO_ABORTIFHUNG lets
        /// the call return without waiting on hung windows.
        /// </summary>
        public const int HWND_BROADCAST = 0xFFFF;
        public const int WM_WININICHANGE = 0x001A;
        public const int SMTO_ABORTIFHUNG = 0x0002;
        public const int LF_FACESIZE = 32;
        public const int SPI_GETNONCLIENTMETRICS = 41;
        public const int SPI_SETNONCLIENTMETRICS = 42;
        public const int SPIF_SENDWININICHANGE = 0x0002;

        public const int SPIF_UPDATEINIFILE = 0x0001;

        /// <summary>
        /// Font weights on the 100 to 900 scale; paired names such as FW_EXTRALIGHT and
        /// FW_ULTRALIGHT share one value.
        /// </summary>
        public const int FW_DONTCARE = 0;
        public const int FW_THIN = 100;
        public const int FW_EXTRALIGHT = 200;
        public const int FW_ULTRALIGHT = 200;
        public const int FW_LIGHT = 300;
        public const int FW_NORMAL = 400;
        public const int FW_REGULAR = 400;
        public const int FW_MEDIUM = 500;
        public const int FW_SEMIBOLD = 600;
        public const int FW_DEMIBOLD = 600;
        public const int FW_BOLD = 700;
        public const int FW_EXTRABOLD = 800;
        public const int FW_ULTRABOLD = 800;
        public const int FW_HEAVY = 900;
        public  const int FW_BLACK = 900;


        /// <summary>
        /// Binds the ANSI export with every handle and pointer declared as a 32-bit int; passing 0
        /// as the last argument asks for no result value.
        /// </summary>
        [DllImport("user32", EntryPoint="SendMessageTimeoutA", CallingConvention=CallingConvention.StdCall, SetLastError=true, CharSet=CharSet.Ansi, ExactSpelling=true)]
        public static extern int SendMessageTimeout(int hwnd, int msg, int wParam, int lParam, int fuFlags, int uTimeout, int lpdwResult);

        public static string Version
        {
            get { return "系统消息(当前仅重建图标缓存)发送工具 Ver 0.02 by 示例作者 [QQ:10000/E-mail:author@mail.example]"; }
        }
        public static bool RebuildIconCache()
        {
            Microsoft.Win32.RegistryKey ckey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(UserShellIconSizeKey, true);
            if (ckey == null)
            {
                return false;
            }

            string svalue = Convert.ToString(ckey.GetValue(UserShellIconSizeKeyValue));
            int ivalue;
            if (svalue == null || !int.TryParse(svalue, out ivalue))
            {
                ckey.Close();
                return false;
            }

            // Example: a stored "32" is written as "31" here and as "32" again below, so the
            // setting ends unchanged while listeners see two changes.
            ivalue--;
            ckey.SetValue(UserShellIconSizeKeyValue, ivalue.ToString(), Microsoft.Win32.RegistryValueKind.String);

            int didw;
            // Waits at most 10000 ms and ignores the return value, so a timed-out broadcast still
            // goes on to the restore step.
            SendMessageTimeout(HWND_BROADCAST, WM_WININICHANGE, SPI_SETNONCLIENTMETRICS, 0, SMTO_ABORTIFHUNG, 10000, didw = 0);

            ivalue++;
            ckey.SetValue(UserShellIconSizeKeyValue, ivalue.ToString(), Microsoft.Win32.RegistryValueKind.String);

            SendMessageTimeout(HWND_BROADCAST, WM_WININICHANGE, SPI_SETNONCLIENTMETRICS, 0, SMTO_ABORTIFHUNG, 10000, didw = 0);

            ckey.Close();
            return true;
        }
    }
}
