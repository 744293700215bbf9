/*
 * Module-level command name holder that adds nothing to the inherited infrastructure command
 * names.
 */
namespace Syravex.Video.Modules.InvestigationManagement.Constants
{
    public class CommandNames : Infrastructure.Interface.Constants.CommandNames
    {
        public CommandNames()
        {

        }
    }
}
