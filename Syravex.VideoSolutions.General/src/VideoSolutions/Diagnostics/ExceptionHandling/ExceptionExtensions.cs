using System;

namespace Syravex.VideoSolutions.Diagnostics.ExceptionHandling
{
    /// <summary>Reports an exception from the exception itself (<c>ex.PublishNow()</c>).</summary>
    public static class ExceptionExtensions
    {
        /// <summary>Writes the exception at ERROR, at once (see <see cref="ExceptionManager.PublishNow(Exception)"/>).</summary>
        public static void PublishNow(this Exception exception)
        {
            ExceptionManager.PublishNow(exception);
        }
    }
}
