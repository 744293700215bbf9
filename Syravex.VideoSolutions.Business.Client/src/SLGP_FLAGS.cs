using System;

namespace Syravex.VideoSolutions.Business.Client
{
    /// <summary>
    /// Flags for retrieving the path of a shell link target.
    /// </summary>
    [Flags]
    internal enum SLGP_FLAGS
    {
        /// <summary>
        /// Distinct bits, so the flags can be combined with |.
        /// </summary>
        SLGP_SHORTPATH = 0x1,
        SLGP_UNCPRIORITY = 0x2,
        SLGP_RAWPATH = 0x4
    }
}
