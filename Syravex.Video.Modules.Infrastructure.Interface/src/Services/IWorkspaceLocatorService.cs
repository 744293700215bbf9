using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
    /// <summary>
    /// Finds the workspace that holds a smart part inside the given work item.
    /// </summary>
    public interface IWorkspaceLocatorService
    {
        // Locates the workspace containing the specified smart part.
        IWorkspace FindContainingWorkspace(WorkItem workItem, object smartPart);
    }
}
