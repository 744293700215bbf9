/*
 * Adds the investigation module's own event topic names to the inherited infrastructure topics;
 * each constant's value equals its name, so publishers and subscribers must use the same string.
 */
namespace Syravex.Video.Modules.InvestigationManagement.Constants
{
    public class EventTopicNames : Infrastructure.Interface.Constants.EventTopicNames
    {
        public const string InvestigationTreeContextMenuOpening = "InvestigationTreeContextMenuOpening";
        public const string InvestigationListContextMenuOpening = "InvestigationListContextMenuOpening";

        /// <summary>
        /// These two topics concern investigation sites rather than tree or list context menus.
        /// </summary>
        public const string InvestigationSiteRefresh = "InvestigationSiteRefresh";
        public const string InvestigationSiteRemove = "InvestigationSiteRemove";
    }
}
