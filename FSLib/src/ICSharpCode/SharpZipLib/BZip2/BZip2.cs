using System;
using System.IO;
using ICSharpCode.SharpZipLib.BZip2;

namespace ICSharpCode.SharpZipLib.BZip2
{
    /// <summary>
    /// Provides static methods for compression and decompression of BZip2 streams.
    /// </summary>
    public sealed class BZip2
    {
        /// <summary>
        /// Decompress the <paramref name="inStream">input</paramref> writing 
        /// uncompressed data to the <paramref name="outStream">output stream</paramref>
        /// </summary>
        /// <param name="inStream">The readable stream containing data to decompress.</param>
        /// <param name="outStream">The output stream to receive the decompressed data.</param>
        public static void Decompress(Stream inStream, Stream outStream)
        {
            if (inStream == null)
            {
                throw new System.ArgumentNullException("inStream");
            }

            if (outStream == null)
            {
                throw new System.ArgumentNullException("outStream");
            }

            // The output stream is disposed when this method returns, so callers cannot keep
            // writing to it or seek it afterwards.
            using (outStream)
            {
                using (BZip2InputStream bzipInput = new BZip2InputStream(inStream))
                {
                    // Copies one byte at a time until ReadByte returns -1, which marks the end of
                    // the decompressed data.
                    int nextByte = bzipInput.ReadByte();
                    while (nextByte != -1)
                    {
                        outStream.WriteByte((byte)nextByte);
                        nextByte = bzipInput.ReadByte();
                    }
                }
            }
        }

        /// <summary>
        /// Compress the <paramref name="inStream">input stream</paramref> sending 
        /// result data to <paramref name="outStream">output stream</paramref>
        /// </summary>
        /// <param name="inStream">The readable stream to compress.</param>
        /// <param name="outStream">The output stream to receive the compressed data.</param>
        /// <param name="blockSize">The block size to use.</param>
        public static void Compress(Stream inStream, Stream outStream, int blockSize)
        {
            if (inStream == null)
            {
                throw new System.ArgumentNullException("inStream");
            }

            if (outStream == null)
            {
                throw new System.ArgumentNullException("outStream");
            }

            // The input stream is disposed afterwards. The compressed output is only complete once
            // the BZip2 stream is disposed and writes its final block.
            using (inStream)
            {
                using (BZip2OutputStream bzipOutput =
                    new BZip2OutputStream(outStream, blockSize))
                {
                    int nextByte = inStream.ReadByte();
                    while (nextByte != -1)
                    {
                        bzipOutput.WriteByte((byte)nextByte);
                        nextByte = inStream.ReadByte();
                    }
                }
            }
        }

        /// <summary>
        /// Private constructor: the class has only static members and is never instantiated.
        /// </summary>
        private BZip2()
        {
        }
    }
}
