/*
 * Groups colour types; ColorTable stores one palette entry as blue, green, red and a reserved
 * byte, in the field order of the Windows RGBQUAD layout.
 */
namespace FSLib.Drawing.Color
{
    public class Color
    {
        /// <summary>
        /// 颜色表.
        /// </summary>
        public class ColorTable
        {
            private byte rgbBlue; 
            private byte rgbGreen; 
            private byte rgbRed; 
            private byte rgbReserved;

            /// <summary>
            /// Takes the bytes in r, g, b order but stores them as b, g, r; the reserved byte is
            /// always 0.
            /// </summary>
            public ColorTable(byte r, byte g, byte b)
            {
                this.rgbBlue = b;
                this.rgbGreen = g;
                this.rgbRed = r;
                this.rgbReserved = 0;
            }
        }
    }
}
