/*
 * Wraps the native disc-copy routines for CD, DVD and Blu-ray: imaging a disc to a file, writing
 * an image to a disc, and copying disc to disc. Each public operation builds a fresh native copy
 * object from the current SimulateWrite and DeleteImageAfterBurn values and the shared callback,
 * makes one native call, and records the error and failing device. It then releases that native
 * object. Native notifications reach the four public events through private handlers wired once in
 * the constructor. Error and ErrorDevice describe only the most recent operation.
 */
using System;

namespace SolteLin.Burner
{
    public class DiscCopy
    {
        /// <summary>
        /// Delegates pointing at the private OnNative handlers; the same struct is handed to every
        /// native copy object. Holding it in a field keeps the delegates reachable for as long as
        /// this instance lives, including while native code calls back during an operation.
        /// </summary>
        private NativeAPI.DiscCopyCallback_C            _nativeCallback;
        /// <summary>
        /// Set by UpdateErrorDevice after every operation. It is null unless the native error
        /// device matches one of the Device objects passed to that operation.
        /// </summary>
        private Device                                  _errorDevice;
        private bool                                    _simulateWrite;
        private bool                                    _deleteImageAfterBurn;

        public event EventHandler<DiscCopyContinueCopyEventArgs> OnContinueCopy;
        public event EventHandler<DiscCopyProgressEventArgs> OnProgress;
        public event EventHandler<DiscCopyStatusEventArgs> OnStatus;
        public event EventHandler<DiscCopyTrackStatusEventArgs> OnTrackStatus;

        private ErrorInfo _errorInfo = new ErrorInfo();

        /// <summary>
        /// Wires the four native callback slots to this instance's handlers once, so later
        /// operations only need to hand _nativeCallback to each new native object.
        /// </summary>
        public DiscCopy()
        {
            _nativeCallback = new NativeAPI.DiscCopyCallback_C();
            _nativeCallback.onContinueCopy = this.OnNativeContinueCopy;
            _nativeCallback.onProgress = this.OnNativeProgress;
            _nativeCallback.onStatus = this.OnNativeStatus;
            _nativeCallback.onTrackStatus = this.OnNativeTrackStatus;

        }

        /// <summary>
        /// Read only in CreateNativeDiscCopy, so a change takes effect at the next operation, not
        /// one already running.
        /// </summary>
        public bool SimulateWrite
        {
            get { return _simulateWrite; }
            set { _simulateWrite = value; }
        }

        public bool DeleteImageAfterBurn
        {
            get { return _deleteImageAfterBurn; }
            set { _deleteImageAfterBurn = value; }
        }



        /// <summary>
        /// Uses CdFullRaw as the default read method.
        /// </summary>
        public bool CreateImageFromCD(string imageFile, Device sourceDevice)
        {
            return this.CreateImageFromCD(imageFile, sourceDevice, CDCopyReadMethod.CdFullRaw);
        }

        /// <summary>
        /// A null sourceDevice is passed to native code as IntPtr.Zero. UpdateError and
        /// UpdateErrorDevice must run before DiscCopy_release because both query the native object.
        /// The bool result comes straight from native code; details of a failure are read
        /// afterwards from Error and ErrorDevice.
        /// </summary>
        public bool CreateImageFromCD(string imageFile, Device sourceDevice, CDCopyReadMethod readMethod)
        {
            IntPtr nativeSource = IntPtr.Zero;
            if (sourceDevice != null) nativeSource = sourceDevice.NativeRef;
            
            IntPtr nativeDiscCopy = CreateNativeDiscCopy();
            bool retValue = NativeAPI.DiscCopy_createImageFromCD(nativeDiscCopy, imageFile, nativeSource, readMethod);
            UpdateError(nativeDiscCopy);
            // The two-argument overload has no destination, so only the source device can be
            // reported as the error device.
            UpdateErrorDevice(nativeDiscCopy, sourceDevice);
            NativeAPI.DiscCopy_release(nativeDiscCopy);
        
            return retValue;
        }

        public bool WriteImageToCD(Device destinationDevice, string imageFile)
        {
            return this.WriteImageToCD(destinationDevice, imageFile, CDCopyWriteMethod.CdFullRaw);
        }

        /// <summary>
        /// A null destination becomes IntPtr.Zero. Only the destination can be matched as the error
        /// device, so null is passed for the source.
        /// </summary>
        public bool WriteImageToCD(Device destinationDevice, string imageFile, CDCopyWriteMethod writeMethod)
        {
            IntPtr nativeDestination = IntPtr.Zero;
            if (destinationDevice != null) nativeDestination = destinationDevice.NativeRef;
            
            IntPtr nativeDiscCopy = CreateNativeDiscCopy();
            bool retValue = NativeAPI.DiscCopy_writeImageToCD(nativeDiscCopy, nativeDestination, imageFile, writeMethod);
            UpdateError(nativeDiscCopy);
            UpdateErrorDevice(nativeDiscCopy, null, destinationDevice);
            NativeAPI.DiscCopy_release(nativeDiscCopy);

            return retValue;
        }

        /// <summary>
        /// Defaults to using temporary files, with CdFullRaw for both reading and writing.
        /// </summary>
        public bool CopyCD(Device destinationDevice, Device sourceDevice)
        {
            return this.CopyCD(destinationDevice, sourceDevice, true, CDCopyReadMethod.CdFullRaw, CDCopyWriteMethod.CdFullRaw);
        }

        /// <summary>
        /// Both devices may be null, in which case IntPtr.Zero is sent. Either device can be
        /// reported as the error device afterwards.
        /// </summary>
        public bool CopyCD(Device destinationDevice, Device sourceDevice, bool useTemporaryFiles, CDCopyReadMethod readMethod, CDCopyWriteMethod writeMethod)
        {
            IntPtr nativeSource = IntPtr.Zero;
            if (sourceDevice != null) nativeSource = sourceDevice.NativeRef;

            IntPtr nativeDestination = IntPtr.Zero;
            if (destinationDevice != null) nativeDestination = destinationDevice.NativeRef;

            IntPtr nativeDiscCopy = CreateNativeDiscCopy();
            bool retValue = NativeAPI.DiscCopy_copyCD(nativeDiscCopy, nativeDestination, 
                nativeSource, useTemporaryFiles, readMethod, writeMethod);

            UpdateError(nativeDiscCopy);
            UpdateErrorDevice(nativeDiscCopy, sourceDevice, destinationDevice);
            NativeAPI.DiscCopy_release(nativeDiscCopy);

            return retValue;
        }

        /// <summary>
        /// Same create, call, record and release sequence as the CD variant, but with no
        /// read-method choice.
        /// </summary>
        public bool CreateImageFromDVD(string imageFile, Device sourceDevice)
        {
            IntPtr nativeSource = IntPtr.Zero;
            if (sourceDevice != null) nativeSource = sourceDevice.NativeRef;
            
            IntPtr nativeDiscCopy = CreateNativeDiscCopy();
            bool retValue = NativeAPI.DiscCopy_createImageFromDVD(nativeDiscCopy, imageFile, nativeSource);

            UpdateError(nativeDiscCopy);
            UpdateErrorDevice(nativeDiscCopy, sourceDevice, null);
            NativeAPI.DiscCopy_release(nativeDiscCopy);

            return retValue;
        }

        public bool WriteImageToDVD(Device destinationDevice, string imageFile)
        {
            IntPtr nativeDestination = IntPtr.Zero;
            if (destinationDevice != null) nativeDestination = destinationDevice.NativeRef;

            IntPtr nativeDiscCopy = CreateNativeDiscCopy();
            bool retValue = NativeAPI.DiscCopy_writeImageToDVD(nativeDiscCopy, nativeDestination, imageFile);
            
            UpdateError(nativeDiscCopy);
            UpdateErrorDevice(nativeDiscCopy, null, destinationDevice);
            NativeAPI.DiscCopy_release(nativeDiscCopy);

            return retValue;
        }

        /// <summary>
        /// Defaults useTemporaryFiles to true.
        /// </summary>
        public bool CopyDVD(Device destinationDevice, Device sourceDevice)
        {
            return this.CopyDVD(destinationDevice, sourceDevice, true);
        }

        public bool CopyDVD(Device destinationDevice, Device sourceDevice, bool useTemporaryFiles)
        {
            IntPtr nativeSource = IntPtr.Zero;
            if (sourceDevice != null) nativeSource = sourceDevice.NativeRef;

            IntPtr nativeDestination = IntPtr.Zero;
            if (destinationDevice != null) nativeDestination = destinationDevice.NativeRef;

            IntPtr nativeDiscCopy = CreateNativeDiscCopy();
            bool retValue = NativeAPI.DiscCopy_copyDVD(nativeDiscCopy, nativeDestination,
                nativeSource, useTemporaryFiles);

            UpdateError(nativeDiscCopy);
            UpdateErrorDevice(nativeDiscCopy, sourceDevice, destinationDevice);
            NativeAPI.DiscCopy_release(nativeDiscCopy);

            return retValue;
        }

        public bool CreateImageFromBD(string imageFile, Device sourceDevice)
        {
            IntPtr nativeSource = IntPtr.Zero;
            if (sourceDevice != null) nativeSource = sourceDevice.NativeRef;
            
            IntPtr nativeDiscCopy = CreateNativeDiscCopy();
            bool retValue = NativeAPI.DiscCopy_createImageFromBD(nativeDiscCopy, imageFile, nativeSource);

            UpdateError(nativeDiscCopy);
            UpdateErrorDevice(nativeDiscCopy, sourceDevice, null);
            NativeAPI.DiscCopy_release(nativeDiscCopy);

            return retValue;
        }

        public bool WriteImageToBD(Device destinationDevice, string imageFile)
        {
            IntPtr nativeDestination = IntPtr.Zero;
            if (destinationDevice != null) nativeDestination = destinationDevice.NativeRef;

            IntPtr nativeDiscCopy = CreateNativeDiscCopy();
            bool retValue = NativeAPI.DiscCopy_writeImageToBD(nativeDiscCopy, nativeDestination, imageFile);
            
            UpdateError(nativeDiscCopy);
            UpdateErrorDevice(nativeDiscCopy, null, destinationDevice);
            NativeAPI.DiscCopy_release(nativeDiscCopy);

            return retValue;
        }

        /// <summary>
        /// Defaults useTemporaryFiles to true.
        /// </summary>
        public bool CopyBD(Device destinationDevice, Device sourceDevice)
        {
            return this.CopyBD(destinationDevice, sourceDevice, true);
        }

        public bool CopyBD(Device destinationDevice, Device sourceDevice, bool useTemporaryFiles)
        {
            IntPtr nativeSource = IntPtr.Zero;
            if (sourceDevice != null) nativeSource = sourceDevice.NativeRef;

            IntPtr nativeDestination = IntPtr.Zero;
            if (destinationDevice != null) nativeDestination = destinationDevice.NativeRef;

            IntPtr nativeDiscCopy = CreateNativeDiscCopy();
            bool retValue = NativeAPI.DiscCopy_copyBD(nativeDiscCopy, nativeDestination,
                nativeSource, useTemporaryFiles);

            UpdateError(nativeDiscCopy);
            UpdateErrorDevice(nativeDiscCopy, sourceDevice, destinationDevice);
            NativeAPI.DiscCopy_release(nativeDiscCopy);

            return retValue;
        }


        /// <summary>
        /// UpdateError assigns a new ErrorInfo on every operation. A reference kept from an earlier
        /// call therefore keeps that call's values.
        /// </summary>
        public ErrorInfo Error
        {
            get { return _errorInfo; }
        }

        public Device ErrorDevice
        {
            get { return _errorDevice; }
        }



        /// <summary>
        /// Configures the native object in this order: simulate flag, delete-after-burn flag, then
        /// the callback, all before the caller's single native operation. The handle is returned
        /// unchecked, so it may be zero; UpdateError and UpdateErrorDevice both return early on
        /// zero.
        /// </summary>
        private IntPtr CreateNativeDiscCopy()
        {
            IntPtr retValue = NativeAPI.CreateDiscCopy();
            NativeAPI.DiscCopy_setSimulateBurn(retValue, _simulateWrite);
            NativeAPI.DiscCopy_setDeleteImageAfterBurn(retValue, _deleteImageAfterBurn);
            NativeAPI.DiscCopy_setCallback(retValue, _nativeCallback);
            return retValue;
        }
        

        /// <summary>
        /// Starts from a success state (code 0, Success facility, empty message) so that a zero
        /// native handle still leaves a defined result. Otherwise the native error is copied over
        /// those defaults.
        /// </summary>
        private void UpdateError(IntPtr nativeDiscCopy)
        {
            _errorInfo = new ErrorInfo();
            _errorInfo.Code = 0;
            _errorInfo.Facility = ErrorFacility.Success;
            _errorInfo.Message = string.Empty;
            if (IntPtr.Zero == nativeDiscCopy) return;
            IntPtr nativeError = NativeAPI.DiscCopy_error(nativeDiscCopy);
            _errorInfo.CopyFromNative(nativeError);
        }

        private void UpdateErrorDevice(IntPtr nativeDiscCopy, Device srcDevice)
        {
            UpdateErrorDevice(nativeDiscCopy, srcDevice, null);
        }

        /// <summary>
        /// Compares the native error device against the NativeRef of each passed device, source
        /// first. For example, CopyCD with the same Device as both source and destination reports
        /// it via the source branch. A native device that matches neither leaves ErrorDevice null.
        /// </summary>
        private void UpdateErrorDevice(IntPtr nativeDiscCopy, Device srcDevice, Device dstDevice)
        {
            _errorDevice = null;
            if (IntPtr.Zero == nativeDiscCopy) return;
            IntPtr nativeErrorDevice = NativeAPI.DiscCopy_errorDevice(nativeDiscCopy);
            if (IntPtr.Zero != nativeErrorDevice)
            {
                if (srcDevice != null && nativeErrorDevice == srcDevice.NativeRef)
                {
                    _errorDevice = srcDevice;
                    return;
                }
                if (dstDevice != null && nativeErrorDevice == dstDevice.NativeRef)
                {
                    _errorDevice = dstDevice;
                }
            }
        }

        /// <summary>
        /// With no subscribers the copy continues (true). With subscribers, every handler receives
        /// the same args object, so the value left in Continue after the last handler decides the
        /// result.
        /// </summary>
        private bool OnNativeContinueCopy(IntPtr context)
        {
            if (OnContinueCopy != null)
            {
                DiscCopyContinueCopyEventArgs e = new DiscCopyContinueCopyEventArgs();
                OnContinueCopy.Invoke(this, e);
                return e.Continue;
            }
            return true;
        }

        /// <summary>
        /// The unsigned counts are cast to int in an unchecked context. A value above int.MaxValue,
        /// such as 3000000000, arrives as -1294967296.
        /// </summary>
        private void OnNativeProgress(uint position, uint all, IntPtr context)
        {
            if (OnProgress != null)
            {
                DiscCopyProgressEventArgs e = new DiscCopyProgressEventArgs((int)position, (int)all);
                OnProgress.Invoke(this, e);
            }
        }

        /// <summary>
        /// Raises OnTrackStatus only when someone is subscribed; the track index and percent are
        /// forwarded unchanged.
        /// </summary>
        private void OnNativeTrackStatus(int trackIndex, int percent, IntPtr context)
        {
            if (OnTrackStatus != null)
            {
                DiscCopyTrackStatusEventArgs e = new DiscCopyTrackStatusEventArgs(trackIndex, percent);
                OnTrackStatus.Invoke(this, e);
            }
        }

        private void OnNativeStatus(DiscCopyStatus status, IntPtr context)
        {
            if (OnStatus != null)
            {
                DiscCopyStatusEventArgs e = new DiscCopyStatusEventArgs(status);
                OnStatus.Invoke(this, e);
            }
        }
    }
}
