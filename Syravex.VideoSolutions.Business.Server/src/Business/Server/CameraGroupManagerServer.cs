/*
 * Reads and updates the camera group tree through the data access layer, converting business
 * objects into CameraGroupDC and CameraDC transfer objects. Every call fetches a fresh
 * authentication token and creates a new data access object, and the class keeps no state between
 * calls. The lookups by root, name and resource ID share GetCameraGroups, which picks the DAL
 * query through a private filter enum. Save validates the group and every camera in the change,
 * then checks the management privilege and refuses root or default groups. Only after that does it
 * audit each camera change, make one DAL update and re-read the resulting group.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Syravex.Video.Data.DataAccess;
using Syravex.Video.Data.DataAccessInterfaces;
using Syravex.VideoSolutions.Business.Common.Exceptions;
using Syravex.VideoSolutions.Business.Server.WCF.DataObjectDCs;
using Syravex.VideoSolutions.Diagnostics.Auditing;
using Syravex.VideoSolutions.Diagnostics.ExceptionHandling;
using Syravex.VideoSolutions.Helpers;
using Syravex.VideoSolutions.Security.ACL;
using Syravex.Vms.CommonBusinessLayer;

namespace Syravex.VideoSolutions.Business.Server
{
    internal class CameraGroupManagerServer : ManagerSkeletonServer
    {
        #region Public Members

        public List<CameraGroupDC> GetRootCameraGroups()
        {
            return GetCameraGroups(FilterTypes.Root, null);
        }

        /// <summary>
        /// Returns the first match, or null when the ID is unknown; the ByResourceID path yields at
        /// most one item.
        /// </summary>
        public CameraGroupDC GetCameraGroup(int _groupID)
        {
            CameraGroupDC retval;
            List<CameraGroupDC> cgs = GetCameraGroups(FilterTypes.ByResourceID, _groupID);
            if (cgs != null && cgs.Count > 0)
            {
                retval = cgs[0];
            }
            else
            {
                retval = null;
            }
            return retval;
        }

        public List<CameraGroupDC> GetCameraGroupsByName(string cameraGroupName)
        {
            return GetCameraGroups(FilterTypes.ByName, cameraGroupName);
        }

        /// <summary>
        /// Selects the DAL query that GetCameraGroups runs; filterValue must be a string for ByName
        /// and an int for ByResourceID, and it is ignored for Root.
        /// </summary>
        private enum FilterTypes
        {
            ByName,
            ByResourceID,
            Root,
        }

        static List<CameraGroupDC> GetCameraGroups(FilterTypes type, object filterValue)
        {
            List<CameraGroupDC> retval = new List<CameraGroupDC>();
            List<CameraGroupBusinessObject> cameraGroupCollection;
            ISecurityToken token = Syravex.VideoSolutions.Helpers.Security.GetAuthenticationToken();
            ICameraGroup cameraGroupDM = new CameraGroup(token);
            switch (type)
            {
                case FilterTypes.Root:
                    cameraGroupCollection = cameraGroupDM.GetRootCameraGroupsBO();
                    break;
                case FilterTypes.ByName:
                    cameraGroupCollection = cameraGroupDM.GetCameraGroupsByNameBO((string)filterValue);
                    break;
                case FilterTypes.ByResourceID:
                    // This unboxes filterValue, so a value of any other type throws
                    // InvalidCastException and a null throws NullReferenceException.
                    int cameraGroupResourceId = (int)filterValue;
                    // A missing group becomes an empty list rather than null, so the null check
                    // below does not fire in this case.
                    cameraGroupCollection = new List<CameraGroupBusinessObject>();
                    CameraGroupBusinessObject cameraGroup = cameraGroupDM.GetCameraGroupByResourceIDBO(cameraGroupResourceId);
                    if(cameraGroup != null)
                    {
                        cameraGroupCollection.Add(cameraGroup);
                    }
                    break;
                default:
                    // Reached only for a value outside the three enum members.
                    throw new GeneralErrorException();
            }

            // A null collection from the Root or ByName query is reported as a DataException
            // rather than treated as an empty result.
            if (cameraGroupCollection == null)
            {
                throw new DataException("The DAL operation returned a null CameraGroupBusinessObject.");
            }

            foreach (CameraGroupBusinessObject cg in cameraGroupCollection)
            {
                retval.Add(new CameraGroupDC(
                    cg.GroupID,
                    cg.ParentGroupID,
                    cg.Name,
                    cg.GroupChildCount));
            }
            return retval;
        }

        public List<CameraGroupDC> GetAssociatedCameraGroups(int? _cameraID)
        {
            List<CameraGroupDC> retval = new List<CameraGroupDC>();

            // A null camera ID returns an empty list without touching the data layer.
            if (_cameraID != null)
            {
                List<CameraGroupBusinessObject> cameraGroupCollection;
                ISecurityToken token = Syravex.VideoSolutions.Helpers.Security.GetAuthenticationToken();
                ICameraGroup cameraGroupDM = new CameraGroup(token);

                cameraGroupCollection = cameraGroupDM.GetCameraGroupsByCameraResourceIDBO((int)_cameraID);

                foreach (CameraGroupBusinessObject cg in cameraGroupCollection)
                {
                    retval.Add(new CameraGroupDC(
                        cg.GroupID,
                        cg.ParentGroupID,
                        cg.Name,
                        cg.GroupChildCount));
                }
            }

            return retval;
        }

        public List<CameraDC> GetChildCameras(int? cameraGroupID)
        {
            List<CameraDC> cameraList = new List<CameraDC>();

            // Logged before the null check, so calls without a group ID are still traced.
            BusinessLayer.SystemLogger.Debug("GetChildCameras for " + (cameraGroupID != null ? cameraGroupID.Value.ToString() : "<null>"));

            if (cameraGroupID != null)
            {
                ISecurityToken token = Syravex.VideoSolutions.Helpers.Security.GetAuthenticationToken();
                CamerasDM _Cameras = new CamerasDM(token);
                List<CameraDTO> cameraDTOList = _Cameras.GetCamerasByCameraGroupId(cameraGroupID.Value);
                

                // Conversion from DTOs to DCs is delegated to the shared static helper on
                // CameraManagerServer.
                cameraList = CameraManagerServer.CompleteCameraDCsFromDTOs(cameraDTOList);
            }          

            return cameraList;
        }

        public List<CameraGroupDC> GetChildCameraGroups(int? cameraGroupID)
        {
            List<CameraGroupDC> retval = new List<CameraGroupDC>();
            // A null group ID returns an empty list; otherwise each business object from the DAL
            // is copied into a new CameraGroupDC.
            if (cameraGroupID != null)
            {
                List<CameraGroupBusinessObject> cameraGroupCollection;
                ISecurityToken token = Syravex.VideoSolutions.Helpers.Security.GetAuthenticationToken();
                ICameraGroup cameraGroupDM = new CameraGroup(token);

                cameraGroupCollection = cameraGroupDM.GetChildCameraGroupsBO((int)cameraGroupID);

                foreach (CameraGroupBusinessObject cg in cameraGroupCollection)
                {
                    retval.Add(new CameraGroupDC(
                        cg.GroupID,
                        cg.ParentGroupID,
                        cg.Name,
                        cg.GroupChildCount));
                }
            }
            return retval;
        }

        public CameraGroupDC Save(
                CameraGroupDC _changedCameraGroup,
                CameraGroupDC _parentCameraGroup,
                List<CameraDC> _addedCameras,
                List<CameraDC> _removedCameras
        )
        {
            BusinessLayer.SystemLogger.Debug(string.Format(
                    "CameraGroupManagerServer->Save {0}, {1} ",
                    _changedCameraGroup.Name,
                    _changedCameraGroup.ObjectID)
            );

            // The group must still exist. GetCameraGroup performs a fresh DAL lookup, so a group
            // removed since the caller read it is rejected here before anything else runs.
            if (_changedCameraGroup.ObjectID == null || GetCameraGroup(_changedCameraGroup.ObjectID.Value) == null)
            {
                BusinessLayer.SystemLogger.Error(string.Format("Cannot save camera group that no longer exists: {0}", _changedCameraGroup.Name));
                throw new ObjectDoesNotExistException(null, _changedCameraGroup.Name);
            }

            CameraManagerServer cms = new CameraManagerServer();

            if (_addedCameras != null)
            {
                foreach (CameraDC addedCamera in _addedCameras)
                {
                    // Every added or removed camera must still be retrievable; as the log text
                    // states, a null here covers both a deleted camera and one the user may lack
                    // rights to. All validation finishes before any audit or update, so one bad
                    // camera aborts the whole save.
                    if (cms.GetCameraByResourceID(addedCamera.ObjectID.Value.ToString()) == null)
                    {
                        BusinessLayer.SystemLogger.Error(string.Format("Camera group {0} not saved as camera no longer exists (or user doesn't have rights): {1}", _changedCameraGroup.Name, addedCamera.Name));
                        throw new ObjectDoesNotExistException(null, addedCamera.Name);
                    }
                }
            }

            if (_removedCameras != null)
            {
                foreach (CameraDC removedCamera in _removedCameras)
                {
                    if (cms.GetCameraByResourceID(removedCamera.ObjectID.Value.ToString()) == null)
                    {
                        BusinessLayer.SystemLogger.Error(string.Format("Camera group {0} not saved as camera no longer exists (or user doesn't have rights): {1}", _changedCameraGroup.Name, removedCamera.Name));
                        throw new ObjectDoesNotExistException(null, removedCamera.Name);
                    }
                }
            }

            // The privilege check runs after the existence checks, so a missing group or camera is
            // reported first.
            CheckPrivilegePermission(ACLPrivilegeTypes.Operations.UserOperations.CameraGroupManagement);

            ISecurityToken token = Syravex.VideoSolutions.Helpers.Security.GetAuthenticationToken();
            ICameraGroup cameraGroupDM = new CameraGroup(token);

            // Make sure the update request is not for Root camera group or any of the default camera groups.
            CheckRootCameraGroup(_changedCameraGroup, _parentCameraGroup, cameraGroupDM);

            CheckDefaultCameraGroup(_changedCameraGroup, cameraGroupDM);

            // -1 is passed on when no parent is given or the parent has no ObjectID.
            int newParentID = -1;
            int workingNodeID = _changedCameraGroup.ObjectID.Value;
            if (_parentCameraGroup != null)
            {
                if (_parentCameraGroup.ObjectID != null)
                {
                    newParentID = _parentCameraGroup.ObjectID.Value;
                }
            }

            ArrayList addList = new ArrayList();
            if (_addedCameras != null)
            {
                foreach (CameraDC cam in _addedCameras)
                {
                    addList.Add(cam.ObjectID.Value);
                    // One audit entry per camera is written while the lists are built, before the
                    // DAL update runs.
                    AuditManager.Audit(AssemblyStrings.Audit.CameraAddedToCameraGroup.Format(cam.Name,_changedCameraGroup.Name));
                }
            }
            // Both lists hold boxed int IDs and go, with the name and new parent, into a single
            // UpdateCameraGroup call; the ID it returns is then re-read through GetCameraGroup to
            // build the result.
            ArrayList removeList = new ArrayList();
            if (_removedCameras != null)
            {
                foreach (CameraDC cam in _removedCameras)
                {
                    removeList.Add(cam.ObjectID.Value);
                    AuditManager.Audit(AssemblyStrings.Audit.CameraRemovedFromCameraGroup.Format(cam.Name, _changedCameraGroup.Name));
                }
            }

            // DAL Call.
            workingNodeID
                = cameraGroupDM.UpdateCameraGroup(
                                        workingNodeID,
                                        newParentID,
                                        _changedCameraGroup.Name,
                                        addList,
                                        removeList
                                    );

            // Now look up the resource and return as DC.
            return GetCameraGroup(workingNodeID);
        }

        #endregion Public Members

        #region Private Members

        private static void CheckDefaultCameraGroup(CameraGroupDC _group, ICameraGroup _cameraGroup)
        {
            // Only groups that have a parent are checked against the data layer's default-group
            // test; a group with a null ParentObjectID is left to CheckRootCameraGroup.
            if (_group.ParentObjectID != null && _cameraGroup.IsDefaultNextivaCameraGroup(_group.ObjectID.Value))
            {
                throw new CannotModifyDefaultCameraGroupsException();
            }
        }

        private static void CheckRootCameraGroup(CameraGroupDC _group, CameraGroupDC _parentGroup, ICameraGroup _cameraGroup)
        {
            // Rejects two cases with the same default-group exception: an attempt to give a
            // parentless group a parent, and any group the data layer reports as the root.
            if ((_group.ParentObjectID == null && _parentGroup != null) || _cameraGroup.IsRootNextivaCameraGroup(_group.ObjectID.Value))
            {
                throw new CannotModifyDefaultCameraGroupsException();
            }
        }

        #endregion Private Members
    }
}
