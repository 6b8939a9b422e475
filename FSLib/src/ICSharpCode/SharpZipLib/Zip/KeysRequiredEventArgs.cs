using System;

namespace ICSharpCode.SharpZipLib.Zip
{
	/// <summary>
	/// Arguments used when the keys for a file are required.
	/// </summary>
	public class KeysRequiredEventArgs : EventArgs
	{
		/// <summary>
		/// The file for which keys are required.
		/// </summary>
		private string fileName;

		/// <summary>
		/// The key value returned to the caller.
		/// </summary>
		private byte[] key;

		/// <summary>
		/// Initialise a new instance of <see cref="KeysRequiredEventArgs"/>
		/// </summary>
		/// <param name="name">The file name for which keys are required.</param>
		public KeysRequiredEventArgs(string name)
		{
			// Key stays null until a handler supplies one.
			fileName = name;
		}

		/// <summary>
		/// Initialise a new instance of <see cref="KeysRequiredEventArgs"/>
		/// </summary>
		/// <param name="name">The name of the file for which keys are required.</param>
		/// <param name="keyValue">The current key value.</param>
		public KeysRequiredEventArgs(string name, byte[] keyValue)
		{
			fileName = name;
			// The array reference is stored as given, so changes the caller makes to it later show
			// through Key.
			key = keyValue;
		}

		/// <summary>
		/// Gets the name of the file for which keys are required.
		/// </summary>
		public string FileName {
			get { return fileName; }
		}

		/// <summary>
		/// Gets or sets the key value
		/// </summary>
		public byte[] Key {
			// A handler sets Key to hand the key back; the code that raised the event reads it
			// after the handlers return.
			get { return key; }
			set { key = value; }
		}
    }
}
