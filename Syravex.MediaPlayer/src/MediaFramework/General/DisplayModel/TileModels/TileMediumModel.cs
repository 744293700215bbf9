using System;

namespace Syravex.MediaPlayer.MediaFramework.General.DisplayModel.TileModels
{
    /// <summary>
    /// TileMediumModel
    /// </summary>
    public class TileMediumModel
    {
        /// <summary>
        /// Name
        /// </summary>
        public string Name => "Tile Medium Model";

        /// <summary>
        /// Type
        /// </summary>
        public DisplayModelType Type => DisplayModelType.Medium;

        /// <summary>
        /// MaxUnits
        /// </summary>
        public long MaxUnits => 5;
    }
}
