/*
 * Combines the tree view, node painting and NGTreeNode indexing service contracts for recent
 * playback, and adds only a maximum-count property.
 */
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;

namespace Syravex.Video.Modules.Recorded.Interfaces
{
    public interface IRecentPlaybackService : 
        Syravex.Video.Modules.Infrastructure.Interface.Services.ITreeViewService, 
        Syravex.Video.Modules.Infrastructure.Interface.Services.ITreeNodePaintManagerService,
        IIndexingService<NGTreeNode>
    {
        int RecentPlaybackMax { get; }
    }
}
