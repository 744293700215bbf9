/*
 * Every lookup here reads the site's whole camera list from the camera service and picks cameras
 * out on the client. GetCameras applies a CameraFilter in memory, which holds name patterns and
 * resource IDs, and only then caps the count. ToCamera turns each kept record into a Camera tied
 * to the site's camera group manager. Save sends a camera back and raises CameraChanged, and the
 * PTZ managers created here report status through OnPtzStatusChanged. Still images come back as
 * encoded bytes, asked for by the camera's numeric ID.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business.Common.Exceptions;
using Syravex.VideoSolutions.Business.Client.WCF.DataObjectDCs;
using Syravex.VideoSolutions.Business.Client.WCF.Interfaces.Managers;

namespace Syravex.VideoSolutions.Business.Client.Managers
{
    /// <summary>
    /// The cameras of a site, read from the site's camera service and filtered here.
    /// </summary>
    [SDKCreatable]
    [Guid("730FFF56-0FD7-4AA1-BAC4-32C58E599DDE")]
    internal class CameraManager : ManagerSkeleton, ICameraManager
    {
        internal const string ServiceName = "CameraManager";
        private const string CameraGroupManagerID = "1C8FA405-DCD0-4312-A4A9-E6224205F1D9";

        /// <inheritdoc/>
        public event CameraChangedEventHandler CameraChanged;

        /// <inheritdoc/>
        public event PtzStatusChangedEventHandler PtzStatusChanged;

        /// <inheritdoc/>
        public ICameraFilter NewCameraFilter()
        {
            return new CameraFilter();
        }

        /// <inheritdoc/>
        public DataObjectCollection GetCameras(ICameraFilter filter)
        {
            // Each call fetches the full list; filtering and the cap happen afterwards, on the
            // client.
            IEnumerable<CameraDC> cameras = Call<ICameraManagerService, List<CameraDC>>(ServiceName, s => s.GetCameras());
            CameraFilter cameraFilter = filter as CameraFilter;
            // A null filter, or an ICameraFilter of another type, returns every camera unfiltered.
            if (cameraFilter != null)
            {
                cameras = cameras.Where(cameraFilter.Keeps);
                // Take runs after Where, so the cap counts kept cameras only, and zero or less
                // means no cap. Example: 10 cameras, 4 kept, maximum 2 gives the first 2 kept, in
                // the service's order.
                if (cameraFilter.MaximumNumberOfReturnedObjects > 0)
                {
                    cameras = cameras.Take(cameraFilter.MaximumNumberOfReturnedObjects);
                }
            }
            DataObjectCollection result = new DataObjectCollection();
            // The query is lazy, so Keeps runs for each camera during this loop.
            foreach (CameraDC camera in cameras)
            {
                result.Add(ToCamera(camera));
            }
            return result;
        }

        /// <inheritdoc/>
        public DataObjectCollection GetCamerasBasicInformation(ICameraFilter filter)
        {
            // Basic information is the same full data objects that GetCameras returns.
            return GetCameras(filter);
        }

        /// <inheritdoc/>
        public ICamera GetCameraByResourceID(string resourceID)
        {
            // The match is on CameraID's invariant decimal text, so "007" never matches camera 7,
            // whose text is "7".
            return Find(c => c.CameraID.ToString(CultureInfo.InvariantCulture) == resourceID);
        }

        /// <inheritdoc/>
        public ICamera GetCameraByName(string name)
        {
            return Find(c => c.Name == name);
        }

        /// <inheritdoc/>
        public ICamera GetCameraByIntelliStreamNumber(int number)
        {
            // Find returns the first match in the service's order, or null when none matches.
            return Find(c => c.IntelliStreamNumber == number);
        }

        /// <inheritdoc/>
        public void Save(ICamera camera)
        {
            // The camera must be a Camera built by this client, for example by ToCamera; any other
            // ICamera implementation makes this cast throw InvalidCastException.
            CameraDC data = ((Camera)camera).Data;
            Call<ICameraManagerService, object>(ServiceName, s => { s.SaveCamera(data); return null; });
            // The event is raised only after the service call returns. The local copy keeps a
            // handler removed between the check and the call from being null. The changed-property
            // list is always just "Name".
            CameraChangedEventHandler handler = CameraChanged;
            if (handler != null)
            {
                handler(this, new CameraChangedEventArgs(camera, new List<string> { "Name" }));
            }
        }

        /// <inheritdoc/>
        public ICameraEventsManager GetEventsManager(ICamera camera)
        {
            return new CameraEventsManager(camera.ResourceID);
        }

        /// <inheritdoc/>
        public IPtzManager GetPtzManager(ICamera camera)
        {
            // A camera that is not PTZ throws CameraNotPTZ instead of getting a manager.
            if (!camera.IsPTZ)
            {
                throw new ClientSDKException(ClientSDKErrors.CameraNotPTZ, "The camera is not a PTZ camera.", null);
            }
            // Passing this manager lets the PTZ manager raise PtzStatusChanged through
            // OnPtzStatusChanged.
            return new PtzManager(this, camera);
        }

        /// <inheritdoc/>
        public IImage GetLatestStillImage(ICamera camera, ImageFormat format)
        {
            // A null time asks the service for the latest image.
            return GetImage(camera, null, format);
        }

        /// <inheritdoc/>
        public IImage GetStillImage(ICamera camera, DateTime time, ImageFormat format)
        {
            return GetImage(camera, time, format);
        }

        /// <summary>
        /// Raises <see cref="PtzStatusChanged"/> for a status a PTZ manager of this site read.
        /// </summary>
        internal void OnPtzStatusChanged(IPtzStatus _status)
        {
            PtzStatusChangedEventHandler handler = PtzStatusChanged;
            if (handler != null)
            {
                handler(this, new PtzStatusChangedEventArgs(_status));
            }
        }

        /// <summary>
        /// The camera as a data object of this site.
        /// </summary>
        internal Camera ToCamera(CameraDC _camera)
        {
            // Each Camera receives the object the site returns for the fixed camera group manager
            // GUID; the cast throws if the site returns another type.
            return new Camera((CameraGroupManager)NextivaSite.GetObject(CameraGroupManagerID), _camera);
        }

        private IImage GetImage(ICamera _camera, DateTime? _time, ImageFormat _format)
        {
            // ResourceID must be decimal integer text, or int.Parse throws FormatException before
            // the service is called.
            int id = int.Parse(_camera.ResourceID, CultureInfo.InvariantCulture);
            byte[] bytes = Call<ICameraManagerService, byte[]>(ServiceName, s => s.GetStillImage(id, _time, _format));
            return new StillImage(bytes, _format);
        }

        private ICamera Find(Func<CameraDC, bool> _match)
        {
            // FirstOrDefault with the predicate returns null when no camera matches, and ToCamera
            // is then skipped.
            CameraDC camera = Call<ICameraManagerService, List<CameraDC>>(ServiceName, s => s.GetCameras()).FirstOrDefault(_match);
            return camera == null ? null : ToCamera(camera);
        }
    }

    /// <summary>
    /// Which cameras <see cref="CameraManager.GetCameras"/> returns: a camera is kept when it
    /// matches one of the names (if any) and one of the resource IDs (if any).
    /// </summary>
    internal class CameraFilter : ICameraFilter
    {
        /// <summary>
        /// Each name is stored with its search type; a camera passes the name test when any one
        /// pair matches.
        /// </summary>
        private readonly List<KeyValuePair<string, FilterStringSearchType>> m_Names = new List<KeyValuePair<string, FilterStringSearchType>>();
        private readonly List<int> m_ResourceIDs = new List<int>();

        public int MaximumNumberOfReturnedObjects { get; set; }

        public void AddCameraNameToFiltering(string name, FilterStringSearchType searchType)
        {
            m_Names.Add(new KeyValuePair<string, FilterStringSearchType>(name, searchType));
        }

        public void AddCameraResourceIDToFiltering(int resourceID)
        {
            m_ResourceIDs.Add(resourceID);
        }

        /// <summary>
        /// An empty list puts no restriction on its criterion. Example: no names and IDs {3, 5}
        /// keep camera 5 and drop camera 4.
        /// </summary>
        internal bool Keeps(CameraDC _camera)
        {
            return (m_Names.Count == 0 || m_Names.Any(n => Matches(_camera.Name, n.Key, n.Value)))
                && (m_ResourceIDs.Count == 0 || m_ResourceIDs.Contains(_camera.CameraID));
        }

        /// <summary>
        /// True when <paramref name="_text"/> matches <paramref name="_value"/> as
        /// <paramref name="_type"/> says, ignoring case; a LIKE pattern's % and _ are wildcards.
        /// </summary>
        internal static bool Matches(string _text, string _value, FilterStringSearchType _type)
        {
            // A null is treated as empty, so an empty value with StartsWith or Contains matches
            // every name.
            _text = _text ?? string.Empty;
            _value = _value ?? string.Empty;
            switch (_type)
            {
                case FilterStringSearchType.StartsWith:
                    return _text.StartsWith(_value, StringComparison.OrdinalIgnoreCase);
                case FilterStringSearchType.Contains:
                    return _text.IndexOf(_value, StringComparison.OrdinalIgnoreCase) >= 0;
                case FilterStringSearchType.LikeContains:
                    // Regex.Escape leaves % and _ as they are, so the replacements turn them into
                    // wildcards. The pattern is not anchored, so it may match anywhere in the
                    // name. Example: "lob_y%" becomes "lob.y.*" and matches "Main Lobby 2".
                    string pattern = System.Text.RegularExpressions.Regex.Escape(_value).Replace("%", ".*").Replace("_", ".");
                    return System.Text.RegularExpressions.Regex.IsMatch(_text, pattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                default:
                    // Any other search type compares the whole strings ordinally, ignoring case.
                    return string.Equals(_text, _value, StringComparison.OrdinalIgnoreCase);
            }
        }
    }

    /// <summary>
    /// The events of one camera. The site does not push camera events to this client, so the
    /// event is raised by no one here.
    /// </summary>
    internal class CameraEventsManager : ICameraEventsManager
    {
        public CameraEventsManager(string _cameraResourceID)
        {
            CameraResourceID = _cameraResourceID;
        }

        /// <summary>The camera whose events these are.</summary>
        public string CameraResourceID { get; private set; }

        /// <summary>
        /// Declared to meet the interface; nothing here raises it.
        /// </summary>
        public event ConnectionStateChangedEventHandler ConnectionStateChanged;
    }

    /// <summary>
    /// A still image of a camera: the encoded bytes the site sent.
    /// </summary>
    internal class StillImage : IImage
    {
        public StillImage(byte[] _bytes, ImageFormat _format)
        {
            Bytes = _bytes;
            Format = _format;
        }

        /// <summary>The encoded image.</summary>
        public byte[] Bytes { get; private set; }

        /// <summary>How <see cref="Bytes"/> is encoded.</summary>
        public ImageFormat Format { get; private set; }
    }
}
