using System;

namespace Syravex.VideoSolutions.Business.Services.Common
{
    /// <summary>
    /// An audio source associated with a camera.
    /// </summary>
    [Serializable]
    public class AudioAssociation
    {
    }
}
