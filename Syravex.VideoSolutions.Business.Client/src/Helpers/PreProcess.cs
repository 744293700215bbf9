using System;
using System.Runtime.Remoting.Messaging;

namespace Syravex.VideoSolutions.Business.Client.Helpers
{
    /// <summary>
    /// Delegate used for pre-processing of method execution
    /// </summary>
    /// <param name="_message">WCF request message</param>
    internal delegate void PreProcess(MethodCallMessageWrapper _message);
}
