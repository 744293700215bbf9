using System;

namespace Syravex.VideoSolutions.Business.Client.WCF.Eventing.CallbackArgs
{
    /// <summary>
    /// Base of the arguments an eventing callback carries: the event's progress or results.
    /// </summary>
    internal class EventingCallbackArgs : EventArgs
    {
    }
}
