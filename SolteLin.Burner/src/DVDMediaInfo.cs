using System;

namespace SolteLin.Burner {
    /// <summary>
    /// Contains information about a DVD media (disc).
    /// Use this class to obtain details and technique features of a DVD media.
    /// </summary>
    public class DVDMediaInfo {           

        /// <summary>
        /// DVD+ specific information
        /// </summary>
        public DVDPlusMediaInfo PlusInfo { get; private set; }

        /// <summary>
        /// DVD- specific information
        /// </summary>
        public DVDMinusMediaInfo MinusInfo { get; private set; }

        /// <summary>
        /// Both sub-objects start as null and stay null when the native handle is zero, so callers
        /// must check PlusInfo and MinusInfo before use.
        /// </summary>
        internal DVDMediaInfo(IntPtr nativeDVDMediaInfo) {                        
            MinusInfo = null;
            PlusInfo = null;            
            CopyFromNative(nativeDVDMediaInfo);            
        }
                

        /// <summary>
        /// Sub-objects are built only when the handle is nonzero; their own constructors handle
        /// zero sub-handles by keeping empty defaults.
        /// </summary>
        private void CopyFromNative(IntPtr nativeDVDMediaInfo) {
            if (IntPtr.Zero == nativeDVDMediaInfo) {
                // nothing to do.  values will 
                //  not be updated;
                return;
            }

            // get DVDPlus info
            IntPtr plusInfoPtr = NativeAPI.DVDMediaInfo_plusInfo(nativeDVDMediaInfo);
            // A wrapper is created even if the native plus-info pointer is zero, giving empty
            // strings and a zero revision.
            PlusInfo = new DVDPlusMediaInfo(plusInfoPtr);

            // get DVDMinus info
            IntPtr minusInfoPtr = NativeAPI.DVDMediaInfo_minusInfo(nativeDVDMediaInfo);
            MinusInfo = new DVDMinusMediaInfo(minusInfoPtr);            
        }
    }
}
