// Stand-in for the site's server: the output relay and recorded content services, over the relays
// and recordings of the in-memory SiteData. No device is switched: a relay's state is kept as data.
using System;
using System.Collections.Generic;
using System.Linq;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business.Client.WCF.DataObjectDCs;

namespace Syravex.Stubs.SiteServer
{
    internal partial class SiteService
    {
        public List<OutputRelayDC> GetOutputRelaysByCameraID(int _cameraID)
        {
            List<OutputRelayDC> relays;
            return Data.OutputRelays.TryGetValue(_cameraID, out relays) ? relays : new List<OutputRelayDC>();
        }

        public void SetOutputRelayState(int _outputRelayID, OutputRelayStates _state)
        {
            lock (Data)
            {
                OutputRelayDC relay = Data.OutputRelays.Values.SelectMany(r => r).FirstOrDefault(r => r.OutputRelayID == _outputRelayID);
                if (relay == null)
                {
                    throw Sessions.Fault(ClientSDKErrors.ObjectDoesNotExist, "The output relay does not exist.");
                }
                relay.State = _state;
            }
        }

        /// <summary>
        /// The clips of the recordings of the camera that overlap the span, joined by ';'.
        /// </summary>
        public ClipContentDC GetClips(int _cameraID, DateTime _start, DateTime _end)
        {
            List<Recording> recordings = Data.Recordings.Where(r => r.CameraID == _cameraID && r.Start <= _end && r.End >= _start).ToList();
            return new ClipContentDC
            {
                Video = string.Join(";", recordings.Where(r => !string.IsNullOrEmpty(r.Video)).Select(r => r.Video)),
                Audio = string.Join(";", recordings.Where(r => !string.IsNullOrEmpty(r.Audio)).Select(r => r.Audio)),
            };
        }

        public RecordingsRangeDC GetAvailableRecordingsRange(int _cameraID)
        {
            List<Recording> recordings = Data.Recordings.Where(r => r.CameraID == _cameraID).ToList();
            if (recordings.Count == 0)
            {
                throw Sessions.Fault(ClientSDKErrors.NoClipsFound, "The camera has no recordings.");
            }
            return new RecordingsRangeDC { OldestClipStartTime = recordings.Min(r => r.Start), RecentClipEndTime = recordings.Max(r => r.End) };
        }
    }
}
