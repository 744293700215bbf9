/*
 * Adds nothing to the infrastructure CommandNames base besides an empty constructor.
 */
namespace Syravex.Video.Modules.ImageToolKit.Constants
{
    public class CommandNames:Infrastructure.Interface.Constants.CommandNames
    {
        public CommandNames():base()
        {
        }
    }
}
