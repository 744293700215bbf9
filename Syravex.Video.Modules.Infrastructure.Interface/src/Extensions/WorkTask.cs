/*
 * Bundles a callback, its state argument and an execution context into one object that cannot be
 * changed after construction. The constructor and all three getters are internal, so only code in
 * this assembly can create one or read it back.
 */
using System.Threading;

namespace Syravex.Video.Modules.Infrastructure.Interface.Extensions
{
    /// <summary>
    /// <b>WorkTask</b> object holds all information that is related to a
    /// WorkTask.
    /// </summary>
    public sealed class WorkTask
    {
        private WaitCallback _callback;
        private object _state;
        private ExecutionContext _ctx;

        /// <summary>
        /// No argument is checked, so null values are stored as given.
        /// </summary>
        internal WorkTask(WaitCallback wc, object state, ExecutionContext ctx)
        {
            _callback = wc;
            _state = state;
            _ctx = ctx;
        }

        internal WaitCallback Callback
        {
            get
            {
                return _callback;
            }
        }

        internal object State
        {
            get
            {
                return _state;
            }
        }

        internal ExecutionContext Context
        {
            get
            {
                return _ctx;
            }
        }
    }
}
