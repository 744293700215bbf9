/*
 * Extends the inherited shared command names with Live command strings, each value equal to its
 * constant's name.
 */
namespace Syravex.Video.Modules.Live.Constants
{
    public class CommandNames : Syravex.Video.Modules.Infrastructure.Interface.Constants.CommandNames
    {
        public const string ShowLivePane = "ShowLivePane";
        public const string ShowSearchPane = "ShowSearchPane";
        public const string RefreshSiteCommand = "RefreshSiteCommand";
    }
}
