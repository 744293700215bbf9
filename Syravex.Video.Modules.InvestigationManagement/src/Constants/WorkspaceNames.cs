/*
 * Module-level workspace name holder that adds nothing beyond the inherited infrastructure names.
 */
namespace Syravex.Video.Modules.InvestigationManagement.Constants
{
    public class WorkspaceNames : Infrastructure.Interface.Constants.WorkspaceNames
    {
        public WorkspaceNames()
        {

        }
    }
}
