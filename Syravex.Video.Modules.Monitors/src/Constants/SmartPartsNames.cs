/*
 * Smart-part name constants, adding the monitor list view's name to the inherited ones.
 */
using Syravex.Video.Modules.Infrastructure.Interface.Constants;

namespace Syravex.Video.Modules.Monitors.Constants
{
    public class SmartPartsNames : Infrastructure.Interface.Constants.SmartPartsNames
    {
        public const string MonitorListView = "MonitorListView";
    }
}
