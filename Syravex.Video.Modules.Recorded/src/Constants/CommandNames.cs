/*
 * Command name constants for the recorded module, extending the shared infrastructure command
 * names. QuickQuery reuses the inherited QuickQueryCommand value and the two Enable entries reuse
 * ActionNames values, so they match those names exactly.
 */
using Syravex.Video.Modules.Infrastructure.Interface.Constants;

namespace Syravex.Video.Modules.Recorded.Constants
{
    public class CommandNames:Syravex.Video.Modules.Infrastructure.Interface.Constants.CommandNames
    {
        public const string ShowRecordedPane = "ShowRecordedPane";
        public const string ShowSearchPane = "ShowSearchPane";
        public const string RefreshSiteCommand = "RefreshSiteCommand";
        public const string QuickQuery = QuickQueryCommand;
        public const string EnableQuickQueryItem = ActionNames.EnableQuickQueryItem;
        public const string EnableQuickForwardItem = ActionNames.EnableQuickForwardItem;
    }
}
