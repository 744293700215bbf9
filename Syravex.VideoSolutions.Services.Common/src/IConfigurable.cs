using System.Collections;

namespace Syravex.VideoSolutions.Services.Common
{
    /// <summary>
    /// Any components that rely on initialization info passed
    /// to them should implement this interface.
    /// </summary>
    public interface IConfigurable
    {
        /// <summary>
        /// Initializes the component with parameters passed to it.
        /// </summary>
        /// <param name="configParams">The config params.</param>
        void Configure(Hashtable configParams);
    }
}
