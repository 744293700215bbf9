/*
 * Sends monitor commands for a site's IntelliStream installation to the site's IntelliStream
 * service and identifies cameras and monitors by their integer ResourceIDs. Starting a playback
 * returns a PlaybackControllerWrapper that holds the service's playback Guid. The wrapper calls
 * back into the internal playback methods, and each of those goes through Playback as one command
 * name with an optional value.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business.Client.WCF.Interfaces.Managers;

namespace Syravex.VideoSolutions.Business.Client.Managers
{
    /// <summary>
    /// Drives the monitors of a site's IntelliStream installation through the site's
    /// IntelliStream service. A playback started on a monitor is driven by the
    /// <see cref="PlaybackControllerWrapper"/> it returns.
    /// </summary>
    [SDKCreatable]
    [Guid("BE5E54EA-8D6F-4E30-A6F3-38E8AE84682E")]
    internal class IntelliStreamManager : ManagerSkeleton, IIntelliStreamManager
    {
        internal const string ServiceName = "IntelliStreamManager";

        /// <inheritdoc/>
        public void SwitchCameraOnMonitor(ICamera camera, IMonitor monitor)
        {
            // Both IDs are parsed before any call, so a non-numeric ResourceID fails without
            // reaching the service.
            int cameraID = ID(camera), monitorID = ID(monitor);
            // Call needs a result type, so the lambda returns null.
            Call<IIntelliStreamManagerService, object>(ServiceName, s => { s.SwitchCameraOnMonitor(cameraID, monitorID); return null; });
        }

        void IIntelliStreamManager.StartPlaybackOnMonitor(ICamera camera, IMonitor monitor, DateTime start, DateTime end, DateTime position)
        {
            // The interface's signature returns nothing, so the controller built by the public
            // overload is dropped here.
            StartPlaybackOnMonitor(camera, monitor, start, end, position);
        }

        /// <summary>
        /// Plays the camera's recording from <paramref name="start"/> to <paramref name="end"/> on
        /// the monitor, from <paramref name="position"/>; the playback is driven, and closed, by the
        /// controller returned.
        /// </summary>
        public IPlaybackController StartPlaybackOnMonitor(ICamera camera, IMonitor monitor, DateTime start, DateTime end, DateTime position)
        {
            int cameraID = ID(camera), monitorID = ID(monitor);
            Guid playback = Call<IIntelliStreamManagerService, Guid>(ServiceName, s => s.StartPlaybackOnMonitor(cameraID, monitorID, start, end, position));
            // The wrapper keeps this manager, so its commands go to the same site with the same
            // playback Guid.
            return new PlaybackControllerWrapper(playback, this);
        }

        /// <inheritdoc/>
        public void SwitchToNextCamera(IMonitor monitor)
        {
            int monitorID = ID(monitor);
            Call<IIntelliStreamManagerService, object>(ServiceName, s => { s.SwitchToNextCamera(monitorID); return null; });
        }

        /// <inheritdoc/>
        public void SwitchToPreviousCamera(IMonitor monitor)
        {
            int monitorID = ID(monitor);
            Call<IIntelliStreamManagerService, object>(ServiceName, s => { s.SwitchToPreviousCamera(monitorID); return null; });
        }

        /// <inheritdoc/>
        public void ClearMonitor(IMonitor monitor)
        {
            int monitorID = ID(monitor);
            Call<IIntelliStreamManagerService, object>(ServiceName, s => { s.ClearMonitor(monitorID); return null; });
        }

        #region Playback, as PlaybackControllerWrapper calls it

        internal void Play(Guid _id) { Playback(_id, "Play", null); }
        internal void Stop(Guid _id) { Playback(_id, "Stop", null); }
        internal void Pause(Guid _id) { Playback(_id, "Pause", null); }
        internal void StepBackward(Guid _id) { Playback(_id, "StepBackward", null); }
        internal void StepForward(Guid _id) { Playback(_id, "StepForward", null); }
        internal void Close(Guid _id) { Playback(_id, "Close", null); }
        internal void Seek(Guid _id, DateTime _time) { Playback(_id, "Seek", _time); }
        /// <summary>
        /// The getters unbox the service's object result to the expected type; a result of any
        /// other boxed type throws InvalidCastException.
        /// </summary>
        internal int GetTotalDuration(Guid _id) { return (int)Playback(_id, "GetTotalDuration", null); }
        internal int GetPosition(Guid _id) { return (int)Playback(_id, "GetPosition", null); }
        /// <summary>
        /// The position in seconds is sent boxed as the command's value.
        /// </summary>
        internal void SetPosition(Guid _id, int _seconds) { Playback(_id, "SetPosition", _seconds); }
        internal DateTime GetAbsolutePosition(Guid _id) { return (DateTime)Playback(_id, "GetAbsolutePosition", null); }
        internal void SetAbsolutePosition(Guid _id, DateTime _time) { Playback(_id, "SetAbsolutePosition", _time); }
        internal double GetRate(Guid _id) { return (double)Playback(_id, "GetRate", null); }
        internal void SetRate(Guid _id, double _rate) { Playback(_id, "SetRate", _rate); }
        internal DateTime GetStart(Guid _id) { return (DateTime)Playback(_id, "GetStart", null); }
        internal DateTime GetEnd(Guid _id) { return (DateTime)Playback(_id, "GetEnd", null); }

        #endregion

        private object Playback(Guid _id, string _command, object _value)
        {
            // Each playback command is a single service call that carries the command name; _value
            // is null for commands that take none.
            return Call<IIntelliStreamManagerService, object>(ServiceName, s => s.Playback(_id, _command, _value));
        }

        private static int ID(IDataObject _object)
        {
            // ResourceIDs must be integers in invariant format: int.Parse throws FormatException
            // for other text and ArgumentNullException for null.
            return int.Parse(_object.ResourceID, CultureInfo.InvariantCulture);
        }
    }
}
