using System;
using System.Runtime.Remoting.Messaging;

namespace Syravex.VideoSolutions.Business.Client.Helpers
{
    /// <summary>
    /// Delegate used for post-processing of executed method
    /// </summary>
    /// <param name="_message">WCF request message</param>
    /// <param name="_returnValue">Object returned after executing WCF service method</param>
    /// <param name="_exception">Exception that occurred as a result of calling the WCF method</param>
    internal delegate void PostProcess(MethodCallMessageWrapper _message, object _returnValue, Exception _exception);
}
