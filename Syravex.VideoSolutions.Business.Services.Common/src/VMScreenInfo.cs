using System;

namespace Syravex.VideoSolutions.Business.Services.Common
{
    /// <summary>
    /// A screen known to the virtual matrix.
    /// </summary>
    [Serializable]
    public class VMScreenInfo
    {
    }
}
