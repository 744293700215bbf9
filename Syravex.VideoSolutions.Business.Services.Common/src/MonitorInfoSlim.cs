using System;

namespace Syravex.VideoSolutions.Business.Services.Common
{
    /// <summary>
    /// The short description of a monitor.
    /// </summary>
    [Serializable]
    public class MonitorInfoSlim
    {
    }
}
