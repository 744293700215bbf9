using System;
using System.Collections.Generic;

namespace SolteLin.Burner
{
    /// <summary>
    /// A CD/DVD/BD drive opened through the engine; got from a DeviceEnumerator or an Engine.
    /// </summary>
    public class Device : IDisposable
    {
        /// <summary>
        /// Handle owned by this wrapper; IntPtr.Zero marks it as released.
        /// </summary>
        private IntPtr _nativeRef;
        private ErrorInfo _errorInfo = new ErrorInfo();

        /// <summary>
        /// Instances come only from FromNative.
        /// </summary>
        private Device()
        {
        }

        private bool isDisposed
        {
            get { return IntPtr.Zero == _nativeRef; }
        }

        private void CheckDisposed()
        {
            if (isDisposed)
                throw new ObjectDisposedException(null);
        }

        private void DisposeNative()
        {
            if (isDisposed)
                return;

            NativeAPI.Device_release(_nativeRef);
            _nativeRef = IntPtr.Zero;
        }

        /// <summary>
        /// Releases the native device.
        /// </summary>
        public void Dispose()
        {
            DisposeNative();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~Device()
        {
            DisposeNative();
        }

        internal IntPtr NativeRef
        {
            get { return _nativeRef; }
            set { _nativeRef = value; }
        }

        /// <summary>
        /// A zero handle gives null.
        /// </summary>
        internal static Device FromNative(IntPtr nativeDevice)
        {
            if (IntPtr.Zero == nativeDevice)
                return null;

            Device device = new Device();
            device.NativeRef = nativeDevice;
            return device;
        }

        /// <summary>
        /// Error of the last operation on this device.
        /// </summary>
        public ErrorInfo Error
        {
            get
            {
                CheckDisposed();
                _errorInfo.CopyFromNative(NativeAPI.Device_error(_nativeRef));
                return _errorInfo;
            }
        }

        /// <summary>
        /// System handle of the drive.
        /// </summary>
        public IntPtr Handle
        {
            get
            {
                CheckDisposed();
                return NativeAPI.Device_handle(_nativeRef);
            }
        }

        /// <summary>
        /// Drive letter the system gives the drive.
        /// </summary>
        public char DriveLetter
        {
            get
            {
                CheckDisposed();
                return NativeAPI.Device_driveLetter(_nativeRef);
            }
        }

        /// <summary>
        /// CD features of the drive.
        /// </summary>
        public CDFeatures CDFeatures
        {
            get
            {
                CheckDisposed();
                return new CDFeatures(NativeAPI.Device_cdFeatures(_nativeRef));
            }
        }

        /// <summary>
        /// DVD features of the drive.
        /// </summary>
        public DVDFeatures DVDFeatures
        {
            get
            {
                CheckDisposed();
                return new DVDFeatures(NativeAPI.Device_dvdFeatures(_nativeRef));
            }
        }

        /// <summary>
        /// BD features of the drive.
        /// </summary>
        public BDFeatures BDFeatures
        {
            get
            {
                CheckDisposed();
                return new BDFeatures(NativeAPI.Device_bdFeatures(_nativeRef));
            }
        }

        /// <summary>
        /// Reads the state of the disc in the drive.
        /// </summary>
        /// <returns>The disc information, or null if it could not be read.</returns>
        public DiscInfo ReadDiscInfo()
        {
            CheckDisposed();
            IntPtr nativeDiscInfo = NativeAPI.Device_readDiscInfo(_nativeRef);
            if (IntPtr.Zero == nativeDiscInfo)
                return null;

            // DiscInfo copies the values, so the native object is released right away.
            DiscInfo discInfo = new DiscInfo(nativeDiscInfo);
            NativeAPI.DiscInfo_release(nativeDiscInfo);
            return discInfo;
        }

        /// <summary>
        /// Address where a new session on the disc in the drive starts.
        /// </summary>
        public int NewSessionStartAddress
        {
            get
            {
                CheckDisposed();
                return NativeAPI.Device_newSessionStartAddress(_nativeRef);
            }
        }

        /// <summary>
        /// Write speed in KB per second.
        /// </summary>
        public int WriteSpeedKB
        {
            get
            {
                CheckDisposed();
                return NativeAPI.Device_writeSpeedKB(_nativeRef);
            }
            set
            {
                CheckDisposed();
                NativeAPI.Device_setWriteSpeedKB(_nativeRef, value);
            }
        }

        /// <summary>
        /// Write speeds the drive offers for the medium in it, in the order the drive lists them.
        /// </summary>
        public IList<SpeedDescriptor> GetWriteSpeeds()
        {
            CheckDisposed();
            List<SpeedDescriptor> speeds = new List<SpeedDescriptor>();
            IntPtr nativeSpeeds = NativeAPI.Device_writeSpeeds(_nativeRef);
            if (IntPtr.Zero == nativeSpeeds)
                return speeds;

            int count = NativeAPI.SpeedEnum_count(nativeSpeeds);
            for (int i = 0; i < count; i++)
            {
                speeds.Add(new SpeedDescriptor(NativeAPI.SpeedEnum_transferRateKB(nativeSpeeds, i)));
            }
            NativeAPI.SpeedEnum_release(nativeSpeeds);
            return speeds;
        }

        /// <summary>
        /// Reads the drive and medium state again.
        /// </summary>
        /// <returns><c>true</c> on success.</returns>
        public bool Refresh()
        {
            CheckDisposed();
            return NativeAPI.Device_refresh(_nativeRef);
        }

        /// <summary>
        /// Whether a medium is in the drive.
        /// </summary>
        public MediaReady MediaState
        {
            get
            {
                CheckDisposed();
                return NativeAPI.Device_mediaState(_nativeRef);
            }
        }

        /// <summary>
        /// Free space on the medium, in 2048-byte blocks.
        /// </summary>
        public long MediaFreeSpace
        {
            get
            {
                CheckDisposed();
                return NativeAPI.Device_mediaFreeSpace(_nativeRef);
            }
        }

        /// <summary>
        /// Result of the drive's unit-ready test: 0 when the drive is ready, else the drive's
        /// sense code.
        /// </summary>
        public int UnitReady
        {
            get
            {
                CheckDisposed();
                return NativeAPI.Device_unitReady(_nativeRef);
            }
        }

        /// <summary>
        /// Whether the medium is blank.
        /// </summary>
        public bool MediaIsBlank
        {
            get
            {
                CheckDisposed();
                return NativeAPI.Device_isMediaBlank(_nativeRef);
            }
        }

        /// <summary>
        /// Whether the medium is a CD.
        /// </summary>
        public bool MediaIsCD
        {
            get
            {
                CheckDisposed();
                return NativeAPI.Device_isMediaCD(_nativeRef);
            }
        }

        /// <summary>
        /// Whether the medium is a DVD.
        /// </summary>
        public bool MediaIsDVD
        {
            get
            {
                CheckDisposed();
                return NativeAPI.Device_isMediaDVD(_nativeRef);
            }
        }

        /// <summary>
        /// Whether the medium is a Blu-ray disc.
        /// </summary>
        public bool MediaIsBD
        {
            get
            {
                CheckDisposed();
                return NativeAPI.Device_isMediaBD(_nativeRef);
            }
        }

        /// <summary>
        /// Opens (<c>true</c>) or closes (<c>false</c>) the drive tray.
        /// </summary>
        /// <returns><c>true</c> on success.</returns>
        public bool Eject(bool eject)
        {
            CheckDisposed();
            return NativeAPI.Device_eject(_nativeRef, eject);
        }
    }
}
