/*
 * Converts between DateTime and the Win32 FILETIME structure, whose 64-bit UTC tick count is split
 * into two signed 32-bit halves.
 */
using System;
using System.Runtime.InteropServices.ComTypes;

namespace FSLib
{
    /// <summary>
    /// 时间类型转换器
    /// </summary>
    public static class DateTimeConvert
    {
        public static FILETIME ToFILETIME(DateTime dt)
        {
            FILETIME aTime;
            long fileTime = dt.ToFileTimeUtc();
            aTime.dwLowDateTime = (int)(fileTime & 0xFFFFFFFF);
            aTime.dwHighDateTime = (int)(fileTime >> 32);
            return aTime;
        }

        public static DateTime ToDateTime(FILETIME ft)
        {
            // The uint cast keeps a low half such as -1 from being sign-extended, so it adds
            // 0xFFFFFFFF rather than subtracting one.
            long l64Time = ((long)ft.dwHighDateTime << 32) + (uint)ft.dwLowDateTime;
            return DateTime.FromFileTimeUtc(l64Time);
        }
    }
}
