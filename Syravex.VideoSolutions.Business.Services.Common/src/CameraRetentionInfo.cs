using System;

namespace Syravex.VideoSolutions.Business.Services.Common
{
    /// <summary>
    /// Retention settings of one camera.
    /// </summary>
    [Serializable]
    public class CameraRetentionInfo
    {
    }
}
