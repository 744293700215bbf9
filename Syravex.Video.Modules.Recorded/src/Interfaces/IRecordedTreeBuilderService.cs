/*
 * Internal contract that builds recorded-tree nodes from either a player or stored recent playback
 * data, so both sources yield NGTreeNode entries.
 */
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Recorded.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;

namespace Syravex.Video.Modules.Recorded.Interfaces
{
    internal interface IRecordedTreeBuilderService
    {
        NGTreeNode GetRecordedNode(IPlayer player);
        NGTreeNode GetRecordedNode(RecentPlaybackData data);
    }
}
