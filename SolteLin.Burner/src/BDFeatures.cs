using System;
using System.Collections.Generic;

namespace SolteLin.Burner
{
	/// <summary>
	/// Logical BD transfer rate features.
	/// </summary>
	public class BDFeatures
	{
		private List<BDVersion> _bdreReadVersionList;
		private List<BDVersion> _bdrReadVersionList;
		private List<BDVersion> _bdromReadVersionList;
		private List<BDVersion> _bdreWriteVersionList;
		private List<BDVersion> _bdrWriteVersionList;

		/// <summary>
		/// Checks if BD-RE can be read.
		/// </summary>
		/// <value><c>true</c> if BD-RE can be read</value>
		public bool CanReadBDRE { get; private set; }

		/// <summary>
		/// Checks if BD-R can be read.
		/// </summary>
		/// <value><c>true</c> if BD-R can be read</value>
		public bool CanReadBDR { get; private set; }

		/// <summary>
		/// Checks if BD-ROM can be read.
		/// </summary>
		/// <value><c>true</c> if BD-ROM can be read</value>
		public bool CanReadBDROM { get; private set; }

		/// <summary>
		/// Checks if BD-RE can be written.
		/// </summary>
		/// <value><c>true</c> if BD-RE can be written</value>
		public bool CanWriteBDRE { get; private set; }

		/// <summary>
		/// Checks if BD-R can be written.
		/// </summary>
		/// <value><c>true</c> if BD-R can be written</value>
		public bool CanWriteBDR { get; private set; }

		/// <summary>
		/// Gets BD-RE versions that can be read.
		/// </summary>
		public IList<BDVersion> BDREReadVersion
		{
			// Read-only views over the internal lists, so callers cannot change what was copied
			// from native code.
			get { return _bdreReadVersionList.AsReadOnly(); }
		}

		/// <summary>
		/// Gets BD-R versions that can be read.
		/// </summary>
		public IList<BDVersion> BDRReadVersion
		{
			get { return _bdrReadVersionList.AsReadOnly(); }
		}

		/// <summary>
		/// Gets BD-ROM versions that can be read.
		/// </summary>
		public IList<BDVersion> BDROMReadVersion
		{
			get { return _bdromReadVersionList.AsReadOnly(); }
		}

		/// <summary>
		/// Gets BD-RE versions that can be written.
		/// </summary>
		public IList<BDVersion> BDREWriteVersion
		{
			get { return _bdreWriteVersionList.AsReadOnly(); }
		}

		/// <summary>
		/// Gets BD-R versions that can be written.
		/// </summary>
		public IList<BDVersion> BDRWriteVersion
		{
			get { return _bdrWriteVersionList.AsReadOnly(); }
		}

		/// <summary>
		/// Every list is created and every flag set to false first, so a zero native handle still
		/// gives an empty, usable object.
		/// </summary>
		internal BDFeatures(IntPtr nativeBDFeatures)
		{
			_bdreReadVersionList = new List<BDVersion>();
			_bdreWriteVersionList = new List<BDVersion>();
			_bdromReadVersionList = new List<BDVersion>();
			_bdrReadVersionList = new List<BDVersion>();
			_bdrWriteVersionList = new List<BDVersion>();
			CanReadBDR = false;
			CanReadBDRE = false;
			CanReadBDROM = false;
			CanWriteBDR = false;
			CanWriteBDRE = false;

			CopyFromNative(nativeBDFeatures);
		}

		private void CopyFromNative(IntPtr nativeBDFeatures)
		{
			// On a zero handle the defaults from the constructor stay as they are.
			if (IntPtr.Zero == nativeBDFeatures) return;

			CanReadBDR = NativeAPI.BDFeatures_canReadBDR(nativeBDFeatures);
			CanReadBDRE = NativeAPI.BDFeatures_canReadBDRE(nativeBDFeatures);
			CanReadBDROM = NativeAPI.BDFeatures_canReadBDRom(nativeBDFeatures);
			CanWriteBDR = NativeAPI.BDFeatures_canWriteBDR(nativeBDFeatures);
			CanWriteBDRE = NativeAPI.BDFeatures_canWriteBDRE(nativeBDFeatures);

			IntPtr nativeBDRE = NativeAPI.BDFeatures_bdreReadVersions(nativeBDFeatures);
			CopyFromVersionsNative(nativeBDRE, _bdreReadVersionList);

			IntPtr nativeBDR = NativeAPI.BDFeatures_bdrReadVersions(nativeBDFeatures);
			CopyFromVersionsNative(nativeBDR, _bdrReadVersionList);

			IntPtr nativeBDROM = NativeAPI.BDFeatures_bdromReadVersions(nativeBDFeatures);
			CopyFromVersionsNative(nativeBDROM, _bdromReadVersionList);

			IntPtr nativeWriteBDRE = NativeAPI.BDFeatures_bdreWriteVersions(nativeBDFeatures);
			CopyFromVersionsNative(nativeWriteBDRE, _bdreWriteVersionList);

			IntPtr nativeWriteBDR = NativeAPI.BDFeatures_bdrWriteVersions(nativeBDFeatures);
			CopyFromVersionsNative(nativeWriteBDR, _bdrWriteVersionList);
		}

		private void CopyFromVersionsNative(IntPtr nativeBDVersions, IList<BDVersion> list)
		{
			// The list is cleared before the zero check, so a missing native enum leaves it empty.
			list.Clear();
			if (IntPtr.Zero == nativeBDVersions) return;

			int count = NativeAPI.BDVersionEnum_count(nativeBDVersions);
			for (int i = 0; i < count; i++)
			{
				IntPtr nativeBDVersion = NativeAPI.BDVersionEnum_at(nativeBDVersions, i);
				// Null entries are skipped, so Count can be lower than the native count.
				if (IntPtr.Zero == nativeBDVersion) continue;

				list.Add(new BDVersion(nativeBDVersion));
			}
		}
	}
}
