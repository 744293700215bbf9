using System;

namespace Syravex.MediaPlayer.MediaFramework.General.DisplayModel.TileModels
{
    /// <summary>
    /// TileLargeModel
    /// </summary>
    public class TileLargeModel
    {
        /// <summary>
        /// Name
        /// </summary>
        public string Name => "Tile Large Model";

        /// <summary>
        /// Type
        /// </summary>
        public DisplayModelType Type => DisplayModelType.Large;

        /// <summary>
        /// MaxUnits
        /// </summary>
        public long MaxUnits => 8;

    }
}
