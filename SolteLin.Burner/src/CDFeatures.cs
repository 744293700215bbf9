using System;

namespace SolteLin.Burner
{
    /// <summary>
    /// CD features the drive supports, read once from the native features object.
    /// </summary>
    public class CDFeatures
    {
        /// <summary>
        /// Boolean value to test if the device can write CD-RW disc.
        /// </summary>
        public bool CanWriteCDRW { get; private set; }

        /// <summary>
        /// A zero handle leaves every feature false.
        /// </summary>
        internal CDFeatures(IntPtr nativeCDFeatures)
        {
            CanWriteCDRW = false;
            if (IntPtr.Zero == nativeCDFeatures) return;
            CanWriteCDRW = NativeAPI.CDFeatures_canWriteCDRW(nativeCDFeatures);
        }
    }
}
