using Syravex.VideoSolutions.Resources;

namespace Syravex.VideoSolutions.Business.Services.Common
{
    /// <summary>
    /// Lists the adaptors known to the server, each entry carrying its name, group name and master
    /// flag.
    /// </summary>
    public interface IAdaptor
    {
        /// <summary>
        /// Adaptors - get adaptors
        /// </summary>
        /// <param name="masterOnly">whether to get just the master server adaptor</param>
        /// <returns>An LinkedList containing an object for each adaptor with the adaptor name/group name/IsMaster flag. </returns>
        Collections.LinkedList GetAdaptors(bool masterOnly);
    }
}
