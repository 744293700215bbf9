// Stand-in for ServiceModelEx's ExceptionPublisherHelper, written from 014's
// ReviewPublisherService, which overrides PublishException to log publishing errors. By default
// an exception is written to the trace.
using System;
using System.Diagnostics;

namespace ServiceModelEx
{
    /// <summary>
    /// Where exceptions raised while serving or publishing are reported.
    /// </summary>
    public class ExceptionPublisherHelper
    {
        /// <summary>
        /// Reports an exception; the default writes it to the trace as an error.
        /// </summary>
        /// <param name="ex">The exception to report.</param>
        public virtual void PublishException(Exception ex)
        {
            Trace.TraceError(ex.ToString());
        }
    }
}
