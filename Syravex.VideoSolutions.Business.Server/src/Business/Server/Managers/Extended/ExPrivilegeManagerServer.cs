/*
 * Reads privilege permissions and privilege parameter values for a security object through the ACL
 * manager, and turns each result into a data contract. The raw ACL flags are cast straight to the
 * contract Permissions enum. It also loads the privileges that apply to a user, group or keyboard
 * from PrivilegesDM. GetPossiblePrivileges builds those privileges into a tree from stored parent
 * and child links, while GetDefaultPrivileges returns a flat list of defaults. Each call opens its
 * own ACL manager or data manager, and no state is shared between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business.Server.WCF;
using Syravex.VideoSolutions.Business.Server.WCF.Constants;
using Syravex.VideoSolutions.Business.Server.WCF.DataObjectDCs;
using Syravex.VideoSolutions.Business.Server.WCF.DataObjectDCs.Extended;
using Syravex.VideoSolutions.Diagnostics.Auditing;
using Syravex.VideoSolutions.Domain;
using Syravex.VideoSolutions.Security;
using Syravex.VideoSolutions.Security.ACL;
using Syravex.VideoSolutions.General;
using Syravex.Video.Data.DataAccess;
using Syravex.Video.Data.DataAccessInterfaces;
using Syravex.VideoSolutions.Helpers;
using Permissions = Syravex.VideoSolutions.Business.Server.WCF.Constants.Permissions;

namespace Syravex.VideoSolutions.Business.Server.Managers.Extended
{
    /// <summary>
    /// Each method opens its own ACL manager or data manager with the current authentication token,
    /// and the class keeps no fields of its own.
    /// </summary>
    internal class ExPrivilegeManagerServer : ManagerSkeletonServer
    {
        #region Methods

        /// <summary>
        /// Gets the privilege for an object and a defined privilege.
        /// </summary>
        /// <param name="_securityObjectID">The security object unique identifier (an agent, a server, etc).</param>
        /// <param name="_privilegeGuid">The privilege GUID.</param>
        /// <returns></returns>
        public PrivilegePermissionsDC GetPrivilegePermissions(int _securityObjectID, Guid _privilegeGuid)
        {
            // The raw ACLPermissionFlags value is cast to the contract Permissions enum without
            // mapping, so the two enums must keep the same numeric values.
            IACLManager aclManager = GetACLManager();
            ACLPermissionFlags flags = aclManager.GetPrivilegePermission(_securityObjectID, _privilegeGuid);
            return new PrivilegePermissionsDC(_privilegeGuid, (Permissions)flags);
        }

        /// <summary>
        /// Gets the privilegeID permissions.
        /// </summary>
        /// <param name="_securityObjectID">The security object unique identifier.</param>
        /// <param name="_privilegeGuid">The privilege GUID.</param>
        /// <param name="_resourceID">The resource unique identifier.</param>
        /// <returns></returns>
        public ComponentPrivilegePermissionsDC GetComponentPrivilegePermissions(int _securityObjectID, Guid _privilegeGuid, string _resourceID)
        {
            IACLManager aclManager = GetACLManager();
            // Same lookup as above, limited to one component given by its resource id, which is
            // echoed back in the contract.
            ACLPermissionFlags flags = aclManager.GetComponentPrivilegePermission(_securityObjectID, _privilegeGuid, _resourceID);

            return new ComponentPrivilegePermissionsDC(_privilegeGuid, (Permissions)flags, _resourceID);
        }
        /// <summary>
        /// Gets the privilege permission list.
        /// </summary>
        /// <param name="_securityObjectID">The security object unique identifier.</param>
        /// <returns></returns>
        public List<PrivilegePermissionsDC> GetPrivilegePermissionList(int _securityObjectID)
        {
            List<PrivilegePermissionsDC> result = new List<PrivilegePermissionsDC>();
            IACLManager aclManager = GetACLManager();
            // Each ACL entry becomes one contract in the order the manager returns them; an empty
            // collection gives an empty list.
            ICollection<ACLPrivilegePermission> list = aclManager.GetPrivilegePermissionList(_securityObjectID);

            foreach (ACLPrivilegePermission privilegePermission in list)
            {
                PrivilegePermissionsDC dc = new PrivilegePermissionsDC(privilegePermission.PrivilegeID, (Permissions)privilegePermission.Permissions);
                result.Add(dc);
            }

            return result;
        }

        /// <summary>
        ///  Gets the component privilege permission list.
        /// </summary>
        /// <param name="_securityObjectID">The security object unique identifier.</param>
        /// <returns></returns>
        public List<ComponentPrivilegePermissionsDC> GetComponentPrivilegePermissionList(int _securityObjectID)
        {

            List<ComponentPrivilegePermissionsDC> result = new List<ComponentPrivilegePermissionsDC>();
            IACLManager aclManager = GetACLManager();
            // Like GetPrivilegePermissionList, but each entry also keeps its ComponentID.
            ICollection<ACLComponentPrivilegePermission> list = aclManager.GetComponentPrivilegePermissionList(_securityObjectID);

            foreach (ACLComponentPrivilegePermission privilegePermission in list)
            {
                ComponentPrivilegePermissionsDC dc = new ComponentPrivilegePermissionsDC(privilegePermission.PrivilegeID,
                    (Permissions)privilegePermission.Permissions, privilegePermission.ComponentID);
                result.Add(dc);
            }

            return result;
        }
        /// <summary>
        ///  Gets the privilege parameter value.
        /// </summary>
        /// <param name="_securityObjectID">The security object unique identifier.</param>
        /// <param name="_privilegeParameterGuid">The privilege parameter GUID.</param>
        /// <returns></returns>
        public PrivilegeParameterValueDC GetPrivilegeParameterValue(int _securityObjectID, Guid _privilegeParameterGuid)
        {
            IACLManager aclManager = GetACLManager();
            object parameterValue = aclManager.GetParameterValue(_securityObjectID, _privilegeParameterGuid);
            // The untyped parameter value is handed to PrivilegeParameterValueDC.Create, which
            // builds the contract around it.
            return PrivilegeParameterValueDC.Create(_privilegeParameterGuid, parameterValue);
        }

        /// <summary>
        /// Get all possible Privileges by simple node structure
        /// </summary>
        /// <returns></returns>
        public List<SimpleNode<ExPrivilegeDC>> GetPossiblePrivileges(SecurityMemberTypes _securityObjectType)
        {
            // Returns only root nodes, and the rest of the tree hangs off their Children.
            List<SimpleNode<ExPrivilegeDC>> res = new List<SimpleNode<ExPrivilegeDC>>();

            // Member types other than Group, Keyboard and User map to SecurityEntityType.Default.
            Video.Data.DataAccessInterfaces.SecurityEntityType soType = MapSecurityObjectTypestoSecurityEntityType(_securityObjectType);
            // When the mapped type has the value 0, no data is read and the empty list is
            // returned.
            if (soType != 0)
            {
                ISecurityToken securityToken = Security.GetAuthenticationToken();
                PrivilegesDM privilegesDM = new PrivilegesDM(securityToken);
                List<PrivilegeDTO> allTopLevelPrivilegesDTOList = privilegesDM.GetAllPrivilegesByEntityType(soType);
                List<PrivilegeAssociationDTO> allPrivilegeAssociationlist = privilegesDM.GetAllPrivilegeAssociations(soType);
                // Holds one node per privilege keyed by UniqueID; Dictionary.Add throws if two
                // privileges share a UniqueID.
                Dictionary<Guid, SimpleNode<ExPrivilegeDC>> privilegesDictionary = new Dictionary<Guid, SimpleNode<ExPrivilegeDC>>();
                // create a dictionary object of all of the privileges
                foreach (PrivilegeDTO privilege in allTopLevelPrivilegesDTOList)
                {
                    SimpleNode<ExPrivilegeDC> currentPrivilege = new SimpleNode<ExPrivilegeDC>(
                    new ExPrivilegeDC()
                    {
                        ObjectID = privilege.UniqueID,
                        Name = privilege.Name,
                        DescriptionLocalizationID = privilege.DescriptionLocalizationIdentifier,
                        NameLocalizationID = privilege.LocalizationIdentifier
                    });
                    privilegesDictionary.Add(privilege.UniqueID, currentPrivilege);
                };
                // process the privilege associations and arrange the
                // simple nodes into the correct structure
                Dictionary<Guid, Object> childPrivilegesDictionary = new Dictionary<Guid, Object>();

                foreach (PrivilegeAssociationDTO privilegeAssociation in allPrivilegeAssociationlist)
                {
                    // Associations that name a privilege outside the loaded list are skipped, so
                    // such a link neither nests a node nor hides it from the roots.
                    if (privilegesDictionary.ContainsKey(privilegeAssociation.Parent) &&
                        privilegesDictionary.ContainsKey(privilegeAssociation.Child))
                    {
                        SimpleNode<ExPrivilegeDC> parentPrivilege = privilegesDictionary[privilegeAssociation.Parent];
                        SimpleNode<ExPrivilegeDC> childPrivilege = privilegesDictionary[privilegeAssociation.Child];
                        if (!childPrivilegesDictionary.ContainsKey(privilegeAssociation.Child))
                        {
                            childPrivilegesDictionary.Add(privilegeAssociation.Child, null);
                        }

                        // A repeated association does not add the same child twice. A child linked
                        // from several parents is attached to each of them as the same node
                        // object.
                        if (!parentPrivilege.Children.Contains(childPrivilege))
                        {
                            parentPrivilege.Children.Add(childPrivilege);
                        }
                    }

                }
                // Roots are the privileges never seen as a child. For example, with privileges A,
                // B and C and links A→B and B→C, the result is [A], A has child B and B has child
                // C. Root order follows dictionary enumeration.
                foreach (KeyValuePair<Guid, SimpleNode<ExPrivilegeDC>> privilegeKVP in privilegesDictionary)
                {
                    if (childPrivilegesDictionary.ContainsKey(privilegeKVP.Key) == false)
                    {
                        res.Add(privilegeKVP.Value);
                    }
                }
            }

            return res;
        }

        #endregion Methods

        #region Default Privileges

        /// <summary>
        /// Get all Default privileges by SecurityMemberType
        /// </summary>
        /// <param name="_securityObjectType"></param>
        /// <returns></returns>
        public List<ExPrivilegeDC> GetDefaultPrivileges(SecurityMemberTypes _securityObjectType)
        {
            List<ExPrivilegeDC> res = new List<ExPrivilegeDC>();
            PrivilegesDM privilegesDM = new PrivilegesDM(Security.GetAuthenticationToken());
            // Unlike GetPossiblePrivileges, there is no check for the value 0 here, so an unmapped
            // member type is passed to the query as Default.
            Video.Data.DataAccessInterfaces.SecurityEntityType soType = MapSecurityObjectTypestoSecurityEntityType(_securityObjectType);
            List<PrivilegeDTO> privilegeDTOList = privilegesDM.GetDefaultPrivilegesByEntityType(soType);

            // Gives a flat list with no parent and child structure, in the order the data manager
            // returns it.
            foreach (PrivilegeDTO dbPriv in privilegeDTOList)
            {
                ExPrivilegeDC dc = new ExPrivilegeDC();
                dc.ObjectID = dbPriv.UniqueID;
                dc.Name = dbPriv.Name;
                dc.NameLocalizationID = dbPriv.LocalizationIdentifier;
                dc.DescriptionLocalizationID = dbPriv.DescriptionLocalizationIdentifier;
                res.Add(dc);
            }
            return res;
        }




        /// <summary>
        /// Translates the contract member type into the data layer entity type. Any value without a
        /// case keeps Default.
        /// </summary>
        private static Video.Data.DataAccessInterfaces.SecurityEntityType MapSecurityObjectTypestoSecurityEntityType(SecurityMemberTypes _securityObjectType)
        {
            Video.Data.DataAccessInterfaces.SecurityEntityType res = Video.Data.DataAccessInterfaces.SecurityEntityType.Default;
            switch (_securityObjectType)
            {
                case SecurityMemberTypes.Group: res = Video.Data.DataAccessInterfaces.SecurityEntityType.GROUP;
                    break;
                case SecurityMemberTypes.Keyboard: res = Video.Data.DataAccessInterfaces.SecurityEntityType.KEYBOARD;
                    break;
                case SecurityMemberTypes.User: res = Video.Data.DataAccessInterfaces.SecurityEntityType.USER;
                    break;
            }
            return res;
        }
        #endregion Default Privileges
    }
}
