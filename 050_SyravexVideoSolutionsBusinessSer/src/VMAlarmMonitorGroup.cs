using System;

namespace Syravex.VideoSolutions.Business.Services.Common
{
    /// <summary>
    /// A group of alarm monitors of the virtual matrix.
    /// </summary>
    [Serializable]
    public class VMAlarmMonitorGroup
    {
    }
}
