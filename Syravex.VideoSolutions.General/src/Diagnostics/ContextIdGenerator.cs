using System.Threading;

namespace Syravex.Diagnostics
{
    /// <summary>
    /// Hands out ids that tie together the trace lines of one object (a media source, a control
    /// service...): each read of <see cref="New"/> gives the next id, never 0.
    /// </summary>
    public static class ContextIdGenerator
    {
        private static int s_last;

        /// <summary>A fresh id.</summary>
        public static uint New
        {
            get
            {
                uint id;
                do
                {
                    id = unchecked((uint)Interlocked.Increment(ref s_last));
                }
                while (id == 0);
                return id;
            }
        }
    }
}
