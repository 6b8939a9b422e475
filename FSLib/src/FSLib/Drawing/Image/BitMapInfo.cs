/*
 * A nested class holds the members of the Windows BITMAPINFOHEADER structure as public fields,
 * with the same names and 32- or 16-bit widths; nothing here fills or reads them.
 */
using System;

namespace FSLib.Drawing.Image
{
    public class BitMapInfo
    {
        /// <summary>
        /// BITMAPINFOHEADER
        /// </summary>
        public class BitMapInfoHeader
        {
            public Int32 biSize;
            public Int32 biWidth;
            public Int32 biHeight;
            public Int16 biPlanes;
            public Int16 biBitCount;
            public Int32 biCompression;
            public Int32 biSizeImage;
            public Int32 biXPelsPerMeter;
            public Int32 biYPelsPerMeter;
            public Int32 biClrUsed;
            public Int32 biClrImportant;
        }
    }
}
