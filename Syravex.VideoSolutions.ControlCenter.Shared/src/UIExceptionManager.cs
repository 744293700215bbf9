using System;
using Syravex.Logging.spi;
using Syravex.VideoSolutions.Diagnostics.ExceptionHandling;

namespace Syravex.VideoSolutions.ControlCenter.Shared
{
    /// <summary>
    /// Reports the errors the control center catches: each is published at once, with the name
    /// of the object that caught it and, when given, the message the user is shown.
    /// </summary>
    public static class UIExceptionManager
    {
        /// <summary>Publishes the error <paramref name="e"/> caught by <paramref name="sender"/>.</summary>
        public static void PublishNow(object sender, Exception e)
        {
            PublishNow(sender, e, null, Level.ERROR);
        }

        /// <summary>Publishes the error with the message shown for it.</summary>
        public static void PublishNow(object sender, Exception e, string message)
        {
            PublishNow(sender, e, message, Level.ERROR);
        }

        /// <summary>Publishes the error with its message at <paramref name="level"/>.</summary>
        public static void PublishNow(object sender, Exception e, string message, Level level)
        {
            if (e == null)
            {
                return;
            }
            string source = sender == null ? string.Empty : (sender as Type ?? sender.GetType()).Name + ": ";
            ExceptionManager.PublishNow(e, source + (message ?? e.Message), level);
        }
    }
}
