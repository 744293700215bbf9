using System;

namespace SolteLin.Burner
{
    /// <summary>
    /// Device enumerator, used to get the devices available on a system
    /// </summary>
    public class DeviceEnumerator : IDisposable
    {
        /// <summary>
        /// Handle owned by this wrapper; IntPtr.Zero marks it as released, and every public member
        /// checks that first.
        /// </summary>
        private IntPtr _nativeRef;
        /// <summary>
        /// One ErrorInfo is reused, so each read of Error overwrites what an earlier read returned.
        /// </summary>
        private ErrorInfo _errorInfo = new ErrorInfo();

        /// <summary>
        /// Instances come only from FromNative, so a wrapper never exists without a handle.
        /// </summary>
        private DeviceEnumerator()
        {
        }

        private bool isDisposed
        {
            get
            {
                if (IntPtr.Zero == _nativeRef)
                    return true;
                return false;
            }
        }

        private void CheckDisposed()
        {
            if (isDisposed)
                throw new ObjectDisposedException(null);
        }

        /// <summary>
        /// Safe to call more than once: the handle is released once and then zeroed, so a later
        /// Dispose or the finalizer does nothing.
        /// </summary>
        private void DisposeNative()
        {
            if (isDisposed)
                return;

            NativeAPI.DeviceEnum_release(_nativeRef);
            _nativeRef = IntPtr.Zero;
        }

        /// <summary>
        /// Dispose method for IDisposable interface
        /// </summary>
        public void Dispose()
        {
            DisposeNative();
            // The handle is already released, so the finalizer has nothing left to do.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~DeviceEnumerator()
        {
            // Runs only when Dispose was not called, and releases the handle on the finalizer
            // thread.
            DisposeNative();
        }

        internal IntPtr NativeRef
        {
            get { return _nativeRef; }
            set { _nativeRef = value; }
        }

        /// <summary>
        /// A zero handle gives null instead of a wrapper that would already count as disposed.
        /// </summary>
        internal static DeviceEnumerator FromNative(IntPtr nativeDeviceEnumerator)
        {
            if (nativeDeviceEnumerator == IntPtr.Zero)
                return null;

            DeviceEnumerator deviceEnumerator = new DeviceEnumerator();

            deviceEnumerator.NativeRef = nativeDeviceEnumerator;

            return deviceEnumerator;
        }

        /// <summary>
        /// Retrieve error info of the last operation 
        /// </summary>
        public ErrorInfo Error
        {
            get
            {
                CheckDisposed();

                // Reflects only the last native call on this enumerator, so read it right after
                // the call that failed.
                IntPtr pError = NativeAPI.DeviceEnum_error(_nativeRef);
                _errorInfo.CopyFromNative(pError);

                return _errorInfo;
            }
        }

        /// <summary>
        /// Number of devices in the system
        /// </summary>
        public int Count
        {
            get
            {
                CheckDisposed();
                return NativeAPI.DeviceEnum_count(_nativeRef);
            }
        }

        /// <summary>
        /// Creates the device with the specified index
        /// </summary>
        /// <param name="index">Device index</param>
        /// <returns>newly created Device object, or null if index is out of bounds</returns>
        public Device CreateDevice(int index)
        {
            // Opens the device without exclusive access.
            return CreateDevice(index, false);
        }

        /// <summary>
        /// Creates the device with the specified index
        /// </summary>
        /// <param name="index">Device index</param>
        /// <param name="exclusiveAccess">Device exclusive rights</param>
        /// <returns>newly created Device object, or null if index is out of bounds</returns>
        public Device CreateDevice(int index, Boolean exclusiveAccess)
        {
            CheckDisposed();

            // A zero handle means the index was out of range or the device could not be opened;
            // both give null.
            IntPtr pNativeDevice = NativeAPI.DeviceEnum_createDevice(_nativeRef, index, exclusiveAccess);

            if (IntPtr.Zero == pNativeDevice)
                return null;

            return Device.FromNative(pNativeDevice);
        }

        /// <summary>
        /// Gets or sets the caller's name.
        /// </summary>
        public String CallerName
        {
            get
            {
                CheckDisposed();
                return NativeAPI.DeviceEnum_callerNameString(_nativeRef);
            }
            set
            {
                CheckDisposed();
                NativeAPI.DeviceEnum_setCallerName(_nativeRef, value);
            }
        }

        /// <summary>
        /// Retrieves a device based on its 'logical unit number'-path, which can be found in Device.Path
        /// </summary>
        public Device CreateDeviceFromSystemPath(String systemPath)
        {
            // Opens the device without exclusive access.
            return CreateDeviceFromSystemPath(systemPath, false);
        }


        /// <summary>
        /// Retrieve a device based on its 'logical unit number'-path, which can be found in Device.Path
        /// </summary>
        /// <param name="systemPath">Device system path</param>
        /// <param name="exclusiveAccess">Device exclusive rights</param>
        /// <returns>newly created Device object, or null if the path is not found</returns>
        public Device CreateDeviceFromSystemPath(String systemPath, Boolean exclusiveAccess)
        {
            CheckDisposed();

            // A path that matches no device gives a zero handle, and the method returns null.
            IntPtr pNativeDevice = NativeAPI.DeviceEnum_createDeviceFromSystemPath(_nativeRef, systemPath, exclusiveAccess);

            if (IntPtr.Zero == pNativeDevice)
                return null;

            return Device.FromNative(pNativeDevice);
        }
    }
}
