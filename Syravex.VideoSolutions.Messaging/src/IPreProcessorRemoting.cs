/*
 * Hook that takes remoting request transport headers and returns an object.
 */
using System.Runtime.Remoting.Channels;

namespace Syravex.VideoSolutions.Messaging
{
    public interface IPreProcessorRemoting
    {
        object ProcessMessage(ITransportHeaders requestHeaders);
    }
}
