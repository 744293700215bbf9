using System;
using Syravex.VideoSolutions.Business.Client.Managers;

namespace Syravex.VideoSolutions.Business.Client.MultiSite
{
    /// <summary>
    /// One site's outcome of a call dispatched to the <typeparamref name="T"/> managers of several
    /// sites.
    /// </summary>
    public class ExecutionResult<T> : IExecutionResult
    {
        internal ExecutionResult(ManagerSkeleton _instance, object _result, Exception _exception)
        {
            Instance = _instance;
            Result = _result;
            Exception = _exception;
        }

        /// <summary>
        /// The manager that was called; its NextivaSite is the site that answered.
        /// </summary>
        public ManagerSkeleton Instance { get; private set; }

        /// <inheritdoc/>
        public object Result { get; private set; }

        /// <inheritdoc/>
        public Exception Exception { get; private set; }
    }
}
