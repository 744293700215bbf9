using System;

namespace SolteLin.Burner {
    public class EngineDeviceChangeEventArgs : EventArgs {
        public string DevicePath;
        public int DeviceIndex;
        public bool Arrival;
    }

    public class EngineMediaChangeEventArgs : EventArgs {
        public string DevicePath;
        public int DeviceIndex;
        public bool Arrival;
    }

    /// <summary>
    /// Owns one native engine handle; a zero handle marks the object as disposed.
    /// </summary>
    public class Engine : IDisposable{

        private IntPtr _nativeRef;
        
        /// <summary>
        /// Kept as a field so the delegates handed to native code stay reachable and are not
        /// collected while native code may call them.
        /// </summary>
        private NativeAPI.EngineCallbackC _nativeCallback;
        
        private ErrorInfo _errorInfo = new ErrorInfo();
        
        public Engine() {
            _nativeRef = NativeAPI.CreateEngine();
            // initialize the callbacks
            _nativeCallback = new NativeAPI.EngineCallbackC();
            // The delegates are bound to this instance, so native notifications are turned into
            // the managed events below.
            _nativeCallback.onDeviceChange = new NativeAPI.EngineCallback_onDeviceChange(OnNativeDeviceChange);
            _nativeCallback.onMediaChange = new NativeAPI.EngineCallback_onMediaChange(OnNativeMediaChange);
        }

        /// <summary>
        /// Disposal is tracked only through the handle, so setting NativeRef to zero also makes the
        /// object count as disposed.
        /// </summary>
        bool isDisposed { get { return IntPtr.Zero == _nativeRef; } }

        private void CheckDisposed() {
            if (isDisposed) throw new ObjectDisposedException(null);
        }

        private void DisposeNative() {
            // dispose native resource
            if (isDisposed) return;            
            // The native callback is cleared before release so that no notification reaches this
            // object after its handle is gone.
            NativeAPI.Engine_setCallback(_nativeRef, null);            
            NativeAPI.Engine_release(_nativeRef);
            // Zeroing the handle makes a second Dispose or the finalizer a no-op and makes
            // CheckDisposed throw.
            _nativeRef = IntPtr.Zero;
        }

        private void OnNativeDeviceChange(string devicePath, int deviceIndex, bool arrival, IntPtr context) {
            // The handler is copied to a local first so that a concurrent unsubscribe between the
            // null check and the call cannot cause a null invocation.
            EventHandler<EngineDeviceChangeEventArgs> handler = _onDeviceChange;
            if (null != handler) {
                EngineDeviceChangeEventArgs args = new EngineDeviceChangeEventArgs();
                args.Arrival = arrival;
                args.DeviceIndex = deviceIndex;
                args.DevicePath = devicePath;
                handler(this, args);
            }
        }

        private void OnNativeMediaChange(string devicePath, int deviceIndex, bool arrival, IntPtr context) {
            EventHandler<EngineMediaChangeEventArgs> handler = _onMediaChange;
            if (null != handler) {
                EngineMediaChangeEventArgs args = new EngineMediaChangeEventArgs();
                args.Arrival = arrival;
                args.DeviceIndex = deviceIndex;
                args.DevicePath = devicePath;
                handler(this, args);
            }
        }

        /// <summary>
        /// Releases the native engine once; later calls do nothing because DisposeNative checks the
        /// handle.
        /// </summary>
        public void Dispose() {
            DisposeNative();
            // detach callback
            _nativeCallback = null;
            // supress finalization
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Runs only when Dispose was not called and releases the native engine as a fallback.
        /// </summary>
        ~Engine() {
            DisposeNative();
        }
        #region Internals

        internal IntPtr NativeRef {
            get {
                return _nativeRef;
            }
            set {
                _nativeRef = value;
            }
        }        
        
        internal static Engine FromNative(IntPtr nativeEngine) {
            if(nativeEngine == IntPtr.Zero) return null;
            // The default constructor also creates a native engine, which is released here before
            // its handle is replaced.
            Engine engine = new Engine();
            NativeAPI.Engine_release(engine.NativeRef);
            engine.NativeRef = nativeEngine;
            return engine;
        }            

        #endregion

        #region Properties

        /// <summary>
        /// Access to the previously reported error           
        /// </summary>        
        public ErrorInfo Error {
            get {
                CheckDisposed();
                // The same ErrorInfo instance is reused on every read, so use Clone to keep a
                // value past the next access.
                IntPtr nativeError = NativeAPI.Engine_error(_nativeRef);
                _errorInfo.CopyFromNative(nativeError);
                return _errorInfo;
            }
        }

        #endregion

        #region General

        /// <summary>
        /// Initializes the Engine object instance.
        /// Initialization must be performed after creating an object instance and
        ///  before you can use the Engine object for any purpose.  
        /// </summary>
        /// <returns>
        /// <c>true<c/> if the operation succeded, otherwise <c>false</c> is returned.
        /// </returns>
        public bool Initialize() {
            CheckDisposed();
            return NativeAPI.Engine_initialize(_nativeRef);
        }

        /// <summary>
        /// Finalizes the object.  
        /// Follow initialize/finalize calls in pairs to make sure all
        /// underlying resources are properly allocated/deallocated.
        /// </summary>
        public void Shutdown() {
            CheckDisposed();
            NativeAPI.Engine_shutdown(_nativeRef);
        }

        #endregion

        #region Devices

        /// <summary>
        /// Creates a new device enumerator object.  Returned object may be used to obtain
        /// device list that is installed on the machine each engine
        /// instance is running on.
        ///<seealso cref="DeviceEnumerator"/>
        /// </summary>
        /// <returns>A new enumeratro or a <c>null</c> reference on failure.</returns>
        public DeviceEnumerator CreateDeviceEnumerator()
        {
            CheckDisposed();

            IntPtr nativeDevice = NativeAPI.Engine_createDeviceEnumerator(_nativeRef);
            // A null return means the native engine could not create an enumerator.
            if (IntPtr.Zero == nativeDevice) return null;
            return DeviceEnumerator.FromNative(nativeDevice);
        }

        public Device CreateDeviceFromHandle(IntPtr handle) {
            CheckDisposed();

            IntPtr nativeDevice = NativeAPI.Engine_createDeviceFromHandle(_nativeRef, handle);
            if (IntPtr.Zero == nativeDevice)
                return null;

            return Device.FromNative(nativeDevice);
        }

        event EventHandler<EngineDeviceChangeEventArgs> _onDeviceChange;
        /// <summary>
        /// Notifies the arrival or removal of device.  This event applies only to removable devices, such as
        /// CD/DVD drive and/or writer.  When event is fired you may retreive the path of corresponding
        /// device in the event parameters.  Instance with the given path may be obtained from the DeviceEnumerator.
        /// Before leaving this event handler instance must be released.
        /// <seealso cref="DeviceEnumerator"/>
        /// </summary>
        public event EventHandler<EngineDeviceChangeEventArgs> OnDeviceChange {
            add {
                // The native callback is registered only when the first subscriber to either event
                // arrives, because both events share one registration.
                if (_onDeviceChange == null && _onMediaChange == null)
                    NativeAPI.Engine_setCallback(_nativeRef, _nativeCallback);
                _onDeviceChange += value;
            }
            remove {
                _onDeviceChange -= value;
                // The native callback is removed only after both events have lost all subscribers.
                if (_onDeviceChange == null && _onMediaChange == null)
                    NativeAPI.Engine_setCallback(_nativeRef, null);
            }       
        }

        #endregion
        #region Media

        event EventHandler<EngineMediaChangeEventArgs> _onMediaChange;
        /// <summary>
        /// Notifies the arrival or removal of media.  This event applies only to removable devices, such as CD/DVD drive and/or writer.
        /// When event is fired you may retreive the path of corresponding device using parameters.
        /// Note:  This event has limited scope.  Unlike EngineDevceChange event, where you get a new/removed device - here you get
        ///  new or removed ready media (media must be inserted into tray and fully recognized by device 
        ///  prior firing the event); 
        /// </summary>
        public event EventHandler<EngineMediaChangeEventArgs> OnMediaChange {
            add {
                // Mirrors OnDeviceChange: the shared native registration is set only when neither
                // event had subscribers before.
                if (_onDeviceChange == null && _onMediaChange == null)
                    NativeAPI.Engine_setCallback(_nativeRef, _nativeCallback);
                _onMediaChange += value;
            }
            remove {
                _onMediaChange -= value;
                if (_onDeviceChange == null && _onMediaChange == null)
                    NativeAPI.Engine_setCallback(_nativeRef, null);
            }
        }

        #endregion

    }
}
