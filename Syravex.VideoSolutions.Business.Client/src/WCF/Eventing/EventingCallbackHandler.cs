using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Business.Client.WCF;
using Syravex.VideoSolutions.Business.Client.WCF.Eventing.CallbackArgs;

namespace Syravex.VideoSolutions.Business.Client.WCF.Eventing
{
    /// <summary>
    /// Handler for events raised when results are available for both callback subscribers, and separated 
    /// out for explicit polling if desired.
    /// </summary>
    /// <param name="e">The arguments containing progress and/or results information.</param>
    internal delegate void EventingCallbackHandler(EventingCallbackArgs e);
}
