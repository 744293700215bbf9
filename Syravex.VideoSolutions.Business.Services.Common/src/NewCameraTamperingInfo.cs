using System;

namespace Syravex.VideoSolutions.Business.Services.Common
{
    /// <summary>
    /// A camera whose tampering detection is new after a firmware or product upgrade.
    /// </summary>
    [Serializable]
    public class NewCameraTamperingInfo
    {
    }
}
