using System;
using System.IO;


namespace FSLib.IOHelper.Zip
{
    /// <summary>
    /// Generates a 32-bit Cyclic Redundancy Check (CRC) checksum for a stream
    /// </summary>
    /// <remarks>
    /// For more information on Cyclic Redundancy Check visit http://en.wikipedia.org/wiki/Cyclic_redundancy_check
    /// The official documentation for the standard is available at http://www.w3.org/TR/PNG/#D-CRCAppendix
    /// </remarks>
    public class CRC32
    {
        private const Int32 BUFFER_SIZE = 8192;
        private uint[] crc32Table;


        /// <summary>
        /// Reset at the start of each checksum call, so it only holds the count from the most
        /// recent call on this instance.
        /// </summary>
        private Int32 _TotalBytesRead;

        /// <summary>
        /// 刚才计算完校验和读取的字节数
        /// </summary>
        public Int32 TotalBytesRead
        {
            get { return _TotalBytesRead; }
        }



        /// <summary>
        /// Returns the CRC32 checksum for a stream
        /// </summary>
        /// <param name="input">The incoming Stream, which should be at position zero.</param>
        /// <returns>The CRC32 checksum.</returns>
        public uint GetCrc32(Stream input)
        {
            return GetCrc32AndCopy(input, null);
        }

        /// <summary>
        /// Returns the CRC32 checksum for a stream and copies the read bytes to another stream.
        /// </summary>
        /// <param name="input">The incoming Stream, which should be at position zero.</param>
        /// <param name="output">
        ///     The target stream, if null is specified then no copying is
        /// performed
        /// </param>
        /// <returns>The CRC32 checksum.</returns>
        public uint GetCrc32AndCopy(Stream input, Stream output)
        {
            unchecked
            {
                // Starting from all ones and inverting at the end is the standard CRC-32
                // conditioning. Empty input processes no bytes and returns ~0xFFFFFFFF = 0.
                uint crc32Result = 0xFFFFFFFF;
                byte[] buffer = new byte[BUFFER_SIZE];
                int readSize = BUFFER_SIZE;

                _TotalBytesRead = 0;
                // Reading starts at the stream's current position, so the caller must rewind
                // beforehand to checksum the whole stream.
                int count = input.Read(buffer, 0, readSize);

                // Each chunk is copied before it is hashed. The final zero-length read writes
                // nothing.
                if (output != null) output.Write(buffer, 0, count);

                _TotalBytesRead += count;
                while (count > 0)
                {
                    for (int i = 0; i < count; i++)
                    {
                        // The index is the input byte XOR the low byte of the running CRC, so it
                        // always falls within 0..255.
                        crc32Result = ((crc32Result) >> 8) ^ crc32Table[(buffer[i]) ^ ((crc32Result) & 0x000000FF)];
                    }
                    count = input.Read(buffer, 0, readSize);

                    if (output != null) output.Write(buffer, 0, count);
                    _TotalBytesRead += count;
                }

                return ~crc32Result;
            }
        }

        /// <summary>
        /// Constructs a new CRC32 generator, pre-initialising the table
        /// that will be used to calculate each checksum to speed up
        /// the calculations themselves.
        /// </summary>
        public CRC32()
        {
            unchecked
            {
                // This is the official polynomial used by CRC32 in PKZip.
                // Often the polynomial is shown reversed as 0x04C11DB7.
                uint dwPolynomial = 0xEDB88320;
                uint i, j;

                // One entry per byte value, each holding the effect of shifting that byte through
                // all eight bit steps.
                crc32Table = new uint[256];

                uint dwCrc;
                for (i = 0; i < 256; i++)
                {
                    dwCrc = i;
                    // Example: entry 128 equals 0xEDB88320, because seven shifts move its single
                    // bit to position 0 and the eighth step XORs in the polynomial.
                    for (j = 8; j > 0; j--)
                    {
                        if ((dwCrc & 1) == 1)
                        {
                            dwCrc = (dwCrc >> 1) ^ dwPolynomial;
                        }
                        else
                        {
                            dwCrc >>= 1;
                        }
                    }
                    crc32Table[i] = dwCrc;
                }
            }
        }
    }
}
