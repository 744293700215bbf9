#region System using section


#endregion

#region Syravex using section

using Syravex.Video.Modules.Infrastructure.Interface;

#endregion

namespace Syravex.Video.Modules.Keyboards.Constants
{
    /// <summary>
    /// Contains a collection of available Workspace Names
    /// </summary>
    public class WorkspaceNames : Infrastructure.Interface.Constants.WorkspaceNames
    {
        /// <summary>
        /// This class adds nothing to the shared WorkspaceNames base and only gives the module its
        /// own type.
        /// </summary>
        public WorkspaceNames()
        {
        }
    }
}
