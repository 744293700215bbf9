using System;
using System.Data;
using Syravex.Video.Data.DataAccess;
using Syravex.VideoSolutions.Business.Common.Exceptions;
using Syravex.VideoSolutions.Business.Server.WCF;
using Syravex.VideoSolutions.Security.ACL;

namespace Syravex.VideoSolutions.Business.Server
{
    /// <summary>
    /// What every manager of the server shares: the token its data access works with, the user of
    /// the call being served and the checks of that user's privileges.
    /// </summary>
    public abstract class ManagerSkeletonServer
    {
        /// <summary>
        /// The token the data managers work with.
        /// </summary>
        protected static ISecurityToken SecurityToken
        {
            get { return Syravex.VideoSolutions.Helpers.Security.GetAuthenticationToken(); }
        }

        /// <summary>
        /// Who is behind the call being served; refused when the call comes from no logged-in
        /// session.
        /// </summary>
        internal static SessionIdentity GetCurrentIdentity()
        {
            SessionIdentity identity = ContextMapper.GetCurrentIdentity();
            if (identity == null)
            {
                throw new NextivaSiteMustBeLoggedException();
            }
            return identity;
        }

        /// <summary>
        /// The site's access control lists.
        /// </summary>
        protected static IACLManager GetACLManager()
        {
            return ACLManagerFactory.GetManager(SecurityToken);
        }

        /// <summary>
        /// The agent's profiles (the profile manager the agent put in the AppDomain data).
        /// </summary>
        protected static IProfileManager GetProfileManager()
        {
            IProfileManager profileManager = AppDomain.CurrentDomain.GetData("profile.manager") as IProfileManager;
            if (profileManager == null)
            {
                throw new InvalidOperationException("The agent put no profile manager in the AppDomain data (\"profile.manager\").");
            }
            return profileManager;
        }

        /// <summary>
        /// Refuses the call unless the user holds the privilege <paramref name="_privilegeID"/>.
        /// </summary>
        protected static void CheckPrivilegePermission(Guid _privilegeID)
        {
            int userID = (int)GetCurrentIdentity().UserId;
            if (GetACLManager().GetPrivilegePermission(userID, _privilegeID) == ACLPermissionFlags.None)
            {
                throw new AccessDeniedException();
            }
        }

        /// <summary>
        /// Whether the user holds the operation privilege <paramref name="_privilegeID"/> on the
        /// camera <paramref name="_cameraID"/>.
        /// </summary>
        protected static bool HasOperationPrivilegePermissionForCamera(Guid _privilegeID, object _cameraID)
        {
            int userID = (int)GetCurrentIdentity().UserId;
            return GetACLManager().GetComponentPrivilegePermission(userID, _privilegeID, Convert.ToString(_cameraID)) != ACLPermissionFlags.None;
        }

        /// <summary>
        /// Refuses the call unless the user holds the operation privilege on the camera.
        /// </summary>
        protected static void CheckOperationPrivilegePermissionForCamera(Guid _privilegeID, object _cameraID)
        {
            if (!HasOperationPrivilegePermissionForCamera(_privilegeID, _cameraID))
            {
                throw new AccessDeniedException();
            }
        }

        /// <summary>
        /// <paramref name="_dataSet"/> itself; a data manager that returned none is an error.
        /// </summary>
        protected static DataSet ValidateDataset(DataSet _dataSet)
        {
            if (_dataSet == null)
            {
                throw new DataException("The DAL operation returned a null data set.");
            }
            return _dataSet;
        }
    }
}
