using System;

namespace Syravex.VideoSolutions.Business.Services.Common
{
    /// <summary>
    /// A health check alert raised by the system and published through
    /// <see cref="IHealthCheckAlertEvents"/>.
    /// </summary>
    [Serializable]
    public class SystemAlert
    {
        /// <summary>
        /// How much this alert changes the count of active alerts (for example +1 when it is added,
        /// -1 when it is closed, 0 when the count is unchanged).
        /// </summary>
        public int IncreaseCount { get; set; }
    }
}
