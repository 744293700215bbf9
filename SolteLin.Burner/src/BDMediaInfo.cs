using System;

namespace SolteLin.Burner
{
	/// <summary>
	/// This class provides specific information for the current Blu-Ray media.
	/// </summary>
	public class BDMediaInfo
	{
		/// <summary>
		/// Manufacturer of the current disc.
		/// </summary>
		public string ManufacturerID { get; private set; }

		/// <summary>
		/// Media type.
		/// </summary>
		public string MediaTypeID { get; private set; }

		/// <summary>
		/// Revision of the current media.
		/// </summary>
		/// <value>An integer containing the revision of the current media.</value>
		public int ProductRevision { get; private set; }

		internal BDMediaInfo(IntPtr nativeBDMediaInfo)
		{
			// Empty strings, not null, are the defaults, so callers always get a string when the
			// native handle is zero.
			ManufacturerID = string.Empty;
			MediaTypeID = string.Empty;
			ProductRevision = 0;

			CopyFromNative(nativeBDMediaInfo);
		}

		private void CopyFromNative(IntPtr nativeBDMediaInfo)
		{
			// On a zero handle the empty defaults and revision 0 stay as they are.
			if (IntPtr.Zero == nativeBDMediaInfo) return;

			ManufacturerID = NativeAPI.BDMediaInfo_manufacturerIDString(nativeBDMediaInfo);
			MediaTypeID = NativeAPI.BDMediaInfo_mediaTypeIDString(nativeBDMediaInfo);
			ProductRevision = NativeAPI.BDMediaInfo_productRevision(nativeBDMediaInfo);
		}
	}
}
