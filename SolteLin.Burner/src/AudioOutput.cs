using System;

namespace SolteLin.Burner
{
	/// <summary>
	/// Describes an audio track from a CD
	/// </summary>
	public class AudioOutput
	{
        private StreamProxy _streamProxy;

		/// <summary>
		/// AudioOutput constructor
		/// </summary>
		public AudioOutput()
		{
		}

		/// <summary>
		/// Creates a shallow copy of the object
		/// </summary>
		/// <returns>Cloned <see cref="AudioOutput"/> object</returns>
		public virtual object Clone()
		{
			// Shallow copy: the clone shares the Stream and the same StreamProxy reference until
			// its own ToNative replaces it.
			return this.MemberwiseClone();
		}

		/// <summary>
		/// Destination to save track data.
		/// </summary>
		/// <value>Gets or sets track destination.</value>
		public string FilePath { get; set; }

		/// <summary>
		/// Storage type to save track data.
		/// </summary>
		/// <value>Gets or sets storage type.</value>
        public AudioStorageType Storage { get; set; }

		/// <summary>
		/// Stream to save track.
		/// </summary>
        public System.IO.Stream Stream { get; set; }

		internal IntPtr ToNative()
		{
			IntPtr retVal = NativeAPI.CreateAudioOutput();

			NativeAPI.AudioOutput_setFilePath(retVal, this.FilePath);
			NativeAPI.AudioOutput_setStorageType(retVal, this.Storage);

			if (this.Stream != null)
			{
                // Stored in a field so the callback stays reachable while native code writes; a
                // later ToNative call replaces it.
                _streamProxy = new StreamProxy(this.Stream);
                NativeAPI.AudioOutput_setStream(retVal, _streamProxy.NativeStreamCallback, IntPtr.Zero);
			}

			return retVal;
		}
	}
}
