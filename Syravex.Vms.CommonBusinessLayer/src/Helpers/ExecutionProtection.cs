using System;
using System.Threading.Tasks;
using Syravex.Vms.CommonBusinessLayer.Exceptions;

namespace Syravex.Vms.CommonBusinessLayer.Helpers
{
    /// <summary>
    /// Runs a call to another service so that a service that does not answer cannot hold the
    /// caller: the call runs on the thread pool and the caller waits at most <see cref="Timeout"/>.
    /// </summary>
    public static class ExecutionProtection
    {
        /// <summary>
        /// The longest wait for a protected call.
        /// </summary>
        public static TimeSpan Timeout = TimeSpan.FromSeconds(30);

        /// <summary>
        /// The result of <paramref name="call"/>. Throws <see cref="ExecutionProtectionException"/>
        /// when the call runs past <see cref="Timeout"/> (it is left to end on its own) or throws.
        /// </summary>
        public static T Execute<T>(Func<T> call)
        {
            Task<T> task = Task.Run(call);
            bool completed;
            try
            {
                completed = task.Wait(Timeout);
            }
            catch (AggregateException ex)
            {
                Exception cause = ex.InnerException ?? ex;
                throw new ExecutionProtectionException("The call failed: " + cause.Message, cause);
            }
            if (!completed)
            {
                throw new ExecutionProtectionException(string.Format("The call did not return within {0}.", Timeout), null);
            }
            return task.Result;
        }
    }
}
