using System;
using System.Collections.Generic;

namespace Syravex.Video.Modules.Infrastructure.Interface.MultiSite
{
    /// <summary>
    /// Operation context.
    /// Class describes a multisite operation 
    /// </summary>
    public interface IMultiSiteOperationContext:IDisposable
    {
        /// <summary>
        /// Unique operation key
        /// </summary>
        string Key { get; }

        /// <summary>
        /// Event MultiSiteOperationCompletedEventHandler
        /// </summary>
        event MultiSiteOperationCompletedEventHandler OnOperationCompleted;

        /// <summary>
        /// Event MultiSiteResultAvailableEventHandler
        /// </summary>
        event MultiSiteResultAvailableEventHandler OnResultAvailable;

        /// <summary>
        /// Operation timeout in milliseconds
        /// </summary>
        int OperationTimeout { get;}

        /// <summary>
        /// Results count
        /// </summary>
        int ResultsCount { get; }

        /// <summary>
        /// List of parameters to be passed to the operation
        /// </summary>
        List<Object> Params { get; set; }

        /// <summary>
        /// Cancel the operation
        /// </summary>
        void Cancel();

        /// <summary>
        /// Has results
        /// </summary>
        bool HasResults { get; }

        /// <summary>
        /// Get result
        /// </summary>
        /// <param name="_index"></param>
        IMultiSiteExecutionResult GetResult(int _index);

        /// <summary>
        /// Returns a list of results
        /// </summary>
        /// <returns></returns>
        IList<IMultiSiteExecutionResult> GetResults();

        /// <summary>
        /// Wait for the operation completion
        /// </summary>
        /// <param name="timeout">Timeout in ms</param>
        /// <returns>true if the completion received, false if timed out</returns>
        bool WaitForCompletion(int timeout);
    }
}
