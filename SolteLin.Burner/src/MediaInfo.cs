using System;

namespace SolteLin.Burner {
    /// <summary>
    /// Contains information about the present media (disc) in the drive.
    /// </summary>    
    /// <see cref="DiskInfo"/>
    public class MediaInfo {
        public bool DvdCssCppm { get; private set; }
        public bool DvdCprm { get; private set; }

        /// <summary>
        /// Returns DVD-specific information
        /// </summary>
        public DVDMediaInfo DVDInfo { get; private set; }

        /// <summary>
        /// Returns Blu-Ray-specific information
        /// </summary>
        public BDMediaInfo BDInfo { get; private set; }

        /// <summary>
        /// Both sub-objects and both copy-protection flags stay null or false when the native
        /// handle is zero.
        /// </summary>
        internal MediaInfo(IntPtr nativeMediaInfo) {
            DvdCssCppm = false;
            DvdCprm = false;
            BDInfo = null;
            DVDInfo = null;
            CopyFromNative(nativeMediaInfo);
        }

        private void CopyFromNative(IntPtr nativeMediaInfo) {
            if (IntPtr.Zero == nativeMediaInfo) {
                // nothing to do.  values will 
                //  not be updated;
                return;
            }

            // update BDInfo 
            IntPtr bdInfoPtr = NativeAPI.MediaInfo_bdInfo(nativeMediaInfo);
            // A BDInfo wrapper is created even when the native pointer is zero, so it is non-null
            // whenever the media handle is nonzero.
            BDInfo = new BDMediaInfo(bdInfoPtr);

            // update DVDInfo
            IntPtr dvdInfoPtr = NativeAPI.MediaInfo_dvdInfo(nativeMediaInfo);
            DVDInfo = new DVDMediaInfo(dvdInfoPtr);

            // get value for CPRM
            DvdCprm = NativeAPI.MediaInfo_isDVDCprm(nativeMediaInfo);
            // Both copy-protection flags are read straight from native code and are not derived
            // from DVDInfo.
            DvdCssCppm = NativeAPI.MediaInfo_isDVDCssCppm(nativeMediaInfo);
        }
    }
}
