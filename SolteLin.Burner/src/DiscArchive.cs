using System;

namespace SolteLin.Burner
{
    /// <summary>
    /// DiscArchiveRequestRenameEventArgs class used in dotNet events, for renaming a file
    /// </summary>
    public class DiscArchiveRequestRenameEventArgs : EventArgs
    {
        /// <summary>
        /// If set to true, file was renamed, otherwise, if set to false, 
        /// the original file name will be used.
        /// </summary>
        public Boolean RenameApproved { get; set; }

        /// <summary>
        /// Original path of the file
        /// </summary>
        public String OriginalLayoutPath { get; internal set; }

        /// <summary>
        /// File path as it appears on the CD
        /// </summary>
        public String NewLayoutPath { get; internal set; }

        internal DiscArchiveRequestRenameEventArgs(String originalLayoutPath, String newLayoutPath)
        {
            // Renames are approved by default, so a handler that leaves this alone accepts the new
            // name.
            RenameApproved = true;
            OriginalLayoutPath = originalLayoutPath;
            NewLayoutPath = newLayoutPath;
        }
    }

    /// <summary>
    /// DiscArchiveFileErrorEventArgs class used in dotNet events to notify that a file caused some errors
    /// </summary>
    public class DiscArchiveFileErrorEventArgs : EventArgs
    {
        /// <summary>
        /// Absolute path on the file system
        /// </summary>
        public String SourcePath { get; internal set; }

        /// <summary>
        /// Relative path inside the layout
        /// </summary>
        public String LayoutPath { get; internal set; }

        /// <summary>
        /// Error returned while adding the file to the data layout
        /// </summary>
        public ErrorInfo Error { get; internal set; }

    }

    /// <summary>
    /// DiscArchiveFooterSizeEventArgs class used in dotNet events to resize the footer automatically
    /// </summary>
    public class DiscArchiveFooterSizeEventArgs : EventArgs
    {
        /// <summary>
        /// The newly calculated footer size based on archive demands.
        /// </summary>
        public long Size { get; set; }

        internal DiscArchiveFooterSizeEventArgs()
        {
            // Stays -1 when a handler does not set Size, and that value is passed back to the
            // native engine unchanged.
            Size = -1;
        }
    }

    /// <summary>
    /// DiscArchiveAddFileToLayoutEventArgs class used in dotNet events to notify
    /// </summary>
    public class DiscArchiveAddFileToLayoutEventArgs : EventArgs
    {
        /// <summary>
        /// DataFile to be added the layout
        /// </summary>
        public DataFile File { get; internal set; }

        /// <summary>
        /// Maximum footer increment allowed, in sectors
        /// </summary>
        public long MaxFooterIncrement { get; internal set; }

        /// <summary>
        /// If set to true, the file was added to the layout
        /// </summary>
        public Boolean AddApproved { get; set; }

        internal
        DiscArchiveAddFileToLayoutEventArgs(DataFile dataFile, long maxIncrement)
        {
            // Adding is approved by default; a handler must set AddApproved to false to keep the
            // file out.
            AddApproved = true;
            MaxFooterIncrement = maxIncrement;
            File = dataFile;
        }
    }
    
    /// <summary>
    /// DiscArchive class, holds the data which will be added a layout
    /// </summary>
    public class DiscArchive
    {
        private IntPtr _nativeRef;
        /// <summary>
        /// Kept in fields so the delegates stay reachable while native code may still call them; if
        /// they were collected, those calls would fail.
        /// </summary>
        private NativeAPI.DiscArchiveCallback _nativeCallback;
        private NativeAPI.DiscArchiveFooterPolicy _nativeFooterPolicy;

        private DataFile _archiveContent;
        private DataFile _archiveFooter;

        /// <summary>
        /// Rename event, called when a file is about to be renamed prior to appearing on the CD.
        /// </summary>
        public event EventHandler<DiscArchiveRequestRenameEventArgs> OnRequestRename;

        /// <summary>
        /// Source file error event, called when a source file error occours.
        /// </summary>
        public event EventHandler<DiscArchiveFileErrorEventArgs> OnSourceFileError;

        /// <summary>
        /// Add file to layout event, called when a file is about to be added
        /// </summary>
        public event EventHandler<DiscArchiveAddFileToLayoutEventArgs> OnAddFileToLayout;

        /// <summary>
        /// Footer size event, called at the end of ISO creation process
        /// </summary>
        public event EventHandler<DiscArchiveFooterSizeEventArgs> OnFooterSize;

        private ErrorInfo _errorInfo = new ErrorInfo();

        /// <summary>
        /// Creates a new DiscArchive instance
        /// </summary>
        public DiscArchive()
        {
            // The native archive is created at construction, so Dispose or the finalizer must
            // release it.
            _nativeRef = NativeAPI.CreateDiscArchive();
            _archiveContent = null;
            _archiveFooter = null;

            _nativeCallback = new NativeAPI.DiscArchiveCallback();
            _nativeCallback.onRequestRename = new NativeAPI.DiscArchiveCallback_onRequestRename(OnNativeRequestRename);
            _nativeCallback.onSourceFileErrorWithPath = new NativeAPI.DiscArchiveCallback_onSourceFileErrorWithPath(OnNativeSourceFileErrorWithPath);
            
            // The footer policy delegates are built and kept here, and registered below with the
            // callback struct.
            _nativeFooterPolicy = new NativeAPI.DiscArchiveFooterPolicy();
            _nativeFooterPolicy.add = new NativeAPI.DiscArchiveFooterPolicy_add(OnNativeAddFileToLayout);
            _nativeFooterPolicy.size = new NativeAPI.DiscArchiveFooterPolicy_size(OnNativeFooterSize);

            NativeAPI.DiscArchive_setCallback(_nativeRef, _nativeCallback);
            NativeAPI.DiscArchive_setFooterPolicy(_nativeRef, _nativeFooterPolicy);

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
        /// The callback and the footer policy are cleared before release so native code cannot
        /// call into this object during or after teardown.
        /// </summary>
        private void DisposeNative()
        {
            if (isDisposed)
                return;
            

            NativeAPI.DiscArchive_setCallback(_nativeRef, null);
            NativeAPI.DiscArchive_setFooterPolicy(_nativeRef, null);
            NativeAPI.DiscArchive_release(_nativeRef);
            _nativeRef = IntPtr.Zero;
        }

        /// <summary>
        /// Releases the native archive object
        /// </summary>
        public void Dispose()
        {
            DisposeNative();
            // The delegates are dropped only after the native side has stopped holding them.
            _nativeCallback = null;
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~DiscArchive()
        {
            // Runs only when Dispose was not called.
            DisposeNative();
        }

        internal IntPtr NativeRef
        {
            get { return _nativeRef; }
            set { _nativeRef = value; }
        }

        /// <summary>
        /// Content of the disc (the part that can be updated)
        /// </summary>
        public DataFile Content
        {
            get
            {
                CheckDisposed();
                return _archiveContent;
            }
            set
            {
                CheckDisposed();
                // The managed tree is kept for rename lookups; the native side gets its own copy,
                // made by ToNative.
                _archiveContent = value;
                IntPtr pDataFile = IntPtr.Zero;
                if (_archiveContent != null)
                    pDataFile = _archiveContent.ToNative();

                // A zero pointer clears the content on the native side.
                NativeAPI.DiscArchive_setContent(_nativeRef, pDataFile);
                
                //Dispose the file handle
                if ( IntPtr.Zero != pDataFile )
                    NativeAPI.DataFile_release(pDataFile);
            }
        }

        /// <summary>
        /// Footer of the disc
        /// </summary>
        public DataFile Footer
        {
            get
            {
                CheckDisposed();
                return _archiveFooter;
            }
            set
            {
                CheckDisposed();
                // Kept so that renames can be looked up in the footer before the content.
                _archiveFooter = value;
                IntPtr pFooter = IntPtr.Zero;
                if (_archiveFooter != null)
                    pFooter = _archiveFooter.ToNative();

                NativeAPI.DiscArchive_setFooter(_nativeRef, pFooter);

                //Dispose the file handle
                if (IntPtr.Zero != pFooter)
                    NativeAPI.DataFile_release(pFooter);
            }
        }

        /// <summary>
        /// Prepares the archive for the burn operation, must be called before CreateLayout
        /// </summary>
        /// <returns>true if archive can be burned</returns>
        public Boolean PrepareArchive()
        {
            CheckDisposed();
            return NativeAPI.DiscArchive_prepareArchive(_nativeRef);
        }

        /// <summary>
        /// Can be used during multidisc burn operations, if there's still content to burn
        /// </summary>
        public Boolean HasNextDisc
        {
            get
            {
                CheckDisposed();
                return NativeAPI.DiscArchive_hasNextDisc(_nativeRef);
            }
        }


        /// <summary>
        /// Prepare a layout on a blank medium, so that the archive can be burned
        /// </summary>
        /// <param name="device">Device</param>
        /// <param name="keepExistingContent">If set to yes, will keep existing data
        /// which is already burned on the medium</param>
        /// <returns>the prepared disc layout</returns>
        public DiscLayout PrepareLayout(Device device, Boolean keepExistingContent)
        {
            CheckDisposed();

            IntPtr pDevice = IntPtr.Zero;

            if (device != null)
                pDevice = device.NativeRef;

            // A null device becomes a zero handle, and the native call decides what that means.
            IntPtr pLayout = NativeAPI.DiscArchive_prepareLayout(_nativeRef, pDevice, keepExistingContent);

            DiscLayout layout = DiscLayout.FromNative(pLayout);

            return layout;
        }

        /// <summary>
        /// Commits a layout to disc
        /// </summary>
        /// <param name="layout">Disc layout</param>
        /// <returns>true on success</returns>
        /// <remarks>The layout native object will be disposed by this call 
        /// and the NativeRef attribute set to IntPrt.Zero</remarks>
        public Boolean CommitLayout(DiscLayout layout)
        {
            CheckDisposed();

            IntPtr pLayout = IntPtr.Zero;

            if (layout != null)
                pLayout = layout.NativeRef;

            // The layout's native object is consumed here, win or lose.
            Boolean commitOk = NativeAPI.DiscArchive_commitLayout(_nativeRef, pLayout);
            // The handle is zeroed even when the commit fails, so the wrapper never releases it a
            // second time.
            if (layout != null)
                layout.NativeRef = IntPtr.Zero;

            return commitOk;

        }

        /// <summary>
        /// Rolls back a layout, to be used in case of burn process cancelations
        /// </summary>
        /// <param name="layout">CD layout</param>
        /// <returns>true on success</returns>
        /// <remarks>The layout native object will be disposed by this call 
        /// and the NativeRef attribute set to IntPrt.Zero</remarks>
        public Boolean RollbackLayout(DiscLayout layout)
        {
            CheckDisposed();

            IntPtr pLayout = IntPtr.Zero;

            if (layout != null)
                pLayout = layout.NativeRef;

            Boolean rollbackOk = NativeAPI.DiscArchive_rollbackLayout(_nativeRef, pLayout);
            // The handle is zeroed whatever the result, as with CommitLayout.
            if (layout != null)
                layout.NativeRef = IntPtr.Zero;

            return rollbackOk;

        }

        /// <summary>
        /// Retrieve error info of the last operation 
        /// </summary>
        public ErrorInfo Error
        {
            get
            {
                CheckDisposed();

                IntPtr pError = NativeAPI.DiscArchive_error(_nativeRef);
                // Overwrites the shared ErrorInfo, so a value read earlier changes too.
                _errorInfo.CopyFromNative(pError);

                return _errorInfo;
            }
        }


        #region Native callbacks

        private Boolean OnNativeRequestRename(String originalLayoutPath, String newLayoutPath, IntPtr context)
        {
            // The handler is copied to a local so that unsubscribing on another thread cannot null
            // it between the check and the call.
            EventHandler<DiscArchiveRequestRenameEventArgs> eventHandler = OnRequestRename;

            if (eventHandler != null)
            {
                DiscArchiveRequestRenameEventArgs e = new DiscArchiveRequestRenameEventArgs(originalLayoutPath, newLayoutPath);
                eventHandler(this, e);

                if (e.RenameApproved)
                {
                    // The footer is searched first; the content is searched only when no footer
                    // item matches the original path.
                    if (!ProcessRenameItem(originalLayoutPath, newLayoutPath, _archiveFooter)) 
                        ProcessRenameItem(originalLayoutPath, newLayoutPath, _archiveContent);
                }

                // With no subscriber the rename is approved and the managed tree is left as it is.
                return e.RenameApproved;
            }

            return true;
        }


        private Boolean ProcessRenameItem(String originalLayoutPath, String newLayoutPath, DataFile root)
        {
            if (root != null)
            {
                DataFile fileToRename = root.Find(originalLayoutPath);
                if (fileToRename != null)
                {
                    // Only the last segment is taken; for example "dir/a.txt" gives "a.txt". A
                    // path with no separator leaves the name unchanged, yet the match still counts
                    // as handled.
                    int idx = newLayoutPath.LastIndexOfAny( new char[] { '/', '\\' } );

                    if (-1 != idx ) {
                        String newFilename = newLayoutPath.Substring( idx + 1 );
                        fileToRename.LongFilename = newFilename;
                    }

                    return true;
                }
            }

            return false;
        }

        private void OnNativeSourceFileErrorWithPath(String sourcePath, String layoutPath, IntPtr nativeError, IntPtr context)
        {
            EventHandler<DiscArchiveFileErrorEventArgs> eventHandler = OnSourceFileError;
            
            if (eventHandler != null)
            {
                // A new ErrorInfo is made for each event so that handlers can keep it after the
                // callback returns.
                ErrorInfo error = new ErrorInfo();
                error.CopyFromNative(nativeError);

                eventHandler(this, new DiscArchiveFileErrorEventArgs() { SourcePath = sourcePath, LayoutPath = layoutPath, Error = error});
            }
        }

        private Boolean OnNativeAddFileToLayout(IntPtr nativeDataFile, long maxIncrement, IntPtr context)
        {
            EventHandler<DiscArchiveAddFileToLayoutEventArgs> eventHandler = OnAddFileToLayout;

            if (eventHandler != null)
            {
                DataFile file = null;

                if (IntPtr.Zero != nativeDataFile)
                    file = DataFile.FromNative(nativeDataFile, false);
                
                DiscArchiveAddFileToLayoutEventArgs eventArgs = new DiscArchiveAddFileToLayoutEventArgs(file, maxIncrement);
                eventHandler(this, eventArgs);

                
                return eventArgs.AddApproved;
            }

            // With no subscriber every file is accepted.
            return true;
        }

        private long OnNativeFooterSize(IntPtr context)
        {
            EventHandler<DiscArchiveFooterSizeEventArgs> eventHandler = OnFooterSize;

            if (eventHandler != null)
            {
                DiscArchiveFooterSizeEventArgs eventArgs = new DiscArchiveFooterSizeEventArgs();
                eventHandler(this, eventArgs);

                return eventArgs.Size;
            }

            // With no subscriber the footer size is 0; with a subscriber that sets nothing, it is
            // -1.
            return 0;
        }

        #endregion
    }


}
