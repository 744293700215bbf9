/*
 * Wraps a native DVD-minus media record in managed values. The constructor sets empty defaults,
 * then copies two manufacturer strings and fills a six-byte third ID buffer through the native
 * layer. A zero pointer leaves those defaults in place.
 */
using System;
using System.Runtime.InteropServices;

namespace SolteLin.Burner {
    public class DVDMinusMediaInfo {
        private const int ID3_PREF_SIZE = 6;

        /// <summary>
        /// DVD-R 1st id.
        /// </summary>
        public string ManufacturerID1 { get; private set; }

        /// <summary>
        /// DVD-R 2nd id.
        /// </summary>
        public string ManufacturerID2 { get; private set; }

        private byte[] _id3;

        /// <summary>
        /// DVD-R third id.
        /// </summary>
        public byte[] ManufacturerID3 { 
            get {
                return _id3;
            } 
        }
        
        internal DVDMinusMediaInfo(IntPtr nativeDVDMinusMediaInfo) {
            ManufacturerID1 = String.Empty;
            ManufacturerID2 = String.Empty;
            // ManufacturerID3 returns this same array, not a copy, so callers see the bytes the
            // native call writes into it.
            _id3 = new byte[ID3_PREF_SIZE];
            CopyFromNative(nativeDVDMinusMediaInfo);            
        }

        private void CopyFromNative(IntPtr nativeDVDMinusMediaInfo) {
            if (IntPtr.Zero == nativeDVDMinusMediaInfo) {
                // nothing to do.  values will 
                //  not be updated;
                return;
            }                    
            ManufacturerID1 = NativeAPI.DVDMinusMediaInfo_manufacturerID1String(nativeDVDMinusMediaInfo);
            ManufacturerID2 = NativeAPI.DVDMinusMediaInfo_manufacturerID2String(nativeDVDMinusMediaInfo);
            CopyBufferFromNative(nativeDVDMinusMediaInfo);
        }

        private void CopyBufferFromNative(IntPtr nativeDVDMinusMediaInfo) {
            if (IntPtr.Zero == nativeDVDMinusMediaInfo) {
                // nothing to do.  values will 
                //  not be updated;
                return;
            }

            // adjust array size for ID3
            if (ID3_PREF_SIZE != _id3.Length) {
                _id3 = new byte[ID3_PREF_SIZE];
            }

            // read ID3
            uint bufferSizeInBytes = (uint)_id3.Length; ;
            // A default GCHandle is not allocated, so the Free check below runs only when the
            // array was actually pinned.
            GCHandle objAddress = new GCHandle();
            if (0 < bufferSizeInBytes) {
                NativeAPI.BufferDataContainerC container = new NativeAPI.BufferDataContainerC();
                // Pinning stops the garbage collector from moving the array while the native call
                // writes through its raw address. The handle is freed right after that call.
                objAddress = GCHandle.Alloc(_id3, GCHandleType.Pinned);
                container.buffer = Marshal.UnsafeAddrOfPinnedArrayElement(_id3, 0);
                container.bufferSizeInBytes = bufferSizeInBytes;
                NativeAPI.DVDMinusMediaInfo_manufacturerID3(nativeDVDMinusMediaInfo, container);
            }
            if (objAddress.IsAllocated) {
                objAddress.Free();
            }
        }
    }
}
