using System;

namespace Syravex.MediaPlayer.MediaFramework.General.DisplayModel.TileModels
{
    /// <summary>
    /// TileSmallDisplayModel
    /// </summary>
    public class TileSmallDisplayModel : IDisplayModel
    {
        /// <summary>
        /// Name
        /// </summary>
        public string Name => "Tile Small Model";

        /// <summary>
        /// Type
        /// </summary>
        public DisplayModelType Type => DisplayModelType.Small;

        /// <summary>
        /// MaxUnits
        /// </summary>
        public long MaxUnits => 2;

    }
}
