namespace Syravex.Vms.CameraAdaptors.SharedCode
{
    using System;
    using Syravex.VideoSolutions.Diagnostics.ExceptionHandling;

    /// <summary>The adaptors' way of reporting an exception they handle.</summary>
    public static class ExceptionsHelper
    {
        /// <summary>Publishes the exception to the process's log at once.</summary>
        public static void PublishNow(Exception exception)
        {
            ExceptionManager.PublishNow(exception);
        }
    }
}
