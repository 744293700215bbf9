using System;
using System.IO;

namespace SolteLin.Burner
{
	/// <summary>
	/// An AudioInput class describes an audio track for burning.
	/// </summary>
	public class AudioInput : ICloneable
	{
		private int _startFrame;
		/// <summary>
		/// -1 is a sentinel, and EndFrame accepts it along with any non-negative value.
		/// </summary>
		private int _endFrame = -1;
		private int _fullLength = -1;
		private bool _forceMinTrackLength = true;

        /// <summary>
        /// The proxy is kept in a field so the callback passed to native code stays reachable; each
        /// ToNative call replaces it, so only the latest native copy keeps a live callback.
        /// </summary>
        private StreamProxy _streamProxy;

		/// <summary>
		/// The constructor of the class.
		/// </summary>
		public AudioInput()
		{
		}

		/// <summary>
		/// Implement ICloneable.
		/// </summary>
		/// <returns>Fully cloned <see cref="AudioInput"/> object.</returns>
		public virtual object Clone()
		{
			// FullLength is not copied, so the clone goes back to -1; Stream is shared by
			// reference, not duplicated.
			AudioInput retVal = new AudioInput();
			retVal.StartFrame = this.StartFrame;
			retVal.EndFrame = this.EndFrame;
			retVal.FilePath = this.FilePath;
			retVal.ForceMinTrackLength = this.ForceMinTrackLength;
			retVal.Storage = this.Storage;
			retVal.AudioFormat = this.AudioFormat;
            retVal.Stream = this.Stream;

			return retVal;
		}

		/// <summary>
		/// Position inside the track for starting playback.
		/// </summary>
		/// <value>Returns the starting position inside the audio track to start playback from.
		/// Can be modified.
		/// </value>
		public int StartFrame
		{
			get
			{
				return _startFrame;
			}
			set
			{
				// Negative values are ignored silently and the old value stays.
				if (value >= 0)
				{
					_startFrame = value;
				}
			}
		}

		/// <summary>
		/// Indicates the end position that will be used for playback.
		/// </summary>
		/// <value>Returns the last sector of the track that will be played when burning.</value>
		public int EndFrame
		{
			get
			{
				return _endFrame;
			}
			set
			{
				// Values below -1 are ignored silently; -1 is the sentinel kept by default.
				if (value >= -1)
				{
					_endFrame = value;
				}
			}
		}

		public int FullLength
		{
			get
			{
				return _fullLength;
			}
			set
			{
				// Accepts -1 or any non-negative value; others are ignored silently.
				if (value >= 0 || value == -1)
				{
					_fullLength = value;
				}
			}
		}

		/// <summary>
		/// Source track.
		/// </summary>
		/// <value>Returns the source file path.</value>
		/// <remarks>
		/// If <see cref="AudioInput.Storage"/> is <see cref="AudioStorageType.Memory"/> the source file should contain a RIFF header.
		/// <seealso cref="SolteLin.Burner.AudioInput.Storage"/>
		/// </remarks>
		public string FilePath { get; set; }

        /// <summary>
        /// Controls the audio track storage type.
        /// </summary>
        /// <value>Gets or sets the audio track storage type.</value>
        /// <remarks>Depending on the storage type, the source file can contain a RIFF header or not.
        /// If the value is <see cref="AudioStorageType.Buffer"/>, the source file must have a PCM header.
        /// If the value is <see cref="AudioStorageType.BinaryFile"/>, the source file must not have a PCM header.<br/>
        /// <table>
        /// <tr><td>Storage type</td><td>Source file</td></tr>
        /// <tr><td><see cref="AudioStorageType.Buffer"/></td><td>Contains PCM header</td></tr>
        /// <tr><td><see cref="AudioStorageType.BinaryFile"/></td><td>Only binary samples are allowed</td></tr>
        /// <tr><td><see cref="AudioStorageType.Memory"/></td><td>File path contains RIFF header</td></tr>
        /// <tr><td><see cref="AudioStorageType.Stream"/></td><td>Contains PCM header</td></tr>
        /// 
        /// </table>
        /// </remarks>
        public AudioStorageType Storage { get; set; }

        /// <summary>
        /// Stream that contains PCM audio source file.
        /// </summary>
        public System.IO.Stream Stream { get; set; }

		/// <summary>
		/// Specifies the PCM format of the source file.
		/// <para/>
		/// If the source file contains a RIFF header,
		/// PCM format is specified internally and this field should be set to null (Nothing).
		/// </summary>
        public PCMAudioFormat AudioFormat { get; set; }

		/// <summary>
		/// Forces the track length to be more than 4 seconds.
		/// </summary>
		/// <value>Set to <c>true</c> if track must be more than 4 seconds.</value>
		public bool ForceMinTrackLength
		{
			get { return _forceMinTrackLength; }
			set { _forceMinTrackLength = value; }
		}

		internal IntPtr ToNative()
		{
			IntPtr retVal = NativeAPI.CreateAudioInput();

			NativeAPI.AudioInput_setStartFrame(retVal, this.StartFrame);
			NativeAPI.AudioInput_setEndFrame(retVal, this.EndFrame);
		    NativeAPI.AudioInput_setFilePath(retVal, this.FilePath);
            NativeAPI.AudioInput_setFormat(retVal, this.AudioFormat);
            NativeAPI.AudioInput_setStorageType(retVal, this.Storage);
			NativeAPI.AudioInput_setForceMinTrackLength(retVal, this.ForceMinTrackLength);
			NativeAPI.AudioInput_setFullLength(retVal, this.FullLength);
            // With no stream, no stream callback is set and native code relies on FilePath and
            // Storage.
            if (this.Stream != null)
            {
                _streamProxy = new StreamProxy(this.Stream);
                NativeAPI.AudioInput_setStream(retVal, _streamProxy.NativeStreamCallback, IntPtr.Zero);
            }

			return retVal;
		}
	}
}
