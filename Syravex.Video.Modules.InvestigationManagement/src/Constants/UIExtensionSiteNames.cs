/*
 * Module-level extension site name holder that adds nothing beyond the inherited infrastructure
 * names.
 */
namespace Syravex.Video.Modules.InvestigationManagement.Constants
{
    public class UIExtensionSiteNames : Infrastructure.Interface.Constants.UIExtensionSiteNames
    {
        public UIExtensionSiteNames()
        {

        }
    }
}
