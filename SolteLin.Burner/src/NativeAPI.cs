// Stand-in for the native burning engine that the SolteLin.Burner wrappers call through NativeAPI.
// The engine is a device layer (it drives CD/DVD/BD recorders) and its library is not on this
// machine. This stand-in keeps the engine's handle-based calls: an engine starts and shuts down,
// its device enumerator finds no recorder, errors are reported through error handles, and the
// library accepts no licence. As no recorder is found, no device handle is ever handed out, so the
// calls that need a device (features, disc info, media, writing) fail when reached.
using System;
using System.Runtime.InteropServices;

namespace SolteLin.Burner
{
    /// <summary>
    /// The engine calls the wrappers use, served by a managed stand-in of the native engine.
    /// </summary>
    internal static class NativeAPI
    {
        #region Handles

        /// <summary>
        /// One error slot of an engine object; error handles point at it.
        /// </summary>
        private class NativeError
        {
            /// <summary>
            /// A fresh slot has Code 0 and Facility Success, which is the no-error state;
            /// Engine_initialize restores that state.
            /// </summary>
            public int Code;
            public ErrorFacility Facility = ErrorFacility.Success;
            public string Message = string.Empty;

            /// <summary>
            /// All three fields are overwritten together, so a slot only ever holds the latest
            /// error and earlier ones are lost.
            /// </summary>
            public void Set(ErrorFacility facility, int code, string message)
            {
                Facility = facility;
                Code = code;
                Message = message;
            }
        }

        private class NativeEngine
        {
            /// <summary>
            /// The slot is readonly, so the error handle made for it at creation keeps pointing at
            /// the same object for the engine's whole life.
            /// </summary>
            public readonly NativeError Error = new NativeError();
            public IntPtr ErrorHandle;
            public EngineCallbackC Callback;
            /// <summary>
            /// Gates Engine_createDeviceEnumerator. Engine_initialize sets it, Engine_shutdown
            /// clears it, and a shut-down engine can be initialized again.
            /// </summary>
            public bool Initialized;
        }

        private class NativeDeviceEnum
        {
            public readonly NativeError Error = new NativeError();
            public IntPtr ErrorHandle;
            /// <summary>
            /// Starts empty and is only read and written through DeviceEnum_callerNameString and
            /// DeviceEnum_setCallerName; a null name is stored and returned as is.
            /// </summary>
            public string CallerName = string.Empty;
        }

        /// <summary>Error code of a call that needs a recorder when none was found.</summary>
        private const int NoDeviceCode = 1;
        /// <summary>Error code of a call made before the engine was initialized.</summary>
        private const int NotInitializedCode = 2;

        /// <summary>
        /// GCHandle.Alloc with the default Normal type keeps the object reachable until the handle
        /// is freed, so every Alloc here must be matched by a Free in a release call. The IntPtr is
        /// an opaque handle to the managed object, not its address.
        /// </summary>
        private static IntPtr Alloc(object value)
        {
            return GCHandle.ToIntPtr(GCHandle.Alloc(value));
        }

        /// <summary>
        /// A zero handle throws ArgumentNullException. A handle to another type fails the cast with
        /// InvalidCastException, for example an engine's error handle passed to Engine_error.
        /// </summary>
        private static T Get<T>(IntPtr handle) where T : class
        {
            if (IntPtr.Zero == handle) throw new ArgumentNullException("handle");
            return (T)GCHandle.FromIntPtr(handle).Target;
        }

        private static void Free(IntPtr handle)
        {
            // Zero is ignored, so releasing an object whose error handle was never set does no
            // harm.
            if (IntPtr.Zero != handle) GCHandle.FromIntPtr(handle).Free();
        }

        /// <summary>
        /// The answer of every call that needs a device: the engine found no recorder, so no
        /// device, features, disc-info or speed handle exists.
        /// </summary>
        private static InvalidOperationException NoDevice()
        {
            // Every device-level call throws this same exception; none of them reads its handle
            // argument.
            return new InvalidOperationException("The burning engine found no recorder on this machine; no device handle exists.");
        }

        #endregion

        #region Library

        internal static bool Library_initialize()
        {
            // Always succeeds; there is nothing to set up, and Library_shutdown correspondingly
            // does nothing.
            return true;
        }

        /// <summary>
        /// Licence check of the engine: the stand-in can validate no licence, so it accepts none.
        /// </summary>
        internal static bool Library_setLicense(string license)
        {
            // Returns false for every input, empty and null included.
            return false;
        }

        internal static void Library_shutdown()
        {
        }

        #endregion

        #region Errors

        /// <summary>
        /// Reads the slot as it is now, so a later failing call on the owning engine or enumerator
        /// changes what these return for the same handle.
        /// </summary>
        internal static int ErrorInfo_code(IntPtr error) { return Get<NativeError>(error).Code; }
        internal static ErrorFacility ErrorInfo_facility(IntPtr error) { return Get<NativeError>(error).Facility; }
        internal static string ErrorInfo_messageString(IntPtr error) { return Get<NativeError>(error).Message; }

        #endregion

        #region Engine

        internal delegate void EngineCallback_onDeviceChange(string devicePath, int deviceIndex, bool arrival, IntPtr context);
        internal delegate void EngineCallback_onMediaChange(string devicePath, int deviceIndex, bool arrival, IntPtr context);

        /// <summary>
        /// Device and media notifications of an engine.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal class EngineCallbackC
        {
            /// <summary>
            /// With sequential layout, the field order is the marshalled layout, so the order of
            /// these two delegates must not change.
            /// </summary>
            public EngineCallback_onDeviceChange onDeviceChange;
            public EngineCallback_onMediaChange onMediaChange;
        }

        /// <summary>
        /// Two handles come out of one call: the one returned, and the error slot's handle reached
        /// through Engine_error. The engine starts uninitialized, and only Engine_release frees
        /// both handles.
        /// </summary>
        internal static IntPtr CreateEngine()
        {
            NativeEngine engine = new NativeEngine();
            engine.ErrorHandle = Alloc(engine.Error);
            return Alloc(engine);
        }

        internal static bool Engine_initialize(IntPtr engine)
        {
            NativeEngine e = Get<NativeEngine>(engine);
            e.Initialized = true;
            // Initializing clears any earlier error, for example NotInitializedCode left by an
            // enumerator request made too early.
            e.Error.Set(ErrorFacility.Success, 0, string.Empty);
            return true;
        }

        internal static void Engine_shutdown(IntPtr engine)
        {
            // The handles stay valid after shutdown; only Engine_release frees them.
            Get<NativeEngine>(engine).Initialized = false;
        }

        internal static void Engine_release(IntPtr engine)
        {
            NativeEngine e = Get<NativeEngine>(engine);
            // The error handle is freed first, while the engine object is still reachable through
            // its own handle. Afterwards both handles, including any taken from Engine_error, are
            // invalid.
            Free(e.ErrorHandle);
            Free(engine);
        }

        internal static IntPtr Engine_error(IntPtr engine) { return Get<NativeEngine>(engine).ErrorHandle; }

        /// <summary>
        /// Keeps the notification target; no recorder arrives or leaves here, so it is never called.
        /// </summary>
        internal static void Engine_setCallback(IntPtr engine, EngineCallbackC callback)
        {
            Get<NativeEngine>(engine).Callback = callback;
        }

        internal static IntPtr Engine_createDeviceEnumerator(IntPtr engine)
        {
            NativeEngine e = Get<NativeEngine>(engine);
            // Before Engine_initialize the error goes on the engine with facility Engine and
            // NotInitializedCode, and zero is returned. The caller must therefore read the
            // engine's error, since no enumerator exists.
            if (!e.Initialized)
            {
                e.Error.Set(ErrorFacility.Engine, NotInitializedCode, "The engine is not initialized.");
                return IntPtr.Zero;
            }
            // An enumerator has its own two handles and its own error slot. Engine_release doesn't
            // free them, so each one needs DeviceEnum_release.
            NativeDeviceEnum deviceEnum = new NativeDeviceEnum();
            deviceEnum.ErrorHandle = Alloc(deviceEnum.Error);
            return Alloc(deviceEnum);
        }

        internal static IntPtr Engine_createDeviceFromHandle(IntPtr engine, IntPtr handle)
        {
            // Whatever handle is given, the call fails: the engine's error gets facility Device
            // and NoDeviceCode, and zero is returned.
            Get<NativeEngine>(engine).Error.Set(ErrorFacility.Device, NoDeviceCode, "No recorder stands behind the given handle.");
            return IntPtr.Zero;
        }

        #endregion

        #region Device enumerator

        /// <summary>No recorder is found on this machine.</summary>
        internal static int DeviceEnum_count(IntPtr deviceEnum)
        {
            // The lookup only checks the handle, throwing on zero. The count is always 0, so a
            // loop from 0 to count - 1 never calls DeviceEnum_createDevice.
            Get<NativeDeviceEnum>(deviceEnum);
            return 0;
        }

        internal static IntPtr DeviceEnum_createDevice(IntPtr deviceEnum, int index, bool exclusiveAccess)
        {
            // Any index fails, and the error goes on the enumerator, not the engine; index 0 gives
            // "No device has index 0.".
            Get<NativeDeviceEnum>(deviceEnum).Error.Set(ErrorFacility.Device, NoDeviceCode, "No device has index " + index + ".");
            return IntPtr.Zero;
        }

        internal static IntPtr DeviceEnum_createDeviceFromSystemPath(IntPtr deviceEnum, string systemPath, bool exclusiveAccess)
        {
            // The path is joined into the message unchanged; a null path gives "No device has the
            // path .".
            Get<NativeDeviceEnum>(deviceEnum).Error.Set(ErrorFacility.Device, NoDeviceCode, "No device has the path " + systemPath + ".");
            return IntPtr.Zero;
        }

        internal static string DeviceEnum_callerNameString(IntPtr deviceEnum) { return Get<NativeDeviceEnum>(deviceEnum).CallerName; }
        internal static void DeviceEnum_setCallerName(IntPtr deviceEnum, string name) { Get<NativeDeviceEnum>(deviceEnum).CallerName = name; }
        internal static IntPtr DeviceEnum_error(IntPtr deviceEnum) { return Get<NativeDeviceEnum>(deviceEnum).ErrorHandle; }

        internal static void DeviceEnum_release(IntPtr deviceEnum)
        {
            // Same order as Engine_release: the error slot first, then the enumerator itself.
            NativeDeviceEnum e = Get<NativeDeviceEnum>(deviceEnum);
            Free(e.ErrorHandle);
            Free(deviceEnum);
        }

        #endregion

        #region Device (no handle exists: see NoDevice)

        /// <summary>
        /// Device-level calls throw instead of setting an error slot, because no device object
        /// exists to hold one. Even releasing, with any handle including zero, throws.
        /// </summary>
        internal static void Device_release(IntPtr device) { throw NoDevice(); }
        internal static IntPtr Device_error(IntPtr device) { throw NoDevice(); }
        internal static IntPtr Device_handle(IntPtr device) { throw NoDevice(); }
        internal static char Device_driveLetter(IntPtr device) { throw NoDevice(); }
        /// <summary>
        /// The features handles of the CD, DVD and BD groups below can only come from these three
        /// calls, which throw first.
        /// </summary>
        internal static IntPtr Device_cdFeatures(IntPtr device) { throw NoDevice(); }
        internal static IntPtr Device_dvdFeatures(IntPtr device) { throw NoDevice(); }
        internal static IntPtr Device_bdFeatures(IntPtr device) { throw NoDevice(); }
        /// <summary>
        /// Disc information is only reachable through this call, so the DiscInfo accessors and
        /// DiscInfo_release below throw in the same way.
        /// </summary>
        internal static IntPtr Device_readDiscInfo(IntPtr device) { throw NoDevice(); }
        internal static void DiscInfo_release(IntPtr discInfo) { throw NoDevice(); }
        internal static int Device_newSessionStartAddress(IntPtr device) { throw NoDevice(); }
        internal static int Device_writeSpeedKB(IntPtr device) { throw NoDevice(); }
        internal static void Device_setWriteSpeedKB(IntPtr device, int speedKB) { throw NoDevice(); }
        /// <summary>
        /// The speed enumerator calls that follow depend on a handle only this call could give.
        /// </summary>
        internal static IntPtr Device_writeSpeeds(IntPtr device) { throw NoDevice(); }
        internal static int SpeedEnum_count(IntPtr speeds) { throw NoDevice(); }
        internal static int SpeedEnum_transferRateKB(IntPtr speeds, int index) { throw NoDevice(); }
        internal static void SpeedEnum_release(IntPtr speeds) { throw NoDevice(); }
        internal static bool Device_refresh(IntPtr device) { throw NoDevice(); }
        internal static MediaReady Device_mediaState(IntPtr device) { throw NoDevice(); }
        internal static long Device_mediaFreeSpace(IntPtr device) { throw NoDevice(); }
        internal static int Device_unitReady(IntPtr device) { throw NoDevice(); }
        internal static bool Device_isMediaBlank(IntPtr device) { throw NoDevice(); }
        internal static bool Device_isMediaCD(IntPtr device) { throw NoDevice(); }
        internal static bool Device_isMediaDVD(IntPtr device) { throw NoDevice(); }
        internal static bool Device_isMediaBD(IntPtr device) { throw NoDevice(); }
        internal static bool Device_eject(IntPtr device, bool eject) { throw NoDevice(); }

        /// <summary>
        /// CD, DVD and BD capability queries all throw NoDevice, whatever features handle is
        /// passed.
        /// </summary>
        internal static bool CDFeatures_canWriteCDRW(IntPtr features) { throw NoDevice(); }

        internal static bool DVDFeatures_canReadDVDMinusR(IntPtr features) { throw NoDevice(); }
        internal static bool DVDFeatures_canReadDVDMinusRDL(IntPtr features) { throw NoDevice(); }
        internal static bool DVDFeatures_canReadDVDMinusRW(IntPtr features) { throw NoDevice(); }
        internal static bool DVDFeatures_canReadDVDPlusR(IntPtr features) { throw NoDevice(); }
        internal static bool DVDFeatures_canReadDVDPlusRDL(IntPtr features) { throw NoDevice(); }
        internal static bool DVDFeatures_canReadDVDPlusRW(IntPtr features) { throw NoDevice(); }
        internal static bool DVDFeatures_canReadDVDRam(IntPtr features) { throw NoDevice(); }
        internal static bool DVDFeatures_canReadDVDRom(IntPtr features) { throw NoDevice(); }
        internal static bool DVDFeatures_canWriteDVDMinusR(IntPtr features) { throw NoDevice(); }
        internal static bool DVDFeatures_canWriteDVDMinusRDL(IntPtr features) { throw NoDevice(); }
        internal static bool DVDFeatures_canWriteDVDMinusRW(IntPtr features) { throw NoDevice(); }
        internal static bool DVDFeatures_canWriteDVDPlusR(IntPtr features) { throw NoDevice(); }
        internal static bool DVDFeatures_canWriteDVDPlusRDL(IntPtr features) { throw NoDevice(); }
        internal static bool DVDFeatures_canWriteDVDPlusRW(IntPtr features) { throw NoDevice(); }
        internal static bool DVDFeatures_canWriteDVDRam(IntPtr features) { throw NoDevice(); }

        internal static bool BDFeatures_canReadBDR(IntPtr features) { throw NoDevice(); }
        internal static bool BDFeatures_canReadBDRE(IntPtr features) { throw NoDevice(); }
        internal static bool BDFeatures_canReadBDRom(IntPtr features) { throw NoDevice(); }
        internal static bool BDFeatures_canWriteBDR(IntPtr features) { throw NoDevice(); }
        internal static bool BDFeatures_canWriteBDRE(IntPtr features) { throw NoDevice(); }
        /// <summary>
        /// The BD version enumerators and the version accessors below throw in the same way,
        /// whatever handle or index is given.
        /// </summary>
        internal static IntPtr BDFeatures_bdreReadVersions(IntPtr features) { throw NoDevice(); }
        internal static IntPtr BDFeatures_bdrReadVersions(IntPtr features) { throw NoDevice(); }
        internal static IntPtr BDFeatures_bdromReadVersions(IntPtr features) { throw NoDevice(); }
        internal static IntPtr BDFeatures_bdreWriteVersions(IntPtr features) { throw NoDevice(); }
        internal static IntPtr BDFeatures_bdrWriteVersions(IntPtr features) { throw NoDevice(); }
        internal static int BDVersionEnum_count(IntPtr versions) { throw NoDevice(); }
        internal static IntPtr BDVersionEnum_at(IntPtr versions, int index) { throw NoDevice(); }
        internal static int BDVersion_mediaClass(IntPtr version) { throw NoDevice(); }
        internal static int BDVersion_mediaVersion(IntPtr version) { throw NoDevice(); }

        /// <summary>
        /// Disc status, track, session and erasability queries all throw NoDevice.
        /// </summary>
        internal static DiscStatus DiscInfo_discStatus(IntPtr discInfo) { throw NoDevice(); }
        internal static int DiscInfo_firstTrack(IntPtr discInfo) { throw NoDevice(); }
        internal static int DiscInfo_lastTrack(IntPtr discInfo) { throw NoDevice(); }
        internal static bool DiscInfo_isErasable(IntPtr discInfo) { throw NoDevice(); }
        internal static int DiscInfo_sessions(IntPtr discInfo) { throw NoDevice(); }
        internal static SessionState DiscInfo_sessionState(IntPtr discInfo) { throw NoDevice(); }

        #endregion

        #region Data disc burning

        /// <summary>
        /// Each callback gets back the context pointer passed with it; onContinueBurn is the only
        /// one that returns a value to the engine.
        /// </summary>
        internal delegate void DataDiscCallback_onStatus(DataDiscStatus status, IntPtr context);
        internal delegate void DataDiscCallback_onProgress(long position, long all, IntPtr context);
        internal delegate void DataDiscCallback_onFileStatus(int fileNumber, string fileName, int percentWritten, IntPtr context);
        internal delegate bool DataDiscCallback_onContinueBurn(IntPtr context);

        /// <summary>
        /// Notifications of a data-disc burn.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal class DataDiscCallback
        {
            /// <summary>
            /// Sequential layout makes this field order the marshalled layout, so the four
            /// delegates must keep it.
            /// </summary>
            public DataDiscCallback_onStatus onStatus;
            public DataDiscCallback_onProgress onProgress;
            public DataDiscCallback_onFileStatus onFileStatus;
            public DataDiscCallback_onContinueBurn onContinueBurn;
        }

        /// <summary>
        /// Reads the file-system tree of the given track of the disc in the device.
        /// </summary>
        internal static DataFile Device_readTrackLayout(IntPtr device, int track) { throw NoDevice(); }

        /// <summary>
        /// Burns the disc's image (its layout, with the files in the given order) to the disc in the
        /// device, using the disc's settings.
        /// </summary>
        internal static bool Device_writeDataDisc(IntPtr device, DataDisc disc, DataFile[] files, DataDiscCallback callback)
        {
            // Throws before looking at the disc, files or callback, so no callback is ever
            // invoked.
            throw NoDevice();
        }

        #endregion
    }
}
