using System.IO;

namespace ICSharpCode.SharpZipLib.Zip
{
	/// <summary>
	/// Stores the file name unchecked, so a missing or unreadable file only shows up when GetSource
	/// opens it.
	/// </summary>
	internal class StaticDiskDataSource : IStaticDataSource
	{
		/// <summary>
		/// Initialise a new instnace of the <see cref="StaticDiskDataSource"/> class.
		/// </summary>
		/// <param name="fileName">The name of the file to obtain data from.</param>
		public StaticDiskDataSource(string fileName)
		{
			fileName_ = fileName;
		}
		
		/// <summary>
		/// Gets a <see cref="Stream"/> for use reading entry data.  
		/// </summary>
		/// <returns>A <see cref="Stream"/> to use for reading entry data.</returns>
		public Stream GetSource()
		{
			// Each call opens a new read stream on the file, and the caller must close it.
			// File.OpenRead throws if the file does not exist.
			return File.OpenRead(fileName_);
		}
		
		string fileName_;
	}
	
	#region Simple Dynamic Data Sources

	/// <summary>
	/// Ignores the ZipEntry and reads the disk file given by the name argument.
	/// </summary>
	internal class DynamicDiskDataSource : IDynamicDataSource
	{
		/// <summary>
		/// Initialise a new instance of the DynamicDiskDataSource,
		/// </summary>
		public DynamicDiskDataSource()
		{
		}

		/// <summary>
		/// Return a <see cref="Stream"/> reading the file named by <paramref name="name"/>.
		/// </summary>
		/// <param name="entry">The <see cref="ZipEntry"/> to return a source for.</param>
		/// <param name="name">The fully qualified name of the entry.</param>
		/// <returns>Returns a stream opened for reading the named file, or null if no name is passed.</returns>
		public Stream GetSource(ZipEntry entry, string name)
		{
			Stream result = null;

			// Only null is screened and returns null. An empty name still reaches File.OpenRead,
			// which throws.
			if ( name != null ) {
				result = File.OpenRead(name);
			}

			return result;
		}
	}
	#endregion

	/// <summary>
	/// The abstract base class for <see cref="IArchiveStorage"/> implementations.
	/// </summary>
	public abstract class BaseArchiveStorage : IArchiveStorage
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="BaseArchiveStorage"/> class.
		/// </summary>
		/// <param name="updateMode">The <see cref="FileUpdateMode" /> to use.</param>
		public BaseArchiveStorage(FileUpdateMode updateMode)
		{
			// The update mode is fixed at construction because there is no setter. Derived classes
			// read it through UpdateMode.
			updateMode_ = updateMode;
		}
	
		/// <summary>
		/// Gets the <see cref="FileUpdateMode"/> to apply.
		/// </summary>
		public FileUpdateMode UpdateMode
		{
			get {	return updateMode_; }
		}
		
		/// <summary>
		/// When implemented in a derived class, gets the temporary output <see cref="Stream"/>
		/// </summary>
		/// <returns>Returns a <see cref="Stream"/> to use as temporary storage.</returns>
		public abstract Stream GetTemporaryOutput();
		
		/// <summary>
		/// When implemented in a derived class, converts the temporary <see cref="Stream"/> to its final form.
		/// </summary>
		/// <returns>
		/// Returns a <see cref="Stream"/> that can be used to read
		/// the final storage for the archive or null if no temporary storage stream is available.
		/// </returns>
		public abstract Stream ConvertTemporaryToFinal();
		
		/// <summary>
		/// When implemented in a derived class, get a temporary copy of the specified <see cref="Stream"/>.
		/// </summary>
		/// <param name="stream">The <see cref="Stream"/> to copy.</param>
		/// <returns>Returns a temporary output <see cref="Stream"/> that is a copy of the input.</returns>
		public abstract Stream MakeTemporaryCopy(Stream stream);
		
		/// <summary>
		/// When implemented in a derived class, open a <see cref="Stream"/> for direct update.
		/// </summary>
		/// <param name="stream">The current storage stream, or null if it doesnt exist.</param>
		/// <returns>Returns a <see cref="Stream"/> suitable for update.</returns>
		public abstract Stream OpenForDirectUpdate(Stream stream);
		
		/// <summary>
		/// When implemented in a derived class, disposes of this instance and releases resources.
		/// </summary>
		public abstract void Dispose();
		
		#region Instance Fields
		FileUpdateMode updateMode_;
		#endregion
	}
}
