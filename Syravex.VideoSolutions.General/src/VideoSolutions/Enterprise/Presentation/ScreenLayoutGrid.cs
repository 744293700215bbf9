namespace Syravex.VideoSolutions.Enterprise.Presentation.WPF.Common
{
    /// <summary>The grid of monitor positions of a screen's layouts (at most four by four tiles).</summary>
    public static class ScreenLayoutGrid
    {
        /// <summary>The widest and highest layout, in tiles.</summary>
        public const int Size = 4;

        /// <summary>
        /// The rank of the monitor at each tile, indexed [x, y]: the tiles numbered row by row,
        /// so that every layout knows which monitors its tiles show.
        /// </summary>
        public static int[,] MonitorPosition
        {
            get
            {
                int[,] ranks = new int[Size, Size];
                for (int y = 0; y < Size; ++y)
                {
                    for (int x = 0; x < Size; ++x)
                    {
                        ranks[x, y] = y * Size + x;
                    }
                }
                return ranks;
            }
        }
    }
}
