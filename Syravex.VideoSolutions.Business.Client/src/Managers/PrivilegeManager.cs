using System.Runtime.InteropServices;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business.Client.WCF.Interfaces.Managers;

namespace Syravex.VideoSolutions.Business.Client.Managers
{
    /// <summary>
    /// The site's privileges as they apply to the logged-in user, read from the site's privilege
    /// service.
    /// </summary>
    [SDKCreatable]
    [Guid("EE366B43-3A08-47d9-84C1-4A6786F951F9")]
    internal class PrivilegeManager : ManagerSkeleton, IPrivilegeManager
    {
        internal const string ServiceName = "PrivilegeManager";

        /// <inheritdoc/>
        public object GetPrivilegeParameterValue(IPrivilegeParameter parameter)
        {
            string id = parameter.UniqueID;
            return Call<IPrivilegeManagerService, object>(ServiceName, s => s.GetPrivilegeParameterValue(id));
        }
    }
}
