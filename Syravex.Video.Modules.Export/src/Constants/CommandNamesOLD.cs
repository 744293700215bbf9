/*
 * Empty subclass that exposes the infrastructure command name constants in this module's
 * namespace.
 */
using Syravex.Video.Modules.Infrastructure.Interface.Constants;

namespace Syravex.Video.Modules.Export.Constants
{
    public class CommandNamesOLD : CommandNames
    {
    }
}
