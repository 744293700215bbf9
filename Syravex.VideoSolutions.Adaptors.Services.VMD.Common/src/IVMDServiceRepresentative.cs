/*
 * Declares a liveness check that returns uptime, and release of ownership for a master endpoint.
 */
using System;

namespace Syravex.VideoSolutions.Adaptors.Services.VMD.Common
{
    public interface IVMDServiceRepresentative
    {
        bool IsAlive(out TimeSpan uptime);        

        void RemoveOwnership(string masterEndpoint);
    }
}
