/*
 * Holds an icon file's structure in memory: a directory header with type and image count, one
 * entry per image giving size, colour count, bit depth, byte length and data offset, and image
 * records with bitmap header, colour table, and XOR and AND mask bytes. The classes are plain
 * public-field containers and do no reading or writing themselves.
 */
using System;
using FSLib.Drawing.Color;
using FSLib.Drawing.Image;

namespace FSLib.Drawing.Icon
{
    public class IconStruct
    {
        public class IconDirentry
        {
            public Byte bWidth;
            public Byte bHeight;
            public Byte bColorCount;
            public Byte bReserved;
            public Int16 wPlanes;
            public Int16 wBitCount;
            public Int32 dwBytesInRes;
            public Int32 dwImageOffSet;
        }

        public class IconDir
        {
            public Int16 idReserved;
            public Int16 idType;
            private Int16 _idCount;

            public Int16 idCount
            {
                get
                {
                    return _idCount;
                }
                set
                {
                    _idCount = value;
                    // Setting the count throws away any existing entries and allocates a new array
                    // whose slots are all null; a negative count throws at allocation.
                    this.idEntries = new IconDirentry[value];
                }
            }

            public IconDirentry[] idEntries;

            public IconDir()
            {
                this.idReserved = 0;
            }
        }

        public class IconData
        {
            public IconDir Header;
            public IconImage[] idImageDatas;

            public IconData()
            {
                Header = new IconDir();
            }
        }

        public class IconImage
        {
            public BitMapInfo.BitMapInfoHeader icHeader;
            public Color.Color.ColorTable[] icColors;
            public Byte[] icXor;
            public Byte[] icAnd;
        }
    }
}
