using Syravex.Video.Modules.Infrastructure.Interface.Constants;

namespace Syravex.Video.Modules.WorkSpace.Constants
{
    /// <summary>
    /// WorkSpace Module command names
    /// </summary>
    public class CommandNames : Infrastructure.Interface.Constants.CommandNames
    {
    }
}
