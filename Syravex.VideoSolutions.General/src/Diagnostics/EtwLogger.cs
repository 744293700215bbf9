using System;
using System.Globalization;
using Syravex.VideoSolutions.Diagnostics.Logging;

namespace Syravex.Diagnostics
{
    /// <summary>
    /// The trace points of the media components. Each trace names its source (a module number or
    /// enum), its event (a number or enum), the object it concerns and a context id (see
    /// <see cref="ContextIdGenerator"/>), then up to two numbers or a message. The lines go to the
    /// "Syravex.Diagnostics.Etw" log, at the level of the method.
    /// </summary>
    public static class EtwLogger
    {
        /// <summary>Kind of a trace.</summary>
        public enum LogTypes
        {
            /// <summary>A plain trace point.</summary>
            Trace = 0,
        }

        private static readonly IExtendedLog s_log = GlobalLogManager.GetLogger("Syravex.Diagnostics.Etw");

        /// <summary>A trace point with up to two numbers (debug level).</summary>
        public static void EtwLog(object source, object eventId, long objectId, long contextId = 0, long param1 = 0, long param2 = 0)
        {
            if (s_log.IsDebugEnabled)
                s_log.Debug(Format(source, eventId, objectId, contextId, param1 + " " + param2));
        }

        /// <summary>A verbose trace point with up to two numbers (debug level).</summary>
        public static void EtwLogVerbose(object source, object eventId, long objectId, long contextId = 0, long param1 = 0, long param2 = 0)
        {
            EtwLog(source, eventId, objectId, contextId, param1, param2);
        }

        /// <summary>A trace of one frame: its time or value, with up to one more number (debug level).</summary>
        public static void EtwFrameLog(object source, object eventId, long objectId, long value, long contextId = 0, long param = 0)
        {
            if (s_log.IsDebugEnabled)
                s_log.Debug(Format(source, eventId, objectId, contextId, "frame " + value + " " + param));
        }

        /// <summary>A debug message.</summary>
        public static void EtwDebug(object source, object eventId, long objectId, long contextId, string message)
        {
            if (s_log.IsDebugEnabled) s_log.Debug(Format(source, eventId, objectId, contextId, message));
        }

        /// <summary>An info message.</summary>
        public static void EtwInfo(object source, object eventId, long objectId, long contextId, string message)
        {
            if (s_log.IsInfoEnabled) s_log.Info(Format(source, eventId, objectId, contextId, message));
        }

        /// <summary>A warning.</summary>
        public static void EtwWarning(object source, object eventId, long objectId, long contextId, string message)
        {
            if (s_log.IsWarnEnabled) s_log.Warn(Format(source, eventId, objectId, contextId, message));
        }

        /// <summary>An error.</summary>
        public static void EtwError(object source, object eventId, long objectId, long contextId, string message)
        {
            if (s_log.IsErrorEnabled) s_log.Error(Format(source, eventId, objectId, contextId, message));
        }

        /// <summary>A trace point named by its event alone (its enum names the source), with up to one number (debug level).</summary>
        public static void EtwLog(Enum eventId, long objectId, long contextId = 0, long param1 = 0)
        {
            EtwLog(eventId.GetType().Name, eventId, objectId, contextId, param1);
        }

        /// <summary>A trace of one frame, named by its event alone (debug level).</summary>
        public static void EtwFrameLog(Enum eventId, long objectId, long value, long contextId = 0)
        {
            EtwFrameLog(eventId.GetType().Name, eventId, objectId, value, contextId);
        }

        /// <summary>A debug message, named by its event alone.</summary>
        public static void EtwDebug(Enum eventId, long objectId, long contextId, string message)
        {
            EtwDebug(eventId.GetType().Name, eventId, objectId, contextId, message);
        }

        private static string Format(object source, object eventId, long objectId, long contextId, string text)
        {
            return string.Format(CultureInfo.InvariantCulture, "[{0}:{1}] id={2} ctx={3} {4}",
                Describe(source), Describe(eventId), objectId, contextId, text);
        }

        /// <summary>An enum reads as its name and number, a number as itself.</summary>
        private static string Describe(object value)
        {
            if (value == null) return "-";
            if (value is Enum) return value + "(" + Convert.ToInt64(value, CultureInfo.InvariantCulture) + ")";
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
