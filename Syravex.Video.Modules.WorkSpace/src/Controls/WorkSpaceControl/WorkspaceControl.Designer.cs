namespace Syravex.Video.Modules.WorkSpace.Controls.WorkSpaceControl
{
    internal class WorkspaceControl
    {
        public WorkspaceControl()
        {
        }
    }
}
