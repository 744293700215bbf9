using System;

namespace SolteLin.Burner {
    /// <summary>
    /// Holds DVD+R manufacturer and media type ids and the product revision, with empty or zero
    /// values when no native data exists.
    /// </summary>
    public class DVDPlusMediaInfo {

        /// <summary>
        /// DVD+R 1st id.
        /// </summary>
        public string ManufacturerID { get; private set; }
        /// <summary>
        /// DVD+R media type indification.
        /// </summary>
        public string MediaTypeID { get; private set; }
        /// <summary>
        /// Revision of dvd+r.
        /// </summary>
        public int ProductRevision { get; private set; }

        /// <summary>
        /// Defaults of empty strings and a zero revision remain when the handle is zero.
        /// </summary>
        internal DVDPlusMediaInfo(IntPtr nativeDVDPlusMediaInfo) {                        
            ManufacturerID = String.Empty;
            MediaTypeID = String.Empty;
            ProductRevision = 0;
            CopyFromNative(nativeDVDPlusMediaInfo);
        }

        private void CopyFromNative(IntPtr nativeDVDPluMediaInfo) {
            if (IntPtr.Zero == nativeDVDPluMediaInfo) {
                // nothing to do.  values will 
                //  not be updated;
                return;
            }
            ManufacturerID = NativeAPI.DVDPlusMediaInfo_manufacturerIDString(nativeDVDPluMediaInfo);
            MediaTypeID = NativeAPI.DVDPlusMediaInfo_mediaTypeIDString(nativeDVDPluMediaInfo);
            ProductRevision = NativeAPI.DVDPlusMediaInfo_productRevision(nativeDVDPluMediaInfo);            
        }
    }
}
