using System;

namespace Syravex.VideoSolutions.Business.Services.Common
{
    /// <summary>
    /// A salvo of the virtual matrix.
    /// </summary>
    [Serializable]
    public class VMSalvoInfo
    {
    }
}
