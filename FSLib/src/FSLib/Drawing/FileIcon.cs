/*
 * Wraps the Win32 icon functions of shell32 and user32 so that icons stored in files come back as
 * managed System.Drawing.Icon objects. GetIconCountFromFile asks ExtractIconEx how many icons a
 * file holds. GetIcons uses that count to size the handle arrays it passes back to ExtractIconEx.
 * GetIcon parses a "path,index" location string and hands the result to GetIconByIndex. Both
 * extracting paths clone the Icon built on each native handle and then call DestroyIcon on that
 * handle, so the returned objects are separate from the handles that were freed.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Drawing;



namespace FSLib.Drawing
{
    public class FileIcon
    {
        /// <summary>
        /// Holds the large and small icon taken from the same index of a file; both fields stay
        /// null until GetIcons fills them.
        /// </summary>
        public class IconPair
        {
            public System.Drawing.Icon LargeIcon;
            public System.Drawing.Icon SmallIcon;
            public IconPair()
            { }
        }
        //extract file associated icon
        [DllImport("shell32.dll")]
        public extern static int ExtractIconEx(string lpszFile, int nIconIndex,
           ref int phiconLarge, ref int phiconSmall, int nIcons);

        [DllImport("user32.dll")]
        public extern static int DestroyIcon(int hIcon);
        [DllImport("gdi32.dll")]
        public extern static int GetStockObject(int nIndex);
        [DllImport("user32.dll")]
        public extern static int DrawIconEx(int hdc, int xLeft, int yTop, int hIcon, int cxWidth, int cyWidth, int istepIfAniCur, int hbrFlickerFreeDraw, int diFlags);

        /// <summary>
        /// Retrives the count of the icons from a file
        /// </summary>
        /// <param name="filename">Name of the Icon file from which to retrieve the icon</param>
        /// <returns>Count of icons in the file</returns>
        public static int GetIconCountFromFile(string filename)
        {
            // Index -1 with zero icons requested asks ExtractIconEx for a count rather than for
            // icons; any exception the call throws is reported as a count of 0.
            try
            {
                int large = 0;
                int small = 0;
                int iconcount = ExtractIconEx(filename, -1, ref large, ref small, 0);
                return (iconcount);
            }
            catch (Exception)
            {
                return (0);
            }
        }

        [DllImport("shell32.dll")]
        public extern static int ExtractIcon(int hInst, string lpszExeFileName, int nIconIndex);

        /// <summary>
        /// Returns null when ExtractIcon gives a zero handle; otherwise the Icon built on the
        /// handle is cloned before DestroyIcon frees it, so the caller owns the copy. parentHandler
        /// is passed as the hInst argument.
        /// </summary>
        public static System.Drawing.Icon GetIconByIndex(IntPtr parentHandler, string filename, int Index)
        {
            System.Drawing.Icon icon;
            int x = ExtractIcon(parentHandler.ToInt32 (), filename, Index);
            if (x == 0) return null;
            icon = (System.Drawing.Icon)System.Drawing.Icon.FromHandle(new IntPtr(x)).Clone();
            DestroyIcon(x);
            return (icon);
        }
        /// <summary>
        /// Null or empty input yields null. A location such as "\"C:\\app.exe\",-3" is split only
        /// when its last comma comes after its last dot and the text after the comma parses as an
        /// int: here the path becomes "\"C:\\app.exe\"" and i is -3, Math.Abs makes it 3, and the
        /// quotes are trimmed. Without a parsable suffix the whole string is the path and the index
        /// is 0, because TryParse sets i to 0 on failure. A suffix of int.MinValue makes Math.Abs
        /// throw OverflowException.
        /// </summary>
        public static System.Drawing.Icon GetIcon(IntPtr _ip, string icon)
        {
            int i = 0;
            if (string.IsNullOrEmpty(icon)) return null;
            if ((icon.LastIndexOf(".") < icon.LastIndexOf(",")) && (int.TryParse(icon.Substring(icon.LastIndexOf(",") + 1), out i)))
            {
                icon = icon.Substring(0, icon.LastIndexOf(","));
            }
            i = Math.Abs(i);
            return FileIcon.GetIconByIndex(_ip, icon.Trim('\"'), i);
        }
        public static List<FileIcon.IconPair> GetIcons(string filename)
        {

            List<FileIcon.IconPair> ret = new List<FileIcon.IconPair>();
            int iconcount = FileIcon.GetIconCountFromFile(filename);
            int[] large = new int[iconcount];
            int[] small = new int[iconcount];
            // ExtractIconEx receives references to the first element of each array and fills
            // consecutive slots with handles, returning how many it extracted. When the file has
            // no icons, the arrays are empty and large[0] throws IndexOutOfRangeException. The
            // catch then sets the count to 0, so an empty list is returned.
            try
            {
                iconcount = FileIcon.ExtractIconEx(filename, 0, ref large[0], ref small[0], iconcount);

            }
            catch (Exception)
            {
                iconcount = 0;
            }
            // The returned count is used only when it fits the arrays. Each large and small handle
            // is cloned into a managed Icon and then destroyed, giving one IconPair per index in
            // file order.
            if (iconcount <= large.Length)
            {
                for (int i = 0; i <= iconcount - 1; i++)
                {

                    FileIcon.IconPair p = new FileIcon.IconPair();
                    System.Drawing.Icon ic = System.Drawing.Icon.FromHandle(new System.IntPtr(large[i]));
                    p.LargeIcon = (System.Drawing.Icon)ic.Clone();
                    FileIcon.DestroyIcon(large[i]);

                    ic = System.Drawing.Icon.FromHandle(new System.IntPtr(small[i]));
                    p.SmallIcon = (System.Drawing.Icon)ic.Clone();
                    FileIcon.DestroyIcon(small[i]);
                    ret.Add(p);
                }

            }
            return (ret);
        }


    }
}
