/*
 * Inherits everything from the infrastructure WorkspaceNames base; only an empty constructor is
 * declared.
 */
namespace Syravex.Video.Modules.ImageToolKit.Constants
{
    public class WorkspaceNames : Infrastructure.Interface.Constants.WorkspaceNames
    {
        public WorkspaceNames() : base(){}
    }
}
