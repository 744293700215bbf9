/*
 * Adds the toggle command name that binds the toolbar button click to its handler.
 */
namespace Syravex.Video.Modules.OutputRelays.Constants
{
    public class CommandNames : Syravex.Video.Modules.Infrastructure.Interface.Constants.CommandNames
    {
        public const string ToggleOutputRelayCommand = "ToggleOutputRelayCommand";
    }
}
