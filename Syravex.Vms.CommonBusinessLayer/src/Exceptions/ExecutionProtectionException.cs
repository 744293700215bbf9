using System;

namespace Syravex.Vms.CommonBusinessLayer.Exceptions
{
    /// <summary>
    /// Thrown by <see cref="Helpers.ExecutionProtection"/> when a protected call does not return
    /// in time or fails.
    /// </summary>
    [Serializable]
    public class ExecutionProtectionException : Exception
    {
        /// <summary>
        /// An exception with <paramref name="message"/> and the failure of the call, if any.
        /// </summary>
        public ExecutionProtectionException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
