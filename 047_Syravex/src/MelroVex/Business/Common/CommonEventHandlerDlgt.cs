using System;
using Syravex.MelroVex.Server.Common;
using System.Reflection;
using Syravex.MelroVex.Business.Common.Tools;

namespace Syravex.MelroVex.Business.Common
{
    /// <summary>
    /// Unlike the others, takes no sender: the EventInfo names the event and args holds its raw
    /// arguments.
    /// </summary>
    public delegate void CommonEventHandlerDlgt(EventInfo eventType, Object[] args);
}
