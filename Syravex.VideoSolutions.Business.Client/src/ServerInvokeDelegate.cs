using System;
using Syravex.VideoSolutions.Business.Client.WCF.BusinessServices;
using Syravex.VideoSolutions.Business.Client.WCF;
using Syravex.VideoSolutions.Business.Common;

namespace Syravex.VideoSolutions.Business.Client
{
    /// <summary>
    /// Delegate for invoking a PTZ command on the server.
    /// </summary>
    /// <param name="_ptzUniqueID">Unique identifier of the PTZ camera.</param>
    /// <param name="command">Command.</param>
    /// <param name="parameters">Command parameters.</param>
    /// <returns>Object containing the outcome of the command.</returns>
    internal delegate object ServerInvokeDelegate(object _ptzUniqueID, PtzCommands command, params object[] parameters);
}
