using System;
using System.Collections.Generic;
using System.IO;

namespace SolteLin.Burner
{
    /// <summary>
    /// DataDiscStatusEventArgs class used in dotNet events to report the stage of a burn
    /// </summary>
    public class DataDiscStatusEventArgs : EventArgs
    {
        /// <summary>
        /// Current stage.
        /// </summary>
        public DataDiscStatus Status { get; internal set; }
    }

    /// <summary>
    /// DataDiscProgressEventArgs class used in dotNet events to monitor a burn
    /// </summary>
    public class DataDiscProgressEventArgs : EventArgs
    {
        /// <summary>
        /// Blocks written so far.
        /// </summary>
        public long Position { get; internal set; }

        /// <summary>
        /// Blocks to write in all, in the same unit as Position.
        /// </summary>
        public long All { get; internal set; }
    }

    /// <summary>
    /// DataDiscFileStatusEventArgs class used in dotNet events to report the file being written
    /// </summary>
    public class DataDiscFileStatusEventArgs : EventArgs
    {
        /// <summary>
        /// 0-based number of the file, in layout order.
        /// </summary>
        public int FileNumber { get; internal set; }

        /// <summary>
        /// Source path of the file.
        /// </summary>
        public string FileName { get; internal set; }

        /// <summary>
        /// Part of the file written, between 0 and 100.
        /// </summary>
        public int PercentWritten { get; internal set; }
    }

    /// <summary>
    /// DataDiscContinueEventArgs class used in dotNet events to let a burn be cancelled
    /// </summary>
    public class DataDiscContinueEventArgs : EventArgs
    {
        private bool _continue = true;

        /// <summary>
        /// Set to false to cancel the burn; starts as true.
        /// </summary>
        public bool Continue
        {
            get { return _continue; }
            set { _continue = value; }
        }
    }

    /// <summary>
    /// Volume settings of one file system of the image.
    /// </summary>
    public class VolumeProperties
    {
        /// <summary>
        /// Label of the volume.
        /// </summary>
        public string VolumeLabel { get; set; }
    }

    /// <summary>
    /// Which source files are read into memory before the burn starts.
    /// </summary>
    public class CachePolicy
    {
        /// <summary>
        /// Whether small files are cached.
        /// </summary>
        public bool CacheSmallFiles { get; set; }
    }

    /// <summary>
    /// A data disc: the layout of files and folders to burn, the image settings, and the burn to
    /// the disc in Device.
    /// </summary>
    public class DataDisc : IDisposable
    {
        /// <summary>
        /// Size of one disc block, in bytes; file contents and folder records take whole blocks.
        /// </summary>
        private const int BlockSize = 2048;

        private const int NoDeviceCode = 1;
        private const int NoLayoutCode = 2;
        private const int InvalidLayoutCode = 3;
        private const int SourceFileMissingCode = 4;
        private const int NotReadableCode = 5;

        private DataFile _layout;
        private bool _disposed;
        private ErrorInfo _errorInfo = new ErrorInfo();

        /// <summary>
        /// Kept as a field so the delegates stay reachable while the engine may call them.
        /// </summary>
        private NativeAPI.DataDiscCallback _nativeCallback;

        private readonly VolumeProperties _udfVolumeProps = new VolumeProperties();
        private readonly VolumeProperties _jolietVolumeProps = new VolumeProperties();
        private readonly VolumeProperties _isoVolumeProps = new VolumeProperties();
        private readonly CachePolicy _cachePolicy = new CachePolicy();

        /// <summary>
        /// Stage of the burn.
        /// </summary>
        public event EventHandler<DataDiscStatusEventArgs> OnStatus;

        /// <summary>
        /// Progress of the burn.
        /// </summary>
        public event EventHandler<DataDiscProgressEventArgs> OnProgress;

        /// <summary>
        /// File being written.
        /// </summary>
        public event EventHandler<DataDiscFileStatusEventArgs> OnFileStatus;

        /// <summary>
        /// Asked during the burn; setting Continue to false cancels it.
        /// </summary>
        public event EventHandler<DataDiscContinueEventArgs> OnContinueBurn;

        /// <summary>
        /// Creates an empty data disc.
        /// </summary>
        public DataDisc()
        {
            _errorInfo.Facility = ErrorFacility.Success;
            _errorInfo.Message = string.Empty;

            _nativeCallback = new NativeAPI.DataDiscCallback();
            _nativeCallback.onStatus = OnNativeStatus;
            _nativeCallback.onProgress = OnNativeProgress;
            _nativeCallback.onFileStatus = OnNativeFileStatus;
            _nativeCallback.onContinueBurn = OnNativeContinueBurn;
        }

        private void CheckDisposed()
        {
            if (_disposed) throw new ObjectDisposedException(null);
        }

        /// <summary>
        /// Drops the layout and the engine callbacks.
        /// </summary>
        public void Dispose()
        {
            _disposed = true;
            _layout = null;
            _nativeCallback = null;
        }

        #region Settings

        /// <summary>
        /// Recorder the disc is burned in.
        /// </summary>
        public Device Device { get; set; }

        /// <summary>
        /// Address where the new session starts on the disc.
        /// </summary>
        public int SessionStartAddress { get; set; }

        /// <summary>
        /// File systems of the image.
        /// </summary>
        public ImageType ImageType { get; set; }

        /// <summary>
        /// Constraints the file names in the image follow; handed to the engine as set.
        /// </summary>
        public int ImageConstraints { get; set; }

        /// <summary>
        /// Whether file names that break the image constraints are translated.
        /// </summary>
        public bool TranslateFilenames { get; set; }

        /// <summary>
        /// Whether the disc is closed after this session.
        /// </summary>
        public bool CloseDisc { get; set; }

        /// <summary>
        /// Whether the burn is only simulated.
        /// </summary>
        public bool SimulateBurn { get; set; }

        /// <summary>
        /// How the recorder writes.
        /// </summary>
        public WriteMethod WriteMethod { get; set; }

        /// <summary>
        /// UDF volume settings.
        /// </summary>
        public VolumeProperties UdfVolumeProps
        {
            get { return _udfVolumeProps; }
        }

        /// <summary>
        /// Joliet volume settings.
        /// </summary>
        public VolumeProperties JolietVolumeProps
        {
            get { return _jolietVolumeProps; }
        }

        /// <summary>
        /// ISO 9660 volume settings.
        /// </summary>
        public VolumeProperties IsoVolumeProps
        {
            get { return _isoVolumeProps; }
        }

        /// <summary>
        /// Source caching settings.
        /// </summary>
        public CachePolicy CachePolicy
        {
            get { return _cachePolicy; }
        }

        /// <summary>
        /// Error of the last operation; Facility is Success when it succeeded.
        /// </summary>
        public ErrorInfo Error
        {
            get { return _errorInfo; }
        }

        #endregion

        #region Layout

        /// <summary>
        /// Sets the tree of folders and files to burn. The root must be a folder, every file must
        /// exist, and no folder may hold two entries of the same name.
        /// </summary>
        /// <param name="root">Root folder of the disc.</param>
        /// <returns><c>true</c> if the layout was taken; otherwise Error tells why.</returns>
        public bool SetImageLayout(DataFile root)
        {
            CheckDisposed();
            ClearError();
            if (root == null || !root.IsDirectory)
            {
                return Fail(InvalidLayoutCode, "The layout root must be a folder.");
            }
            if (!CheckFolder(root))
            {
                return false;
            }
            _layout = root;
            return true;
        }

        private bool CheckFolder(DataFile folder)
        {
            Dictionary<string, DataFile> names = new Dictionary<string, DataFile>(StringComparer.OrdinalIgnoreCase);
            foreach (DataFile entry in folder.Children)
            {
                if (string.IsNullOrEmpty(entry.LongFilename))
                {
                    return Fail(InvalidLayoutCode, "An entry of folder " + folder.LongFilename + " has no name.");
                }
                if (names.ContainsKey(entry.LongFilename))
                {
                    return Fail(InvalidLayoutCode, "Folder " + folder.LongFilename + " holds " + entry.LongFilename + " twice.");
                }
                names.Add(entry.LongFilename, entry);

                if (entry.IsDirectory)
                {
                    if (!CheckFolder(entry)) return false;
                }
                else if (!File.Exists(entry.FilePath))
                {
                    return Fail(SourceFileMissingCode, "Source file not found: " + entry.FilePath);
                }
            }
            return true;
        }

        /// <summary>
        /// Size of the image of the layout: every file's content rounded up to whole 2048-byte
        /// blocks, plus one block for each folder's record. 0 when no layout is set.
        /// </summary>
        public long ImageSizeInBytes
        {
            get
            {
                CheckDisposed();
                if (_layout == null) return 0;
                return BlocksOf(_layout) * BlockSize;
            }
        }

        private static long BlocksOf(DataFile entry)
        {
            if (!entry.IsDirectory)
            {
                long length = new FileInfo(entry.FilePath).Length;
                return (length + BlockSize - 1) / BlockSize;
            }
            long blocks = 1;
            foreach (DataFile child in entry.Children)
            {
                blocks += BlocksOf(child);
            }
            return blocks;
        }

        /// <summary>
        /// Adds the layout of another data disc to this one: folders of the same name are joined,
        /// and a file of the other disc replaces the file of the same name here.
        /// </summary>
        /// <param name="other">Data disc whose layout is added.</param>
        /// <returns><c>true</c> if the other disc had a layout to add.</returns>
        public bool Merge(DataDisc other)
        {
            CheckDisposed();
            ClearError();
            if (other == null || other._layout == null)
            {
                return Fail(NoLayoutCode, "The data disc to merge has no layout.");
            }
            if (_layout == null)
            {
                _layout = other._layout;
                return true;
            }
            MergeFolder(_layout, other._layout);
            return true;
        }

        private static void MergeFolder(DataFile target, DataFile source)
        {
            foreach (DataFile entry in source.Children)
            {
                DataFile existing = null;
                foreach (DataFile candidate in target.Children)
                {
                    if (string.Equals(candidate.LongFilename, entry.LongFilename, StringComparison.OrdinalIgnoreCase))
                    {
                        existing = candidate;
                        break;
                    }
                }

                if (existing != null && existing.IsDirectory && entry.IsDirectory)
                {
                    MergeFolder(existing, entry);
                    continue;
                }
                if (existing != null)
                {
                    target.Children.Remove(existing);
                }
                target.Children.Add(entry);
            }
        }

        /// <summary>
        /// Takes as layout the file system of a track already on the disc in Device, so that a
        /// new session can add to it.
        /// </summary>
        /// <param name="track">Track number.</param>
        /// <returns><c>true</c> if the track's file system was read.</returns>
        public bool LoadFromDisc(int track)
        {
            CheckDisposed();
            ClearError();
            if (Device == null)
            {
                return Fail(NoDeviceCode, "No device is set.");
            }
            DataFile layout = NativeAPI.Device_readTrackLayout(Device.NativeRef, track);
            if (layout == null)
            {
                return Fail(NotReadableCode, "The file system of track " + track + " could not be read.");
            }
            _layout = layout;
            return true;
        }

        private static void CollectFiles(DataFile folder, List<DataFile> files)
        {
            foreach (DataFile entry in folder.Children)
            {
                if (entry.IsDirectory)
                    CollectFiles(entry, files);
                else
                    files.Add(entry);
            }
        }

        #endregion

        #region Burn

        /// <summary>
        /// Burns the layout to the disc in Device. Status, progress and file events are raised as
        /// the burn goes on.
        /// </summary>
        /// <returns><c>true</c> on success; otherwise Error tells why.</returns>
        public bool WriteToDisc()
        {
            CheckDisposed();
            ClearError();
            if (Device == null)
            {
                return Fail(NoDeviceCode, "No device is set.");
            }
            if (_layout == null)
            {
                return Fail(NoLayoutCode, "No image layout is set.");
            }

            RaiseStatus(DataDiscStatus.Initializing);
            RaiseStatus(DataDiscStatus.BuildingFileSystem);
            List<DataFile> files = new List<DataFile>();
            CollectFiles(_layout, files);
            // Sources may have gone since the layout was set.
            foreach (DataFile file in files)
            {
                if (!File.Exists(file.FilePath))
                {
                    return Fail(SourceFileMissingCode, "Source file not found: " + file.FilePath);
                }
            }

            bool written = NativeAPI.Device_writeDataDisc(Device.NativeRef, this, files.ToArray(), _nativeCallback);
            if (!written)
            {
                _errorInfo.CopyFromNative(NativeAPI.Device_error(Device.NativeRef));
            }
            return written;
        }

        private void RaiseStatus(DataDiscStatus status)
        {
            EventHandler<DataDiscStatusEventArgs> handler = OnStatus;
            if (handler != null)
            {
                handler(this, new DataDiscStatusEventArgs { Status = status });
            }
        }

        private void OnNativeStatus(DataDiscStatus status, IntPtr context)
        {
            RaiseStatus(status);
        }

        private void OnNativeProgress(long position, long all, IntPtr context)
        {
            EventHandler<DataDiscProgressEventArgs> handler = OnProgress;
            if (handler != null)
            {
                handler(this, new DataDiscProgressEventArgs { Position = position, All = all });
            }
        }

        private void OnNativeFileStatus(int fileNumber, string fileName, int percentWritten, IntPtr context)
        {
            EventHandler<DataDiscFileStatusEventArgs> handler = OnFileStatus;
            if (handler != null)
            {
                handler(this, new DataDiscFileStatusEventArgs { FileNumber = fileNumber, FileName = fileName, PercentWritten = percentWritten });
            }
        }

        /// <summary>
        /// With no subscriber the burn goes on.
        /// </summary>
        private bool OnNativeContinueBurn(IntPtr context)
        {
            EventHandler<DataDiscContinueEventArgs> handler = OnContinueBurn;
            if (handler == null) return true;
            DataDiscContinueEventArgs e = new DataDiscContinueEventArgs();
            handler(this, e);
            return e.Continue;
        }

        #endregion

        #region Errors

        private void ClearError()
        {
            _errorInfo = new ErrorInfo();
            _errorInfo.Facility = ErrorFacility.Success;
            _errorInfo.Message = string.Empty;
        }

        private bool Fail(int code, string message)
        {
            _errorInfo = new ErrorInfo();
            _errorInfo.Code = code;
            _errorInfo.Facility = ErrorFacility.DataDisc;
            _errorInfo.Message = message;
            return false;
        }

        #endregion
    }
}
