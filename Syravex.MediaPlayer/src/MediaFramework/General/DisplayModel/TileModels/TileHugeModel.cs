using System;

namespace Syravex.MediaPlayer.MediaFramework.General.DisplayModel.TileModels
{
    /// <summary>
    /// TileHugeModel
    /// </summary>
    public class TileHugeModel
    {
        /// <summary>
        /// Name
        /// </summary>
        public string Name => "Tile Huge Model";

        /// <summary>
        /// Type
        /// </summary>
        public DisplayModelType Type => DisplayModelType.Huge;

        /// <summary>
        /// MaxUnits
        /// </summary>
        public long MaxUnits => 16;

    }
}
