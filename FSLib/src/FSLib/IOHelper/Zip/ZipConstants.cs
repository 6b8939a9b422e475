namespace FSLib.IOHelper.Zip
{
	/// <summary>
	/// This class contains constants used for Zip format files
	/// </summary>
	internal class ZipConstants
	{
        /// <summary>
        /// End of central directory signature
        /// </summary>
        public const uint EndOfCentralDirectorySignature = 0x06054b50;

        ///Local entry header signature
        public const int ZipEntrySignature = 0x04034b50;

        /// <summary>
        /// Data descriptor signature
        /// </summary>
        public const int ZipEntryDataDescriptorSignature = 0x08074b50;

        /// <summary>
        /// Central header digital signature
        /// </summary>
        public const int ZipDirEntrySignature = 0x02014b50;		
        
	}
}
