using System;

namespace SolteLin.Burner {
    /// <summary>
    /// Represents all available DVD features that the drive may 
    /// support.  Test features by reading properties in this object.  
    /// </summary> 
    public class DVDFeatures {               
        /// <summary>
        /// Boolean value to test if the device can read DVD-RW (DVD Minus Rewritable) disc.
        /// </summary>
        public bool CanReadDVDMinusRW { get; private set; }
        /// <summary>
        /// Boolean value to test if the device can write DVD-RW (DVD Minus Rewritable) disc.
        /// </summary>
        public bool CanWriteDVDMinusRW { get; private set; }
        /// <summary>
        /// Boolean value to test if the device can read DVD-R (DVD Minus R) disc.
        /// </summary>
        public bool CanReadDVDMinusR { get; private set; }
        /// <summary>
        /// Boolean value to test if the device can write DVD-R (DVD Minus R) disc.
        /// </summary>
        public bool CanWriteDVDMinusR { get; private set; }
        /// <summary>
        /// Boolean value to test if the device can read DVD-ROM disc.
        /// </summary>
        public bool CanReadDVDROM { get; private set; }       
        /// <summary>
        /// Boolean value to test if the device can read DVD-R DL (DVD Minus R doubled layer) disc.
        /// </summary>
        public bool CanReadDVDMinusRDL { get; private set; }
        /// <summary>
        /// Boolean value to test if the devic can write DVD-R DL (DVD Minus R doubled layer) disc.
        /// </summary>
        public bool CanWriteDVDMinusRDL { get; private set; }
        /// <summary>
        /// Boolean value to test if the device can read DVD+RW (DVD Plus Rewritable) disc.
        /// </summary>
        public bool CanReadDVDPlusRW { get; private set; }
        /// <summary>
        /// Boolean value to test if the device can write DVD+RW (DVD Plus Rewritable) disc.
        /// </summary>
        public bool CanWriteDVDPlusRW { get; private set; }
        /// <summary>
        /// Boolean value to test if the device can read DVD+R (DVD Plus R) disc.
        /// </summary>
        public bool CanReadDVDPlusR { get; private set; }
        /// <summary>
        /// Boolean value to test if the device can write DVD+R (DVD Plus R) disc.
        /// </summary>
        public bool CanWriteDVDPlusR { get; private set; }
        /// <summary>
        /// Boolean value to test if the device can read DVD+R DL (DVD Plus R double layered) disc.
        /// </summary>
        public bool CanReadDVDPlusRDL { get; private set; }
        /// <summary>
        /// Boolean value to test if the device can write DVD+R DL (DVD Plus R double layered) disc.
        /// </summary>
        public bool CanWriteDVDPlusRDL { get; private set; }
        
        /// <summary>
        /// Boolean value to test if the device can read DVD-RAM (DVD Rewritable) disc.
        /// </summary>
        public bool CanReadDVDRam { get; private set; }
        /// <summary>
        /// Boolean value to test if the device can write DVD-RAM (DVD Rewritable) disc.
        /// </summary>
        public bool CanWriteDVDRam { get; private set; }

        /// <summary>
        /// Takes a native features handle; IntPtr.Zero is accepted and yields an object with every
        /// capability reported as false.
        /// </summary>
        internal DVDFeatures(IntPtr nativeDVDFeatures) {
            // set all features to default to FALSE
            CanReadDVDMinusR = false;
            // Every flag is cleared before the native copy so that a zero handle, which makes
            // CopyFromNative return early, leaves all features false.
            CanReadDVDMinusRDL = false;
            CanReadDVDMinusRW = false;
            CanReadDVDPlusR = false;
            CanReadDVDPlusRDL = false;
            CanReadDVDPlusRW = false;
            CanReadDVDRam = false;
            CanReadDVDROM = false;
            CanWriteDVDMinusR = false;
            CanWriteDVDMinusRDL = false;
            CanWriteDVDMinusRW = false;
            CanWriteDVDPlusR = false;
            CanWriteDVDPlusRDL = false;
            CanWriteDVDPlusRW = false;
            CanWriteDVDRam = false;

            // download the values from the native object.
            CopyFromNative(nativeDVDFeatures);
        }              

        /// <summary>
        /// Reads each capability once from the native object; the managed values are a snapshot and
        /// are not refreshed later.
        /// </summary>
        private void CopyFromNative(IntPtr nativeDVDFeatures)
        {            
            // A zero handle means no native data is available, so the defaults set by the
            // constructor stay in place.
            if (IntPtr.Zero == nativeDVDFeatures) {
                // nothing to do.  values will 
                //  not be updated;
                return;
            }

            // Each flag comes from its own native getter, so a flag with no matching call here
            // keeps its false default.
            CanReadDVDMinusR      = NativeAPI.DVDFeatures_canReadDVDMinusR(nativeDVDFeatures);
            CanReadDVDMinusRDL    = NativeAPI.DVDFeatures_canReadDVDMinusRDL(nativeDVDFeatures);
            CanReadDVDMinusRW     = NativeAPI.DVDFeatures_canReadDVDMinusRW(nativeDVDFeatures);
            CanReadDVDPlusR       = NativeAPI.DVDFeatures_canReadDVDPlusR(nativeDVDFeatures);
            CanReadDVDPlusRDL     = NativeAPI.DVDFeatures_canReadDVDPlusRDL(nativeDVDFeatures);
            CanReadDVDPlusRW      = NativeAPI.DVDFeatures_canReadDVDPlusRW(nativeDVDFeatures);
            CanReadDVDRam         = NativeAPI.DVDFeatures_canReadDVDRam(nativeDVDFeatures);
            // The native getter is spelled canReadDVDRom while the property is CanReadDVDROM; keep
            // both names in step if either is renamed.
            CanReadDVDROM         = NativeAPI.DVDFeatures_canReadDVDRom(nativeDVDFeatures);
            CanWriteDVDMinusR     = NativeAPI.DVDFeatures_canWriteDVDMinusR(nativeDVDFeatures);
            CanWriteDVDMinusRDL   = NativeAPI.DVDFeatures_canWriteDVDMinusRDL(nativeDVDFeatures);
            CanWriteDVDMinusRW    = NativeAPI.DVDFeatures_canWriteDVDMinusRW(nativeDVDFeatures);
            CanWriteDVDPlusR      = NativeAPI.DVDFeatures_canWriteDVDPlusR(nativeDVDFeatures);
            CanWriteDVDPlusRDL    = NativeAPI.DVDFeatures_canWriteDVDPlusRDL(nativeDVDFeatures);
            CanWriteDVDPlusRW     = NativeAPI.DVDFeatures_canWriteDVDPlusRW(nativeDVDFeatures);
            CanWriteDVDRam        = NativeAPI.DVDFeatures_canWriteDVDRam(nativeDVDFeatures);
        }
    }
}
