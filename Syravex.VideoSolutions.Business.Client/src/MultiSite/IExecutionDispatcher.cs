using System;
using System.Runtime.InteropServices;

using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business.Client.Managers;
using Syravex.VideoSolutions.Business.Client.WCF;
using Syravex.VideoSolutions.Business.Client.WCF.Eventing;
using Syravex.VideoSolutions.Business.Client.WCF.Eventing.CallbackArgs;
using Syravex.VideoSolutions.Business.Client.WCF.BusinessServices;
using Syravex.VideoSolutions.Business.Client.WCF.DataObjectDCs;
using Syravex.VideoSolutions.Business.Client.WCF.Filters;
using System.Collections.Generic;
using Syravex.VideoSolutions.General;
using System.Collections;

namespace Syravex.VideoSolutions.Business.Client.MultiSite
{
    /// <summary>
    /// Runs one manager method against several sites and aggregates the per-site results.
    /// OnResultAvailable reports each site's result and OnOperationCompleted the end of the call. Result
    /// indexes follow the order of Managers, so GetResult(0) belongs to the first manager.
    /// OperationTimeout is in milliseconds per site. WaitForCompletion takes -1 to wait with no
    /// limit and returns false on timeout. GetResult returns null while a result is not yet
    /// available. After Cancel, getting results no longer blocks. Dispose is declared again here,
    /// besides its IDisposable declaration.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("0C75AE36-3CC5-46f2-BB24-F81FE7887A84")]
    public interface IExecutionDispatcher : IDisposable
    {
        /// <summary>
        /// Event raised once every site's call of a manager method has finished.
        /// </summary>
        [ClientSDKEventAttribute("IExecutionDispatcher", "ICameraEventsManager.OnOperationCompleted", true)]
        event OperationCompletedEventHandler OnOperationCompleted;
        /// <summary>
        /// Event raised as each site's result of a manager method becomes available.
        /// </summary>
        [ClientSDKEventAttribute("IExecutionDispatcher", "ICameraEventsManager.OnResultAvailable", true)]
        event ResultAvailableEventHandler OnResultAvailable;
        /// <summary>
        /// Underlying List of target managers.
        /// </summary>
        IList Managers { get; }
        /// <summary>
        /// Underlying Target Manager (Valid only if ManagerCount = 1).
        /// </summary>
        object Manager { get; }
        /// <summary>
        /// Declared without a doc comment. Nothing shown here defines what it returns.
        /// </summary>
        object Proxy { get; }
        /// <summary>
        /// Number of underlying results.
        /// </summary>
        int ResultsCount { get; }
        /// <summary>
        /// Get or Set the time in milliseconds within which individual results from each site should be returned.
        /// </summary>
        int OperationTimeout { get; set; }
        /// <summary>
        /// Blocks the current thread until all results have returned or the specified timeout has elapsed.
        /// </summary>
        /// <param name="timeout">The number of milliseconds to wait, or Timeout.Infinite(-1) to wait indefinitely.</param>
        /// <returns>True if the asynchronous operation has finished and the results are avaiable, or false if the time-out interval has elapsed.</returns>
        bool WaitForCompletion(int timeout);
        /// <summary>
        /// Get all available results.
        /// </summary>
        /// <returns>An array of available results.</returns>
        Array GetResults();
        /// <summary>
        /// Get the result from the specified site (if available).
        /// <remarks>If GetResult is called before results are available, NULL will be returned.</remarks>
        /// </summary>
        /// <param name="_index">0-based index of results that correlates with position of site in Managers list.</param>
        /// <returns>The result from the specified site.</returns>
        IExecutionResult GetResult(int _index);
        /// <summary>
        /// Cancel the execution dispatch (GetResults and GetResult will not block from here).
        /// </summary>
        void Cancel();
        /// <summary>
        /// Dispose of the IExecutionDispatcher.
        /// </summary>
        void Dispose();
        /// <summary>
        /// Indicates if the execution has been cancelled.
        /// </summary>
        /// <returns>True if execution has been cancelled.</returns>
        bool IsCancelled();
        /// <summary>
        /// Indicates if the execution has timed out.
        /// </summary>
        /// <returns>True if execution has timed out.</returns>
        bool HasTimedOut();
    }
}
