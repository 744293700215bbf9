/*
 * Reads a site's camera groups and cameras through its WCF services and wraps each returned data
 * contract in a CameraGroup or Camera that keeps a reference back to this manager. Groups load
 * their parent, children and cameras only when those properties are read, always through the
 * manager. Each group keeps two camera ID lists: the current one and a saved baseline taken when
 * its cameras are first read. Save sends only the difference between the two, then makes the
 * current list the new baseline.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business.Client.WCF.DataObjectDCs;
using Syravex.VideoSolutions.Business.Client.WCF.Interfaces.Managers;

namespace Syravex.VideoSolutions.Business.Client.Managers
{
    /// <summary>
    /// The camera groups of a site, read from the site's camera group service.
    /// </summary>
    [SDKCreatable]
    [Guid("1C8FA405-DCD0-4312-A4A9-E6224205F1D9")]
    internal class CameraGroupManager : ManagerSkeleton, ICameraGroupManager
    {
        /// <summary>
        /// Every group request passes this name to Call; camera lists use CameraManagerServiceName
        /// instead.
        /// </summary>
        internal const string ServiceName = "CameraGroupManager";

        /// <inheritdoc/>
        public DataObjectCollection GetRootCameraGroups()
        {
            // Root groups get no parent here; their Parent property looks it up later if
            // ParentGroupID is set.
            return ToGroups(Call<ICameraGroupManagerService, List<CameraGroupDC>>(ServiceName, s => s.GetRootCameraGroups()), null);
        }

        /// <inheritdoc/>
        public DataObjectCollection GetCameraGroupsByName(string name)
        {
            return ToGroups(Call<ICameraGroupManagerService, List<CameraGroupDC>>(ServiceName, s => s.GetCameraGroupsByName(name)), null);
        }

        internal DataObjectCollection GetChildCameraGroups(CameraGroup _parent)
        {
            // Children receive this group as their parent, so reading their Parent needs no
            // further service call.
            return ToGroups(Call<ICameraGroupManagerService, List<CameraGroupDC>>(ServiceName, s => s.GetChildCameraGroups(_parent.GroupID)), _parent);
        }

        internal DataObjectCollection GetAssociatedCameraGroups(int _cameraID)
        {
            return ToGroups(Call<ICameraGroupManagerService, List<CameraGroupDC>>(ServiceName, s => s.GetAssociatedCameraGroups(_cameraID)), null);
        }

        /// <inheritdoc/>
        public ICameraGroup GetCameraGroupByResourceID(string resourceID)
        {
            // int.Parse throws FormatException for text that is not an integer, so only IDs in the
            // form ResourceID produces are accepted; a null reply from the service gives null.
            int groupID = int.Parse(resourceID, CultureInfo.InvariantCulture);
            CameraGroupDC group = Call<ICameraGroupManagerService, CameraGroupDC>(ServiceName, s => s.GetCameraGroup(groupID));
            return group == null ? null : new CameraGroup(this, group, null);
        }

        /// <inheritdoc/>
        public void Save(ICameraGroup group)
        {
            CameraGroup cameraGroup = (CameraGroup)group;
            // CameraIDs is evaluated before SavedCameraIDs, so an unread group loads its cameras
            // and sets its baseline first, and both lists come out empty. With saved [1,2,3] and
            // current [2,3,4], added is [4] and removed is [1].
            List<int> added = cameraGroup.CameraIDs.Except(cameraGroup.SavedCameraIDs).ToList();
            List<int> removed = cameraGroup.SavedCameraIDs.Except(cameraGroup.CameraIDs).ToList();
            Call<ICameraGroupManagerService, object>(ServiceName, s => { s.SaveCameraGroup(cameraGroup.GroupID, added, removed); return null; });
            // CameraIDs builds a new list on each read, so the baseline does not change when the
            // group's cameras change later.
            cameraGroup.SavedCameraIDs = cameraGroup.CameraIDs;
        }

        internal DataObjectCollection GetCameras(CameraGroup _group)
        {
            DataObjectCollection cameras = new DataObjectCollection();
            // Cameras come from the camera service under a different service name from the group
            // requests.
            foreach (CameraDC camera in Call<ICameraManagerService, List<CameraDC>>(CameraManagerServiceName, s => s.GetCamerasOfGroup(_group.GroupID)))
            {
                cameras.Add(new Camera(this, camera));
            }
            return cameras;
        }

        internal const string CameraManagerServiceName = "CameraManager";

        private DataObjectCollection ToGroups(List<CameraGroupDC> _groups, CameraGroup _parent)
        {
            DataObjectCollection result = new DataObjectCollection();
            // A null reply is treated as an empty list, giving an empty collection.
            foreach (CameraGroupDC group in _groups ?? new List<CameraGroupDC>())
            {
                result.Add(new CameraGroup(this, group, _parent));
            }
            return result;
        }
    }

    /// <summary>
    /// A camera group of a site. Its children and cameras are read from the site when asked for.
    /// </summary>
    internal class CameraGroup : ICameraGroup
    {
        private readonly CameraGroupManager m_Manager;
        private readonly CameraGroupDC m_Data;
        /// <summary>
        /// Set at construction for child groups; otherwise filled the first time Parent resolves
        /// it.
        /// </summary>
        private ICameraGroup m_Parent;
        /// <summary>
        /// Null until Cameras is first read, then cached for the life of this object.
        /// </summary>
        private DataObjectCollection m_Cameras;

        public CameraGroup(CameraGroupManager _manager, CameraGroupDC _data, ICameraGroup _parent)
        {
            m_Manager = _manager;
            m_Data = _data;
            m_Parent = _parent;
        }

        public int GroupID
        {
            get { return m_Data.GroupID; }
        }

        public string Name
        {
            get { return m_Data.Name; }
        }

        public int GroupChildCount
        {
            get { return m_Data.ChildCount; }
        }

        public ICameraGroup Parent
        {
            get
            {
                // Groups without ParentGroupID are roots and return null. A found parent is
                // cached, but a null reply leaves m_Parent null, so the next read asks again.
                if (m_Parent == null && m_Data.ParentGroupID.HasValue)
                {
                    m_Parent = m_Manager.GetCameraGroupByResourceID(m_Data.ParentGroupID.Value.ToString(CultureInfo.InvariantCulture));
                }
                return m_Parent;
            }
        }

        public DataObjectCollection ChildrenGroups
        {
            // Not cached: every read calls the service and builds new CameraGroup objects.
            get { return m_Manager.GetChildCameraGroups(this); }
        }

        /// <summary>
        /// The group's cameras, read once; cameras added to or removed from it are sent by
        /// <see cref="CameraGroupManager.Save"/>.
        /// </summary>
        public DataObjectCollection Cameras
        {
            get
            {
                if (m_Cameras == null)
                {
                    m_Cameras = m_Manager.GetCameras(this);
                    // The baseline is taken right after the first read, so Save compares against
                    // what the site held then.
                    SavedCameraIDs = CameraIDs;
                }
                return m_Cameras;
            }
        }

        /// <summary>The IDs of the cameras now in <see cref="Cameras"/>.</summary>
        internal List<int> CameraIDs
        {
            // Each camera's ResourceID is parsed back to an int. Camera formats its CameraID with
            // the invariant culture, so the ID round-trips unchanged.
            get { return Cameras.Cast<ICamera>().Select(c => int.Parse(c.ResourceID, CultureInfo.InvariantCulture)).ToList(); }
        }

        /// <summary>The IDs of the group's cameras as the site last held them.</summary>
        internal List<int> SavedCameraIDs { get; set; }

        public string ResourceID
        {
            get { return m_Data.GroupID.ToString(CultureInfo.InvariantCulture); }
        }

        public DataObjectIdentifier Identifier
        {
            // Pairs the site's ID with this group's ID, so groups from different sites with the
            // same GroupID stay distinct.
            get { return new DataObjectIdentifier(m_Manager.NextivaSite.SiteID, ResourceID); }
        }

        public INextivaSite NextivaSite
        {
            get { return m_Manager.NextivaSite; }
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// A camera of a site, as its site's camera service described it.
    /// </summary>
    internal class Camera : ICamera
    {
        private readonly CameraGroupManager m_GroupManager;
        private readonly CameraDC m_Data;

        public Camera(CameraGroupManager _groupManager, CameraDC _data)
        {
            m_GroupManager = _groupManager;
            m_Data = _data;
        }

        /// <summary>
        /// The camera as the site sent it; its name is changed in place until saved.
        /// </summary>
        internal CameraDC Data
        {
            get { return m_Data; }
        }

        public string Name
        {
            get { return m_Data.Name; }
            set { m_Data.Name = value; }
        }

        public CameraConnectionStates ConnectionState
        {
            // The data's boolean flag is mapped to one of exactly two states.
            get { return m_Data.IsConnected ? CameraConnectionStates.Connected : CameraConnectionStates.Disconnected; }
        }

        public RecStatus RecordingStatus
        {
            get { return m_Data.IsRecording ? RecStatus.Recording : RecStatus.NotRecording; }
        }

        public bool HasAudioAssociated
        {
            get { return m_Data.HasAudio; }
        }

        public bool IsPTZ
        {
            get { return m_Data.IsPtz; }
        }

        public LensTechnologies LensTechnology
        {
            // Always Standard, whatever the data says.
            get { return LensTechnologies.Standard; }
        }

        public int IntelliStreamCameraNumber
        {
            get { return m_Data.IntelliStreamNumber; }
        }

        public DataObjectCollection CameraGroups
        {
            // Not cached: every read calls the group service again.
            get { return m_GroupManager.GetAssociatedCameraGroups(m_Data.CameraID); }
        }

        public string ResourceID
        {
            get { return m_Data.CameraID.ToString(CultureInfo.InvariantCulture); }
        }

        public DataObjectIdentifier Identifier
        {
            get { return new DataObjectIdentifier(m_GroupManager.NextivaSite.SiteID, ResourceID); }
        }

        public INextivaSite NextivaSite
        {
            get { return m_GroupManager.NextivaSite; }
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Two cameras are the same when they are the same camera of the same site, so a camera
        /// read from the camera manager can be removed from a group's cameras.
        /// </summary>
        public override bool Equals(object obj)
        {
            Camera other = obj as Camera;
            // Sites are compared with == on the interface, which is a reference comparison, so
            // both cameras must hold the same site object.
            return other != null && other.m_Data.CameraID == m_Data.CameraID && other.NextivaSite == NextivaSite;
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            // The camera ID alone is used as the hash, which agrees with Equals, since equal
            // cameras always share that ID.
            return m_Data.CameraID;
        }
    }
}
