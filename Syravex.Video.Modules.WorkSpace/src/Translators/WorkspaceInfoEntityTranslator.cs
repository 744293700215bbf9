/*
 * Converts a workspace record into the service-side workspace info; only the business-to-service
 * direction is overridden here.
 */
using schemas.syravex.com._2010._04._12.NextivaWS;
using Syravex.Video.Modules.Infrastructure.Library.EntityTranslators;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Services.Interface.Data;
using Syravex.Video.Modules.WorkSpace.Common;

namespace Syravex.Video.Modules.Workspace.Translators
{
    internal class WorkspaceInfoEntityTranslator : EntityMapperTranslator<WorkSpaceData, ReviewWorkspaceInfo>
    {
        #region Overridden Methods

        protected override ReviewWorkspaceInfo BusinessToService(IEntityTranslatorService service, WorkSpaceData value)
        {
            var workspaceInfo = new ReviewWorkspaceInfo();

            // Both the resource id and the name come from the workspace name, so two workspaces
            // with equal names get the same id.
            workspaceInfo.ResourceID = value.WorkSpaceName;
            workspaceInfo.Name       = value.WorkSpaceName;

            return workspaceInfo;
        }

        #endregion //Overridden Methods
    }
}
