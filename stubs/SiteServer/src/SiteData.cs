// Stand-in for the site's server: the in-memory site data it serves, read from its data file,
// and the state its monitors and PTZ cameras are left in by the client's commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business.Client.WCF.DataObjectDCs;

namespace Syravex.Stubs.SiteServer
{
    /// <summary>
    /// The site, its users and their privilege parameters, cameras, camera groups, monitors, tours,
    /// output relays and recordings, as read from the data file, and the state of its PTZ cameras,
    /// monitors, relays and investigations.
    /// </summary>
    public class SiteData
    {
        internal string Name;
        internal readonly Dictionary<string, KeyValuePair<string, string>> Users = new Dictionary<string, KeyValuePair<string, string>>();
        internal readonly Dictionary<string, Dictionary<string, string>> Parameters = new Dictionary<string, Dictionary<string, string>>();
        internal readonly Dictionary<string, Guid[]> Privileges = new Dictionary<string, Guid[]>();
        internal readonly List<CameraDC> Cameras = new List<CameraDC>();
        internal readonly List<CameraGroupDC> Groups = new List<CameraGroupDC>();
        internal readonly Dictionary<int, int[]> GroupCameras = new Dictionary<int, int[]>();
        internal readonly Dictionary<int, PtzState> Ptz = new Dictionary<int, PtzState>();
        internal readonly List<MonitorDC> Monitors = new List<MonitorDC>();
        internal readonly Dictionary<int, MonitorState> MonitorStates = new Dictionary<int, MonitorState>();
        internal readonly Dictionary<int, int[]> Tours = new Dictionary<int, int[]>();
        internal readonly Dictionary<Guid, PlaybackState> Playbacks = new Dictionary<Guid, PlaybackState>();
        internal readonly Dictionary<int, List<OutputRelayDC>> OutputRelays = new Dictionary<int, List<OutputRelayDC>>();
        internal readonly List<Recording> Recordings = new List<Recording>();
        internal readonly Dictionary<int, InvestigationDC> Investigations = new Dictionary<int, InvestigationDC>();
        internal readonly Dictionary<int, List<InvestigationRevisionDC>> Revisions = new Dictionary<int, List<InvestigationRevisionDC>>();
        internal readonly Dictionary<int, byte[]> Files = new Dictionary<int, byte[]>();
        internal int LastInvestigationResourceID;

        /// <summary>The data file's root element, for the elements the other stand-in services read.</summary>
        internal XElement Root;

        /// <summary>
        /// Reads the data file at <paramref name="_path"/>.
        /// </summary>
        public static SiteData Load(string _path)
        {
            XElement site = XDocument.Load(_path).Root;
            SiteData data = new SiteData { Name = (string)site.Attribute("Name"), Root = site };
            foreach (XElement user in site.Elements("User"))
            {
                data.Users[(string)user.Attribute("Login")] = new KeyValuePair<string, string>((string)user.Attribute("Password"), (string)user.Attribute("ResourceID"));
                data.Parameters[(string)user.Attribute("Login")] = user.Elements("Parameter").ToDictionary(
                    e => ((string)e.Attribute("ID")).ToLowerInvariant(), e => (string)e.Attribute("Value"));
                data.Privileges[(string)user.Attribute("Login")] = user.Elements("Privilege").Select(e => (Guid)e.Attribute("ID")).ToArray();
            }
            foreach (XElement camera in site.Elements("Camera"))
            {
                data.Cameras.Add(new CameraDC
                {
                    CameraID = (int)camera.Attribute("ID"),
                    Name = (string)camera.Attribute("Name"),
                    IntelliStreamNumber = (int)camera.Attribute("IntelliStreamNumber"),
                    IsPtz = (bool)camera.Attribute("IsPtz"),
                    HasAudio = (bool)camera.Attribute("HasAudio"),
                    IsConnected = (bool)camera.Attribute("IsConnected"),
                    IsRecording = (bool)camera.Attribute("IsRecording"),
                });
                XElement ptz = camera.Element("Ptz");
                if (ptz != null)
                {
                    data.Ptz[(int)camera.Attribute("ID")] = PtzState.Load(ptz);
                }
            }
            List<XElement> groups = site.Elements("Group").ToList();
            foreach (XElement group in groups)
            {
                int id = (int)group.Attribute("ID");
                int[] cameras = Ids(group);
                int children = groups.Count(g => (int?)g.Attribute("Parent") == id) + cameras.Length;
                data.Groups.Add(new CameraGroupDC(id, (int?)group.Attribute("Parent"), (string)group.Attribute("Name"), children));
                data.GroupCameras[id] = cameras;
            }
            foreach (XElement monitor in site.Elements("Monitor"))
            {
                MonitorDC dc = new MonitorDC
                {
                    MonitorID = (int)monitor.Attribute("ID"),
                    Name = (string)monitor.Attribute("Name"),
                    IntelliStreamNumber = (int)monitor.Attribute("IntelliStreamNumber"),
                    SupportsMultisite = (bool)monitor.Attribute("SupportsMultisite"),
                };
                data.Monitors.Add(dc);
                data.MonitorStates[dc.MonitorID] = new MonitorState();
            }
            foreach (XElement tour in site.Elements("Tour"))
            {
                data.Tours[(int)tour.Attribute("ID")] = Ids(tour);
            }
            foreach (XElement relay in site.Elements("OutputRelay"))
            {
                int camera = (int)relay.Attribute("Camera");
                if (!data.OutputRelays.ContainsKey(camera))
                {
                    data.OutputRelays[camera] = new List<OutputRelayDC>();
                }
                data.OutputRelays[camera].Add(new OutputRelayDC
                {
                    OutputRelayID = (int)relay.Attribute("ID"),
                    Name = (string)relay.Attribute("Name"),
                    State = (OutputRelayStates)Enum.Parse(typeof(OutputRelayStates), (string)relay.Attribute("State")),
                });
            }
            foreach (XElement recording in site.Elements("Recording"))
            {
                data.Recordings.Add(new Recording
                {
                    CameraID = (int)recording.Attribute("Camera"),
                    Start = (DateTime)recording.Attribute("Start"),
                    End = (DateTime)recording.Attribute("End"),
                    Video = (string)recording.Attribute("Video"),
                    Audio = (string)recording.Attribute("Audio"),
                });
            }
            // The recorder records each camera set to record from the moment it starts, beside the
            // data file's recordings.
            DateTime started = DateTime.Now;
            foreach (CameraDC camera in data.Cameras.Where(c => c.IsRecording))
            {
                string clip = "Recorder1/" + camera.CameraID + "/" + started.ToString("yyyyMMdd-HHmmss", CultureInfo.InvariantCulture);
                data.Recordings.Add(new Recording { CameraID = camera.CameraID, Start = started, Running = true, Video = clip + ".vid", Audio = camera.HasAudio ? clip + ".aud" : null });
            }
            foreach (XElement investigation in site.Elements("Investigation"))
            {
                string owner = (string)investigation.Attribute("Owner");
                InvestigationDC saved = new InvestigationDC
                {
                    InvestigationID = (int)investigation.Attribute("ID"),
                    Name = (string)investigation.Attribute("Name"),
                    Description = (string)investigation.Attribute("Description"),
                    Privileges = (InvestigationPrivileges)Enum.Parse(typeof(InvestigationPrivileges), (string)investigation.Attribute("Privileges") ?? "Normal"),
                    OwnerLogin = owner,
                    OwnerResourceID = data.Users[owner].Value,
                    CreationTime = (DateTime)investigation.Attribute("Created"),
                    Attachments = new List<InvestigationAttachmentDC>(),
                    ChildIDs = new List<int>(),
                };
                data.Investigations[saved.InvestigationID] = saved;
                data.Revisions[saved.InvestigationID] = new List<InvestigationRevisionDC>();
                data.LastInvestigationResourceID = Math.Max(data.LastInvestigationResourceID, saved.InvestigationID);
            }
            return data;
        }

        private static int[] Ids(XElement _element)
        {
            return ((string)_element.Attribute("Cameras") ?? string.Empty)
                .Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(c => int.Parse(c, CultureInfo.InvariantCulture)).ToArray();
        }
    }

    /// <summary>
    /// A PTZ camera: what it supports, what it stores, where it points and who holds its lock.
    /// </summary>
    internal class PtzState
    {
        public int PresetCount, PatternCount, AuxiliaryCount, Commands, Extended, Menus, PatternFeatures, PresetFeatures;
        public string AuxiliaryFeatures;
        public PtzPositionDC Position = new PtzPositionDC();
        public readonly SortedDictionary<int, KeyValuePair<string, PtzPositionDC>> Presets = new SortedDictionary<int, KeyValuePair<string, PtzPositionDC>>();
        public readonly SortedDictionary<int, string> Patterns = new SortedDictionary<int, string>();
        public readonly Dictionary<string, int> Speeds = new Dictionary<string, int>();
        public readonly HashSet<int> AuxiliariesOn = new HashSet<int>();
        public bool AutoPan, MenuShown;
        public int FocusMode;
        public int IrisMode;
        public string LastMenuKey;
        public int? RunningPattern, RecordingPattern;
        public string LockedBy;

        public static PtzState Load(XElement _ptz)
        {
            PtzState state = new PtzState
            {
                PresetCount = (int)_ptz.Attribute("Presets"),
                PatternCount = (int)_ptz.Attribute("Patterns"),
                AuxiliaryCount = (int)_ptz.Attribute("Auxiliaries"),
                Commands = (int)_ptz.Attribute("Commands"),
                Extended = (int)_ptz.Attribute("Extended"),
                Menus = (int)_ptz.Attribute("Menus"),
                PatternFeatures = (int)_ptz.Attribute("PatternFeatures"),
                PresetFeatures = (int)_ptz.Attribute("PresetFeatures"),
                AuxiliaryFeatures = (string)_ptz.Attribute("AuxiliaryFeatures"),
            };
            foreach (XElement preset in _ptz.Elements("Preset"))
            {
                state.Presets[(int)preset.Attribute("Number")] = new KeyValuePair<string, PtzPositionDC>((string)preset.Attribute("Name"),
                    new PtzPositionDC { Pan = (double)preset.Attribute("Pan"), Tilt = (double)preset.Attribute("Tilt"), Zoom = (double)preset.Attribute("Zoom") });
            }
            foreach (XElement pattern in _ptz.Elements("Pattern"))
            {
                state.Patterns[(int)pattern.Attribute("Number")] = (string)pattern.Attribute("Name");
            }
            return state;
        }
    }

    /// <summary>
    /// What a monitor shows: a camera (live or played back), a tour, or nothing.
    /// </summary>
    internal class MonitorState
    {
        public int? CameraID;
        public int? TourID;
        public int TourIndex;
        public Guid? Playback;
    }

    /// <summary>
    /// A recorded playback running on a monitor.
    /// </summary>
    internal class PlaybackState
    {
        public int CameraID, MonitorID;
        public DateTime Start, End, Position;
        public double Rate = 1;
        public string State = "Play";
    }

    /// <summary>
    /// A recorded span of a camera and where its video and audio clips are. A recording still
    /// running reaches up to now.
    /// </summary>
    internal class Recording
    {
        public int CameraID;
        public DateTime Start;
        public string Video, Audio;
        public bool Running;
        private DateTime m_End;

        public DateTime End
        {
            get { return Running ? DateTime.Now : m_End; }
            set { m_End = value; }
        }
    }
}
