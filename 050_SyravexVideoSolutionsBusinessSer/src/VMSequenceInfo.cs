using System;

namespace Syravex.VideoSolutions.Business.Services.Common
{
    /// <summary>
    /// A sequence (tour) of the virtual matrix.
    /// </summary>
    [Serializable]
    public class VMSequenceInfo
    {
    }
}
