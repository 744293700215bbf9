using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using System.Collections.Generic;
using Syravex.Video.Modules.Infrastructure.Interface.Services;

namespace Syravex.Video.Modules.Infrastructure.Library.Services
{
    /// <summary>
    /// The <see cref="IWorkspaceLocatorService"/> the shell registers in the root WorkItem; the
    /// presenters close their views through it.
    /// </summary>
    public class WorkspaceLocatorService : IWorkspaceLocatorService
    {
        /// <summary>
        /// The workspace showing the smart part, searched in the WorkItem and then in its parents;
        /// null when none shows it.
        /// </summary>
        public IWorkspace FindContainingWorkspace(WorkItem workItem, object smartPart)
        {
            for (WorkItem current = workItem; current != null; current = current.Parent)
            {
                foreach (KeyValuePair<string, IWorkspace> entry in current.Workspaces)
                {
                    if (entry.Value != null && entry.Value.SmartParts.Contains(smartPart))
                        return entry.Value;
                }
            }
            return null;
        }
    }
}
