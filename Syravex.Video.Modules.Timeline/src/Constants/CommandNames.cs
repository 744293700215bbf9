/*
 * Gives the timeline module its own CommandNames type, inheriting the infrastructure constants.
 */
namespace Syravex.Video.Modules.Timeline.Constants
{
    public class CommandNames:Syravex.Video.Modules.Infrastructure.Interface.Constants.CommandNames
    {
        public CommandNames()
        {
        }
    }
}
