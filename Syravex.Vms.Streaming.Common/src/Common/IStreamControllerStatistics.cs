/*
 * Lets callers read statistics as a name-keyed dictionary and reset them.
 */
using System.Collections.Generic;

namespace Syravex.Vms.Streaming.Common
{
    public interface IStreamControllerStatistics
    {
        Dictionary<string, object> GetStatistics();
        void ResetStatistics();
    }
}
