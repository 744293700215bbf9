/*
 * Contract for a view that holds a site tree. The tree can be filled all at once or extended, a
 * site can be removed by a string value, and site selection can be turned on or off.
 */
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;

namespace Syravex.Video.Modules.Recorded
{
    public interface IRecordedSearchView
    {
        void FillSitesTree(NGTreeNode[] value);
        NGTree Tree { get; }
        void AllowSiteSelection(bool allow);
        void RemoveSiteFromTree(string value);
        void AddSitesToTree(Syravex.Video.Modules.Infrastructure.Interface.UIEntities.NGTreeNode[] value);
    }

}
