using System;

namespace SolteLin.Burner
{
	/// <summary>
	/// Class representing a BD media type/version pair.
	/// </summary>
	public class BDVersion
	{
		/// <summary>
		/// The media class.
		/// </summary>
		/// <value>An integer containing the media class.</value>
		public int MediaClass { get; private set; }

		/// <summary>
		/// The media version.
		/// </summary>
		/// <value>An integer containing the media version</value>
		public int MediaVersion { get; private set; }

		internal BDVersion(IntPtr nativeBDVersion)
		{
			CopyFromNative(nativeBDVersion);
		}

		private void CopyFromNative(IntPtr nativeBDVersion)
		{
			// On a zero handle both values stay at the int default of 0.
			if (IntPtr.Zero == nativeBDVersion) return;

			MediaClass = NativeAPI.BDVersion_mediaClass(nativeBDVersion);
			MediaVersion = NativeAPI.BDVersion_mediaVersion(nativeBDVersion);
		}
	}
}
