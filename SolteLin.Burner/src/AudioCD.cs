using System;
using System.Collections.Generic;
namespace SolteLin.Burner
{
    public class AudioCDContinueEventArgs : EventArgs
    {
        public bool Continue { get; set; }

        internal AudioCDContinueEventArgs() { }
    }

    public class AudioCDProgressEventArgs : EventArgs
    {
        private int current;
        private int all;
        public int Position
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

    public class AudioCDStatusEventArgs : EventArgs
    {
        private AudioCDStatus status;
        public AudioCDStatus Status
        {
            get { return status; }
            internal set { status = value; }
        }
    }

    public class AudioCDTrackStatusEventArgs : EventArgs
    {
        private int track;
        private int percent;
        public int Track
        {
            get { return track; }
            internal set { track = value; }
        }
        public int PercentWritten
        {
            get { return percent; }
            internal set { percent = value; }
        }
    }

    public class AudioCD : IDisposable
    {
        private IntPtr nativeRef = IntPtr.Zero;
        private Device device;
        private NativeAPI.AudioCDCallback nativeCallback;
        private List<AudioInput> audioInputs = new List<AudioInput>();
        private CDText cdtext;
        private CDSession session;
        private ErrorInfo errorInfo = new ErrorInfo();

        public AudioCD()
        {
            // The native handle is created first; a zero handle counts as disposed, so every later
            // call would throw ObjectDisposedException.
            nativeRef = NativeAPI.CreateAudioCD();
            // The delegate struct is kept in a field so the delegates stay reachable while native
            // code may still call them; if it were a local, the garbage collector could free them
            // during a burn.
            nativeCallback = new NativeAPI.AudioCDCallback();
            nativeCallback.OnContinueWrite = new NativeAPI.AudioCD_OnContinueWrite(OnNativeContinueWrite);
            nativeCallback.OnContinueRead = new NativeAPI.AudioCD_OnContinueRead(OnNativeContinueRead);
            nativeCallback.OnWriteProgress = new NativeAPI.AudioCD_OnWriteProgress(OnNativeWriteProgress);
            nativeCallback.OnReadProgress = new NativeAPI.AudioCD_OnReadProgress(OnNativeReadProgress);
            nativeCallback.OnWriteStatus = new NativeAPI.AudioCD_OnWriteStatus(OnNativeWriteStatus);
            nativeCallback.OnReadStatus = new NativeAPI.AudioCD_OnReadStatus(OnNativeReadStatus);
            nativeCallback.OnWriteTrack = new NativeAPI.AudioCD_OnWriteTrack(OnNativeWriteTrack);

            // Registration comes last, after every delegate is assigned, so native code never sees
            // a half-filled callback set.
            NativeAPI.AudioCD_setCallback(nativeRef, nativeCallback);
        }

        #region Dispose Methids Help's

        private void CheckDisposed()
        {
            if (this.isDisposed) { throw new ObjectDisposedException(null); }
        }

        /// <summary>
        /// Disposal state is not a separate flag: it is derived from the handle, so DisposeNative
        /// is the single place that changes it.
        /// </summary>
        private bool isDisposed
        {
            get { return (IntPtr.Zero == this.nativeRef); }
        }

        /// <summary>
        /// Shared by Dispose and the finalizer; the early return makes a second call a no-op, so
        /// the handle is released at most once.
        /// </summary>
        private void DisposeNative()
        {
            if (this.isDisposed) return;

            NativeAPI.AudioCD_release(nativeRef);
            nativeRef = IntPtr.Zero;
        }

        #endregion

        // IDisposable
        public void Dispose()
        {
            if (this.isDisposed) return;

            // The handle is released before the callbacks are dropped, so native code cannot call
            // into delegates that are already gone.
            DisposeNative();
            nativeCallback = null;

            // The finalizer is skipped only after a real release; an early return above leaves it
            // registered, but it then finds a zero handle and does nothing.
            GC.SuppressFinalize(this);
        }

        ~AudioCD()
        {
            // Only the native handle is touched here, because other managed objects may already
            // have been finalized.
            DisposeNative();
        }

        /// <summary>
        /// Burning device
        /// </summary>
        /// <value>Returns the device that wiil be used to burn the CD.</value>
        public Device Device
        {
            get
            {
                CheckDisposed();
                return device;
            }
            set
            {
                CheckDisposed();
                // A null device is passed to native code as a zero handle, which clears the device
                // there as well.
                NativeAPI.AudioCD_setDevice(nativeRef, (value != null) ? value.NativeRef : IntPtr.Zero);
                device = value;
            }
        }

        /// <summary>
        /// Control whether to write or simulate burning of the CD.
        /// </summary>
        /// <value>Set to <c>true</c> to perform a simulated burn.</value>
        public bool SimulateBurn
        {
            get
            {
                CheckDisposed();
                return NativeAPI.AudioCD_simulateBurn(nativeRef);
            }
            set
            {
                CheckDisposed();
                NativeAPI.AudioCD_setSimulateBurn(nativeRef, value);
            }
        }

        /// <summary>
        /// Indicates whether to close the CD after writing is complete.
        /// </summary>
        /// <value>Set to <c>true</c> to close the CD after writing is complete.</value>
        /// <returns>Returns <c>true</c> if the current session will close the CD after being written.</returns>
        public bool CloseDisc
        {
            get
            {
                CheckDisposed();
                return NativeAPI.AudioCD_closeDisc(nativeRef);
            }
            set
            {
                CheckDisposed();
                NativeAPI.AudioCD_setCloseDisc(nativeRef, value);
            }
        }

        /// <summary>
        /// CD-Text
        /// </summary>
        /// <value>Returns the CDText object that will be written on CD.</value>
        public CDText CDText
        {
            get
            {
                CheckDisposed();
                return cdtext;
            }
            set
            {
                CheckDisposed();
                cdtext = value;
            }
        }

        /// <summary>
        /// Session properties
        /// </summary>
        /// <value>Returns the CDSession object that will be written on CD.</value>
        public CDSession CDSession
        {
            get
            {
                CheckDisposed();
                return session;
            }
            set
            {
                CheckDisposed();
                session = value;
            }
        }

        /// <summary>
        /// Calculate the length of an input
        /// </summary>
        /// <param name="input">Audio input</param>
        /// <returns>The length of the input in sectors.</returns>
        /// If the input is null, the function returns the length of the current session.
        public int GetInputLength(AudioInput input)
        {
            CheckDisposed();
            if (input == null)
            {
                // A zero input asks native code for the length of the current session rather than
                // of one track.
                return NativeAPI.AudioCD_inputLength(nativeRef, IntPtr.Zero);
            }
            else
            {
                // A temporary native copy is made for the query and released straight after, so
                // the caller's object is never tied to native memory.
                IntPtr nativeInput = input.ToNative();
                int retVal = NativeAPI.AudioCD_inputLength(nativeRef, nativeInput);
                NativeAPI.AudioInput_release(nativeInput);
                return retVal;
            }
        }

        /// <summary>
        /// AudioDecodingMethod for burning
        /// </summary>
        /// <value>Returns the AudioDecodingMethod</value>
        public AudioDecodingMethod AudioDecodingMethod
        {
            get
            {
                CheckDisposed();
                return NativeAPI.AudioCD_audioDecodingMethod(nativeRef);
            }
            set
            {
                CheckDisposed();
                NativeAPI.AudioCD_setAudioDecodingMethod(nativeRef, value);
            }
        }

        /// <summary>
        /// List of audio tracks for burning
        /// </summary>
        /// <value>Returns a list of AudioInput</value>
        public IList<AudioInput> AudioInputs
        {
            get
            {
                return audioInputs;
            }
        }

        /// <summary>
        /// Rebuilds the native list from scratch and skips null entries, so native indexes shift
        /// below managed ones after a null; ErrorInput relies on the two matching.
        /// </summary>
        private void CopyToNativeAudioInputs(IList<AudioInput> audioInputs, IntPtr nativeInputList)
        {
            NativeAPI.AudioInputList_clear(nativeInputList);
            foreach (AudioInput item in audioInputs)
            {
                if (item != null)
                {
                    IntPtr nativeInput = item.ToNative();
                    NativeAPI.AudioInputList_add(nativeInputList, nativeInput);
                    // Released right after add, so this wrapper keeps no reference to the native
                    // input.
                    NativeAPI.AudioInput_release(nativeInput);
                }
            }
        }

        private void UpdateNativeInputs()
        {
            // The native list belongs to the AudioCD handle and is not released here.
            IntPtr nativeInputList = NativeAPI.AudioCD_audioInputs(nativeRef);
            CopyToNativeAudioInputs(audioInputs, nativeInputList);
        }

        private void UpdateNativeSession()
        {
            if (session == null)
            {
                NativeAPI.AudioCD_setCDSession(nativeRef, IntPtr.Zero);
            }
            else
            {
                IntPtr nativeCDSession = NativeAPI.CreateCDSession();
                session.CopyToNative(nativeCDSession);
                NativeAPI.AudioCD_setCDSession(nativeRef, nativeCDSession);
                // Released right after set, so this wrapper keeps no reference to the native
                // session.
                NativeAPI.CDSession_release(nativeCDSession);
            }
        }

        /// <summary>
        /// Calculate the information about the current session.
        /// </summary>
        /// <returns>Returns the current CDSession.</returns>
        public CDSession CreateCDSession()
        {
            CheckDisposed();
            UpdateNativeInputs();
            UpdateNativeSession();
            // A zero result means native code could not lay out the session, and null is returned.
            IntPtr nativeCDSession = NativeAPI.AudioCD_createCDSession(nativeRef);
            if (nativeCDSession != IntPtr.Zero)
            {
                CDSession retVal = new CDSession();
                retVal.CopyFromNative(nativeCDSession);
                NativeAPI.CDSession_release(nativeCDSession);
                return retVal;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Length of the prepared session.
        /// </summary>
        /// <value>Returns the current session length in sectors.</value>
        public int SessionLength
        {
            get
            {
                CheckDisposed();
                // The sync order here is session then inputs, while CreateCDSession and WriteToCD
                // sync inputs first.
                UpdateNativeSession();
                UpdateNativeInputs();
                return NativeAPI.AudioCD_sessionLength(nativeRef);
            }
        }

        /// <summary>
        /// Control the write method for burning a cd.
        /// </summary>
        /// <value>Returns the WriteMethod</value>
        public WriteMethod WriteMethod
        {
            get
            {
                CheckDisposed();
                return NativeAPI.AudioCD_writeMethod(nativeRef);
            }
            set
            {
                CheckDisposed();
                NativeAPI.AudioCD_setWriteMethod(nativeRef, value);
            }
        }

        /// <summary>
        /// Burn the current session to CD
        /// </summary>
        /// <returns>Returns <c>true</c> if the CD is written succesfully.</returns>
        public bool WriteToCD()
        {
            CheckDisposed();
            // CD-Text is pushed only here, so it affects the burn but not the session length or
            // layout queries.
            if (cdtext == null)
            {
                NativeAPI.AudioCD_setCDText(nativeRef, IntPtr.Zero);
            }
            else
            {
                IntPtr nativeCDText = NativeAPI.CreateCDText();
                cdtext.CopyToNative(nativeCDText);
                NativeAPI.AudioCD_setCDText(nativeRef, nativeCDText);
                // Released right after set, so this wrapper keeps no reference to the native
                // CD-Text.
                NativeAPI.CDText_release(nativeCDText);
            }

            UpdateNativeInputs();
            UpdateNativeSession();
            // Blocks until the burn ends; the events below are raised from inside this call.
            return NativeAPI.AudioCD_writeToCD(nativeRef);
        }

        /// <summary>
        /// Get information about the last error.
        /// </summary>
        public ErrorInfo Error
        {
            get
            {
                // The same ErrorInfo instance is refilled and returned on every read, so a
                // reference held from an earlier read also changes.
                CheckDisposed();
                IntPtr nativeErrorInfo = NativeAPI.AudioCD_error(nativeRef);
                errorInfo.CopyFromNative(nativeErrorInfo);
                return errorInfo;
            }
        }

        /// <summary>
        /// Get last processed audiotrack
        /// </summary>
        public AudioInput ErrorInput
        {
            get
            {
                CheckDisposed();
                IntPtr nativeInput = NativeAPI.AudioCD_errorInput(nativeRef);
                IntPtr nativeInputList = NativeAPI.AudioCD_audioInputs(nativeRef);
                // The native index maps back to audioInputs only when that list has no null
                // entries and has not been edited since the last sync.
                int index = NativeAPI.AudioInputList_indexOf(nativeInputList, nativeInput);
                if (index < 0)
                {
                    return null;
                }
                return audioInputs[index];
            }
        }

        /// <summary>
        /// Reads track from CD
        /// </summary>
        /// <param name="trackNumber">Track index to read</param>
        /// <param name="output">Destination for the track</param>
        public bool ReadFromCD(int trackNumber, AudioOutput output)
        {
            CheckDisposed();
            // A null output throws NullReferenceException here, before any native call.
            IntPtr nativeOuput = output.ToNative();
            // The native output is released after the read, so the StreamProxy it uses must serve
            // every callback made before the read returns.
            bool retVal = NativeAPI.AudioCD_readTrackFromCD(nativeRef, trackNumber, nativeOuput);
            NativeAPI.AudioOutput_release(nativeOuput);
            return retVal;
        }

        /// <summary>
        /// Reads blocks from CD
        /// </summary>
        /// <param name="startLba">Start block</param>
        /// <param name="blocks">Number of sectors to read</param>
        /// <param name="output">Destination for the track</param>
        public bool ReadFromCD(int startLba, int blocks, AudioOutput output)
        {
            CheckDisposed();
            IntPtr nativeOuput = output.ToNative();
            bool retVal = NativeAPI.AudioCD_readBlocksFromCD(nativeRef, startLba, blocks, nativeOuput);
            NativeAPI.AudioOutput_release(nativeOuput);
            return retVal;
        }

        #region Events

        /// <summary>
        /// Triggered during CD write operations.
        /// </summary>
        /// <remarks>This event is triggered several times during writing.<br/>
        /// <b>Note: </b>Additional <see cref="OnWriteTrack"/> events may be called.
        /// </remarks>
        public event EventHandler<AudioCDProgressEventArgs> OnWriteProgress;
        /// <summary>
        /// Triggered during CD read operations.
        /// </summary>
        /// <remarks>This event is triggered several times during read operations.</remarks>
        public event EventHandler<AudioCDProgressEventArgs> OnReadProgress;
        /// <summary>
        /// Triggered at different stages of CD write operations.
        /// </summary>
        /// <remarks>This event is triggered at different stages of the CD write process.</remarks>
        public event EventHandler<AudioCDStatusEventArgs> OnWriteStatus;
        /// <summary>
        /// Triggered at different stages of CD read operations.
        /// </summary>
        /// <remarks>This event is triggered at different stages of the CD read process.</remarks>
        public event EventHandler<AudioCDStatusEventArgs> OnReadStatus;
        /// <summary>
        /// Triggered during CD write operations. Provides information about the written track.
        /// </summary>
        public event EventHandler<AudioCDTrackStatusEventArgs> OnWriteTrack;
        /// <summary>
        /// Triggered during CD write operations.
        /// </summary>
        /// <remarks>Application chooses whether to continue writing or not.
        /// Possible states for AudioCDEventArgs.Continue are:
        /// - true - burning continues; 
        /// - false - aborts burning ;
        /// </remarks>
        public event EventHandler<AudioCDContinueEventArgs> OnContinueWrite;
        /// <summary>
        /// Triggered during CD read operations.
        /// </summary>
        /// <remarks>Application chooses whether to continue reading or not.
        /// Possible states for AudioCDEventArgs.Continue are:
        /// - true - reading continues; 
        /// - false - aborts reading ;
        /// </remarks>
        public event EventHandler<AudioCDContinueEventArgs> OnContinueRead;

        /// <summary>
        /// Continue defaults to true, so with no subscriber, or one that leaves it alone, the
        /// operation goes on; only setting it to false stops it.
        /// </summary>
        private bool OnNativeContinueWrite(IntPtr context)
        {
            AudioCDContinueEventArgs args = new AudioCDContinueEventArgs();
            args.Continue = true;
            // The handler is copied to a local so an unsubscribe on another thread cannot make it
            // null between the check and the call.
            EventHandler<AudioCDContinueEventArgs> handler = this.OnContinueWrite;
            if (handler != null)
            {
                handler(this, args);
            }

            return args.Continue;
        }

        private bool OnNativeContinueRead(IntPtr context)
        {
            AudioCDContinueEventArgs args = new AudioCDContinueEventArgs();
            args.Continue = true;
            EventHandler<AudioCDContinueEventArgs> handler = this.OnContinueRead;
            if (handler != null)
            {
                handler(this, args);
            }

            return args.Continue;
        }

        private void OnNativeReadProgress(uint current, uint all, IntPtr context)
        {
            EventHandler<AudioCDProgressEventArgs> handler = this.OnReadProgress;
            if (handler != null)
            {
                AudioCDProgressEventArgs args = new AudioCDProgressEventArgs();
                // The native counts are unsigned; values above int.MaxValue wrap to negative
                // numbers in this cast.
                args.Position = (int)current;
                args.All = (int)all;
                handler(this, args);
            }
        }

        private void OnNativeWriteProgress(uint current, uint all, IntPtr context)
        {
            EventHandler<AudioCDProgressEventArgs> handler = this.OnWriteProgress;
            if (handler != null)
            {
                AudioCDProgressEventArgs args = new AudioCDProgressEventArgs();
                args.Position = (int)current;
                args.All = (int)all;
                handler(this, args);
            }
        }

        private void OnNativeWriteStatus(AudioCDStatus status, IntPtr context)
        {
            EventHandler<AudioCDStatusEventArgs> handler = this.OnWriteStatus;
            if (handler != null)
            {
                AudioCDStatusEventArgs args = new AudioCDStatusEventArgs();
                args.Status = status;
                handler(this, args);
            }
        }

        private void OnNativeReadStatus(AudioCDStatus status, IntPtr context)
        {
            EventHandler<AudioCDStatusEventArgs> handler = this.OnReadStatus;
            if (handler != null)
            {
                AudioCDStatusEventArgs args = new AudioCDStatusEventArgs();
                args.Status = status;
                handler(this, args);
            }
        }

        private void OnNativeWriteTrack(int trackIndex, int percentWritten, IntPtr context)
        {
            EventHandler<AudioCDTrackStatusEventArgs> handler = this.OnWriteTrack;
            if (handler != null)
            {
                AudioCDTrackStatusEventArgs args = new AudioCDTrackStatusEventArgs();
                args.Track = trackIndex;
                args.PercentWritten = percentWritten;
                handler(this, args);
            }
        }
        #endregion
    }
}
