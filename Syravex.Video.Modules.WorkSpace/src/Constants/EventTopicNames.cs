using Syravex.Video.Modules.Infrastructure.Interface.Constants;

namespace Syravex.Video.Modules.WorkSpace.Constants
{
    /// <summary>
    /// WorkSpace module event topic names
    /// </summary>
    public class EventTopicNames : Infrastructure.Interface.Constants.EventTopicNames
    {


        /// <summary>
        /// Command name for close tile event
        /// </summary>
        public const string CloseTileEvent = "CloseTileEvent";

        /// <summary>
        /// Command name for tear of tile event
        /// </summary>
        public const string TearOffTileEvent = "TearOffTileEvent";

        /// <summary>
        /// Command name for Selecting the next tile in the master workspce
        /// </summary>
        public const string SelectNextTile = "SelectNextTile";

        /// <summary>
        /// Command name for Selecting the prev tile in the master workspce
        /// </summary>
        public const string SelectPreviousTile = "SelectPreviousTile";

        /// <summary>
        /// Command name for showing the tiles id event
        /// </summary>
        public const string ShowTilesId = "ShowTilesId";
  }
}
