/*
 * Defines the event-argument types and DiscLayout, a managed owner of a native disc-layout handle.
 * DiscLayout is created only through FromNative and registers a callback struct that routes native
 * progress, continue-write, file-complete and file-error notifications to its events. Most members
 * check disposal and then forward to native calls. Content, ContentOnDisc and Footer wrap native
 * DataFile handles on first access and cache the result. Dispose or the finalizer detaches the
 * callback, releases the handle and zeroes it, after which checked members throw
 * ObjectDisposedException.
 */
using System;

namespace SolteLin.Burner
{
    public class DiscLayoutProgressEventArgs : EventArgs
    {
        private int             current;
        private int             all;

        public int Current
        {
            get { return current; }
            internal set { current = value; }
        }

        public int All
        {
            get { return all; }
            set { all = value; }
        }
    }

    public class DiscLayoutContinueWriteEventArgs : EventArgs
    {
        /// <summary>
        /// Defaults to true, so writing continues unless a handler sets it to false.
        /// </summary>
        private bool            _continue = true;

        public bool Continue
        {
            get { return _continue; }
            set { _continue = value; }
        }
    }

    public class DiscLayoutFileEventArgs : EventArgs
    {
        public string SourcePath
        {
            get;
            internal set;
        }

        public string LayoutPath
        {
            get;
            internal set;
        }

    }

    public class DiscLayoutFileErrorEventArgs : EventArgs
    {
        public string SourcePath
        {
            get;
            internal set;
        }

        public string LayoutPath
        {
            get;
            internal set;
        }

        public ErrorInfo Error
        {
            get;
            internal set;
        }

    }


    /// <summary>
    /// Owns the native handle held in _nativeRef and releases it on Dispose or finalization.
    /// </summary>
    public class DiscLayout : IDisposable
    {

        private IntPtr                              _nativeRef;
        /// <summary>
        /// Keeps the callback delegates reachable while the native layout holds them. Dispose
        /// clears it only after DisposeNative has detached it from native code.
        /// </summary>
        private NativeAPI.DiscLayoutCallback        _nativeCallback;
        private Device                              _device;
        /// <summary>
        /// These three fields are cached DataFile wrappers filled on first property access;
        /// _layoutFooter is also replaced by SetFooter.
        /// </summary>
        private DataFile                            _layoutContent;
        private DataFile                            _contentOnDisc;
        private DataFile                            _layoutFooter;


        public event EventHandler<DiscLayoutProgressEventArgs> OnProgress;
        public event EventHandler<DiscLayoutContinueWriteEventArgs> OnContinueWrite;
        public event EventHandler<DiscLayoutFileErrorEventArgs> OnFileError;
        public event EventHandler<DiscLayoutFileEventArgs> OnFileComplete;



        /// <summary>
        /// Returns null for a zero handle, so callers get no wrapper around an empty reference.
        /// </summary>
        internal static DiscLayout FromNative(IntPtr nativeRef)
        {
            if (IntPtr.Zero != nativeRef) return new DiscLayout(nativeRef);
            return null;
        }
        #region private constructor & destructor

        private ErrorInfo   _errorInfo = new ErrorInfo();

        /// <summary>
        /// Takes ownership of the handle and attaches the callback immediately, so native
        /// notifications can reach the events from construction on.
        /// </summary>
        private DiscLayout(IntPtr nativeRef)
        {
            _nativeRef = nativeRef;

            _layoutContent = null;
            _contentOnDisc = null;
            _layoutFooter = null;

            _nativeCallback = new NativeAPI.DiscLayoutCallback();
            _nativeCallback.onContinueWrite = this.OnNativeContinueWrite;
            _nativeCallback.onFileCompleteWithPath = this.OnNativeFileCompleteWithPath;
            _nativeCallback.onFileErrorWithPath = this.OnNativeFileErrorWithPath;
            _nativeCallback.onProgress = this.OnNativeProgress;

            NativeAPI.DiscLayout_setCallback(_nativeRef, _nativeCallback);

        }

        /// <summary>
        /// Runs only if Dispose was not called, because Dispose suppresses finalization. It
        /// performs only the native cleanup.
        /// </summary>
        ~DiscLayout()
        {
            this.DisposeNative();
        }

        /// <summary>
        /// Disposal state is derived solely from _nativeRef being zero, so any assignment of zero
        /// through NativeRef also marks the object disposed.
        /// </summary>
        private bool isDisposed
        {
            get
            {
                if (IntPtr.Zero != _nativeRef) return false;
                return true;
            }
        }

        private void CheckDisposed()
        {
            if (isDisposed) throw new ObjectDisposedException(null);
        }


        /// <summary>
        /// Detaches the callback, releases the handle, then zeroes it. A second call returns early,
        /// so disposing twice releases only once.
        /// </summary>
        private void DisposeNative()
        {
            if (isDisposed) return;

            NativeAPI.DiscLayout_setCallback(_nativeRef, null);
            NativeAPI.DiscLayout_release(_nativeRef);
            _nativeRef = IntPtr.Zero;
        }

        public void Dispose()
        {
            this.DisposeNative();
            _nativeCallback = null;
            GC.SuppressFinalize(this);
        }

        #endregion 

        internal IntPtr NativeRef
        {
            get { return _nativeRef; }
            set { _nativeRef = value; }
        }


        /// <summary>
        /// The getter returns the cached managed Device rather than querying native code. The
        /// setter sends IntPtr.Zero for null.
        /// </summary>
        public Device Device
        {
            get
            {
                this.CheckDisposed();
                return _device;
            }
            set
            {
                this.CheckDisposed();
                NativeAPI.DiscLayout_setDevice(_nativeRef,(null == value)?IntPtr.Zero:value.NativeRef);
                _device = value;
            }
        }

        /// <summary>
        /// Fetched lazily. If native code returns zero, the cache stays null and the lookup is
        /// retried on the next access.
        /// </summary>
        public DataFile Content
        {
            get
            {
                this.CheckDisposed();
                if (_layoutContent == null)
                {
                    IntPtr nativeRef = NativeAPI.DiscLayout_content(_nativeRef);
                    if (IntPtr.Zero != nativeRef)
                    {
                        _layoutContent = DataFile.FromNative(nativeRef);
                    }
                }
                return _layoutContent;
            }
        }

        public DataFile ContentOnDisc
        {
            get
            {
                this.CheckDisposed();
                if (_contentOnDisc == null)
                {
                    IntPtr nativeRef = NativeAPI.DiscLayout_contentOnDisc(_nativeRef);
                    if (IntPtr.Zero != nativeRef)
                    {
                        _contentOnDisc = DataFile.FromNative(nativeRef);
                    }

                }
                return _contentOnDisc;
            }
        }

        public DataFile Footer
        {
            get
            {
                this.CheckDisposed();
                if (_layoutFooter == null)
                {
                    IntPtr nativeRef = NativeAPI.DiscLayout_footer(_nativeRef);
                    if (IntPtr.Zero != nativeRef)
                    {
                        _layoutFooter = DataFile.FromNative(nativeRef);
                    }
                }
                return _layoutFooter;
            }
        }

        /// <summary>
        /// Caches the managed footer, converts it to a temporary native DataFile and hands that to
        /// the layout. It then releases its own native reference. Passing null sends IntPtr.Zero
        /// and makes Footer return null until a later read finds a native footer.
        /// </summary>
        public void SetFooter(DataFile footer)
        {
            this.CheckDisposed();
            _layoutFooter = footer;
            IntPtr nativeRef = IntPtr.Zero;
            if (_layoutFooter != null)
            {
                nativeRef = _layoutFooter.ToNative();
            }
            NativeAPI.DiscLayout_setFooter( _nativeRef, nativeRef);
            if (IntPtr.Zero != nativeRef)
            {
                NativeAPI.DataFile_release(nativeRef);
            }
        }

        public string VolumeLabel
        {
            get
            {
                this.CheckDisposed();
                return NativeAPI.DiscLayout_volumeLabelString(_nativeRef);
            }
            set
            {
                this.CheckDisposed();
                NativeAPI.DiscLayout_setVolumeLabel(_nativeRef, value);
            }
        }

        public int SessionStartAddress
        {
            get
            {
                this.CheckDisposed();
                return NativeAPI.DiscLayout_sessionStartAddress(_nativeRef);
            }
            set
            {
                this.CheckDisposed();
                NativeAPI.DiscLayout_setSessionStartAddress(_nativeRef, value);
            }
        }

        public bool Open()
        {
            this.CheckDisposed();
            return NativeAPI.DiscLayout_open(_nativeRef);
        }

        public bool WriteContent()
        {
            this.CheckDisposed();
            return NativeAPI.DiscLayout_writeContent(_nativeRef);
        }

        public bool WriteFooter()
        {
            this.CheckDisposed();
            return NativeAPI.DiscLayout_writeFooter(_nativeRef);
        }

        public bool WriteFileSystem()
        {
            return WriteFileSystem(false);
        }

        /// <summary>
        /// The parameterless overload passes false for dismountVolume.
        /// </summary>
        public bool WriteFileSystem(bool dismountVolume)
        {
            this.CheckDisposed();
            return NativeAPI.DiscLayout_writeFileSystem(_nativeRef, dismountVolume);
        }

        public bool Close()
        {
            this.CheckDisposed();
            return NativeAPI.DiscLayout_close(_nativeRef);
        }

        public int ImageSize
        {
            get
            {
                this.CheckDisposed();
                return NativeAPI.DiscLayout_imageSize(_nativeRef);
            }
        }

        public int MediaFreeSpace
        {
            get
            {
                this.CheckDisposed();
                return NativeAPI.DiscLayout_mediaFreeSpace(_nativeRef);
            }
        }

        /// <summary>
        /// Refreshes and returns the same _errorInfo instance on each read. A reference obtained
        /// earlier changes when Error is read again.
        /// </summary>
        public ErrorInfo Error
        {
            get 
            {
                this.CheckDisposed();
                IntPtr nativeError = NativeAPI.DiscLayout_error(_nativeRef);
                _errorInfo.CopyFromNative(nativeError);
                return _errorInfo;
            }
        }

        private void OnNativeProgress(int dwPos, int dwAll, IntPtr context)
        {
            if (OnProgress != null)
            {
                DiscLayoutProgressEventArgs e = new DiscLayoutProgressEventArgs();

                e.Current =dwPos;
                e.All = dwAll;

                OnProgress.Invoke(this, e);
            }
        }

        /// <summary>
        /// Returns true when nobody is subscribed. Otherwise Continue, as left by the last handler
        /// on the shared args object, decides whether writing goes on.
        /// </summary>
        private bool OnNativeContinueWrite(IntPtr context)
        {
            if (OnContinueWrite != null)
            {
                DiscLayoutContinueWriteEventArgs e = new DiscLayoutContinueWriteEventArgs();

                OnContinueWrite.Invoke(this, e);

                return e.Continue;
            }
            return true;
        }

        /// <summary>
        /// The native error is copied into a new ErrorInfo only when there is a subscriber. Each
        /// event therefore carries its own error object.
        /// </summary>
        private void OnNativeFileErrorWithPath(string sourcePath, string layoutPath, IntPtr nativeError, IntPtr context)
        {
            if (OnFileError != null)
            {
                ErrorInfo errInfo = new ErrorInfo();
                errInfo.CopyFromNative(nativeError);

                DiscLayoutFileErrorEventArgs e = new DiscLayoutFileErrorEventArgs
                    {
                        SourcePath = sourcePath,
                        LayoutPath = layoutPath,
                        Error = errInfo
                    };

                OnFileError.Invoke(this, e);

            }
        }

        private void OnNativeFileCompleteWithPath(string sourcePath, string layoutPath, IntPtr context)
        {
            if (OnFileComplete != null)
            {

                DiscLayoutFileEventArgs e = new DiscLayoutFileEventArgs
                {
                    SourcePath = sourcePath,
                    LayoutPath = layoutPath
                };

                OnFileComplete.Invoke(this, e);
            }
        }

    }
}
