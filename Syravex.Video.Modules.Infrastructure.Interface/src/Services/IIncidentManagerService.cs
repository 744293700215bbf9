/*
 * Extends IIncidentServiceContract with one check, IsIncidentWorkspace, which answers from a
 * workspace name string whether that workspace is an incident workspace. All other members come
 * from the inherited contract.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
    #region Using Directives


    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
    using Syravex.Video.Modules.Infrastructure.Interface.MultiSite;
    using Syravex.Video.Modules.Services.Interface;
    using Syravex.VideoSolutions.Business.Common;

    #endregion Using Directives

    public interface IIncidentManagerService : IIncidentServiceContract
    {
        bool IsIncidentWorkspace(string workspaceName);
    }
}
