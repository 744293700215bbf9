using System.Runtime.InteropServices;

namespace Syravex.VideoSolutions.Business.Common
{
    /// <summary>
    /// The state of an output relay; the values are those of the site's web service
    /// (NextivaWS OutputRelayStates).
    /// </summary>
    public enum OutputRelayStates
    {
        /// <summary>Not known.</summary>
        Unknown = 0,
        /// <summary>Off.</summary>
        Off = 1,
        /// <summary>On.</summary>
        On = 2
    }

    /// <summary>
    /// An output relay of a camera's device.
    /// </summary>
    [ComVisible(true)]
    public interface IOutputRelay : IDataObject
    {
        /// <summary>The relay's name.</summary>
        string Name { get; }

        /// <summary>The relay's state; set it, then save it with the manager's UpdateOutputRelay.</summary>
        OutputRelayStates State { get; set; }
    }
}
