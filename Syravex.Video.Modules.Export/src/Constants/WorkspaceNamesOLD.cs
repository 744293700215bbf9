/*
 * Empty subclass that exposes the infrastructure workspace names in this module's namespace.
 */
using Syravex.Video.Modules.Infrastructure.Interface.Constants;

namespace Syravex.Video.Modules.Export.Constants
{
    public class WorkspaceNamesOLD : WorkspaceNames
    {
    }
}
