/*
 * Re-exposes the shared infrastructure constant classes under this module's namespace as empty
 * subclasses, so code here can reach the inherited names without qualifying them.
 */
using Syravex.Video.Modules.Infrastructure.Interface.Constants;

namespace Syravex.Video.Modules.Services.Constants
{
    public class CommandNames
        : Infrastructure.Interface.Constants.CommandNames
    { }

    public class EventTopicNames
        : Infrastructure.Interface.Constants.EventTopicNames
    { }

    public class UIExtensionSiteNames
        : Infrastructure.Interface.Constants.UIExtensionSiteNames
    { }

    public class WorkspaceNames
        : Infrastructure.Interface.Constants.WorkspaceNames
    { }
}
