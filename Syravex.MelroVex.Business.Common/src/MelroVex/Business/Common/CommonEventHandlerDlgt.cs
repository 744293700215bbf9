/*
 * Declares a sender-less handler taking reflected EventInfo plus an untyped argument array.
 */
using System;
using System.Reflection;

namespace Syravex.VideoSolutions.Business.Common
{
    public delegate void CommonEventHandlerDlgt(EventInfo eventType, Object[] args);
}
