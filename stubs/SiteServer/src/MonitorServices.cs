// Stand-in for the site's server: the monitor, tour and IntelliStream services, over the monitors
// and tours of the in-memory SiteData. No video reaches a monitor: what each shows is kept as state.
using System;
using System.Collections.Generic;
using System.Linq;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business.Client.WCF.DataObjectDCs;

namespace Syravex.Stubs.SiteServer
{
    internal partial class SiteService
    {
        public List<MonitorDC> GetMonitors()
        {
            return Data.Monitors;
        }

        public void StartTour(int _tourID, int _monitorID)
        {
            lock (Data)
            {
                int[] cameras;
                if (!Data.Tours.TryGetValue(_tourID, out cameras))
                {
                    throw Sessions.Fault(ClientSDKErrors.ObjectDoesNotExist, "The tour does not exist.");
                }
                MonitorState monitor = Monitor(_monitorID);
                monitor.TourID = _tourID;
                monitor.TourIndex = 0;
                Show(monitor, cameras.Length > 0 ? cameras[0] : (int?)null);
            }
        }

        public void SwitchCameraOnMonitor(int _cameraID, int _monitorID)
        {
            lock (Data)
            {
                MonitorState monitor = Monitor(_monitorID);
                Camera(_cameraID);
                monitor.TourID = null;
                Show(monitor, _cameraID);
            }
        }

        public Guid StartPlaybackOnMonitor(int _cameraID, int _monitorID, DateTime _start, DateTime _end, DateTime _position)
        {
            lock (Data)
            {
                MonitorState monitor = Monitor(_monitorID);
                CameraDC camera = Camera(_cameraID);
                if (_start > _end)
                {
                    throw Sessions.Fault(ClientSDKErrors.IntelliStreamStartGreaterThanEnd, "The playback's start is after its end.");
                }
                if (_position < _start || _position > _end)
                {
                    throw Sessions.Fault(ClientSDKErrors.IntelliStreamInitialPositionOutOfRange, "The initial position is out of the playback's range.");
                }
                if (!camera.IsRecording)
                {
                    throw Sessions.Fault(ClientSDKErrors.IntelliStreamRecordedClipsNotAvailableForPlayback, "The camera has no recorded clips to play.");
                }
                monitor.TourID = null;
                Show(monitor, _cameraID);
                Guid id = Guid.NewGuid();
                Data.Playbacks[id] = new PlaybackState { CameraID = _cameraID, MonitorID = _monitorID, Start = _start, End = _end, Position = _position };
                monitor.Playback = id;
                return id;
            }
        }

        public void SwitchToNextCamera(int _monitorID)
        {
            Step(_monitorID, 1);
        }

        public void SwitchToPreviousCamera(int _monitorID)
        {
            Step(_monitorID, -1);
        }

        public void ClearMonitor(int _monitorID)
        {
            lock (Data)
            {
                MonitorState monitor = Monitor(_monitorID);
                monitor.TourID = null;
                Show(monitor, null);
            }
        }

        public object Playback(Guid _playbackID, string _command, object _value)
        {
            lock (Data)
            {
                PlaybackState playback;
                if (!Data.Playbacks.TryGetValue(_playbackID, out playback))
                {
                    throw Sessions.Fault(ClientSDKErrors.UnusedPlaybackController, "The playback is no longer running.");
                }
                switch (_command)
                {
                    case "Play":
                    case "Pause":
                        playback.State = _command;
                        return null;
                    case "Stop":
                        playback.State = _command;
                        playback.Position = playback.Start;
                        return null;
                    case "StepForward":
                    case "StepBackward":
                        playback.State = "Pause";
                        MoveTo(playback, playback.Position.AddSeconds(_command == "StepForward" ? 1 : -1), true);
                        return null;
                    case "Seek":
                    case "SetAbsolutePosition":
                        MoveTo(playback, (DateTime)_value, false);
                        return null;
                    case "SetPosition":
                        MoveTo(playback, playback.Start.AddSeconds((int)_value), false);
                        return null;
                    case "SetRate":
                        if ((double)_value == 0)
                        {
                            throw Sessions.Fault(ClientSDKErrors.InvalidPlaybackRate, "The playback rate is not valid.");
                        }
                        playback.Rate = (double)_value;
                        return null;
                    case "Close":
                        Data.Playbacks.Remove(_playbackID);
                        if (Data.MonitorStates[playback.MonitorID].Playback == _playbackID)
                        {
                            Data.MonitorStates[playback.MonitorID].Playback = null;
                        }
                        return null;
                    case "GetTotalDuration":
                        return (int)(playback.End - playback.Start).TotalSeconds;
                    case "GetPosition":
                        return (int)(playback.Position - playback.Start).TotalSeconds;
                    case "GetAbsolutePosition":
                        return playback.Position;
                    case "GetRate":
                        return playback.Rate;
                    case "GetStart":
                        return playback.Start;
                    case "GetEnd":
                        return playback.End;
                    default:
                        throw Sessions.Fault(ClientSDKErrors.GeneralError, "Unknown playback command " + _command + ".");
                }
            }
        }

        private static void MoveTo(PlaybackState _playback, DateTime _position, bool _clamp)
        {
            if (_position < _playback.Start || _position > _playback.End)
            {
                if (!_clamp)
                {
                    throw Sessions.Fault(ClientSDKErrors.IntelliStreamInitialPositionOutOfRange, "The position is out of the playback's range.");
                }
                _position = _position < _playback.Start ? _playback.Start : _playback.End;
            }
            _playback.Position = _position;
        }

        /// <summary>
        /// Shows the next (<paramref name="_step"/> 1) or previous (-1) camera on the monitor: of
        /// its tour when one runs, else of the site's cameras in IntelliStream number order.
        /// </summary>
        private void Step(int _monitorID, int _step)
        {
            lock (Data)
            {
                MonitorState monitor = Monitor(_monitorID);
                int[] cameras = monitor.TourID.HasValue
                    ? Data.Tours[monitor.TourID.Value]
                    : Data.Cameras.OrderBy(c => c.IntelliStreamNumber).Select(c => c.CameraID).ToArray();
                if (cameras.Length == 0)
                {
                    return;
                }
                int index = monitor.TourID.HasValue ? monitor.TourIndex : Array.IndexOf(cameras, monitor.CameraID ?? -1);
                index = index < 0 ? (_step > 0 ? 0 : cameras.Length - 1) : (index + _step + cameras.Length) % cameras.Length;
                monitor.TourIndex = index;
                Show(monitor, cameras[index]);
            }
        }

        private void Show(MonitorState _monitor, int? _cameraID)
        {
            if (_monitor.Playback.HasValue)
            {
                Data.Playbacks.Remove(_monitor.Playback.Value);
                _monitor.Playback = null;
            }
            _monitor.CameraID = _cameraID;
        }

        private MonitorState Monitor(int _monitorID)
        {
            MonitorState monitor;
            if (!Data.MonitorStates.TryGetValue(_monitorID, out monitor))
            {
                throw Sessions.Fault(ClientSDKErrors.IntelliStreamMonitorNotConfigured, "The monitor is not configured.");
            }
            return monitor;
        }

        private CameraDC Camera(int _cameraID)
        {
            CameraDC camera = Data.Cameras.FirstOrDefault(c => c.CameraID == _cameraID);
            if (camera == null)
            {
                throw Sessions.Fault(ClientSDKErrors.IntelliStreamCameraNotConfigured, "The camera is not configured.");
            }
            return camera;
        }
    }
}
