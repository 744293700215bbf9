using Syravex.VideoSolutions.Business.Common;

namespace Syravex.VideoSolutions.Business.Client
{
    /// <summary>
    /// A stored digital (dewarped) view of a panomorph camera, as the client SDK hands it on in a
    /// digital preset's extension data: the position the player opens the view at.
    /// </summary>
    public interface IDigitalPreset
    {
        /// <summary>The digital PTZ position of the preset.</summary>
        IDigitalPtzPosition Position { get; }
    }
}
