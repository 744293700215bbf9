using System;
using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Business.Client.Managers;
using Syravex.VideoSolutions.Business.Client.WCF;
using System.Runtime.InteropServices;

namespace Syravex.VideoSolutions.Business.Client.MultiSite
{
    /// <summary>
    /// A value that identifies how an ExecutionDispatcher behaves before executing its main method.
    /// </summary>
    [ComVisible(true)]
    [Flags]
    [Guid("29B33AA8-7979-4063-90D7-4A674073067E")]
    public enum MultiSiteExecutionMode
    {
        /// <summary>
        /// Perform the desired method function without any required login.
        /// </summary>
        Default = 0,
        /// <summary>
        /// Attempt a manager login against each site if a login succeeded 
        /// during a dispatcher-based call.  Automatic login during dispatcher
        /// execution mode will allow you to execute Media Access Control
        /// interfaces against ALL sites.
        /// </summary>
        PerformLogin = 0x0001,
        /// <summary>
        /// Skip any sites where the current manager reference is not logged in.
        /// </summary>
        SkipNotLoggedIn = 0x0002,
        /// <summary>
        /// Same as <see cref="Default"/>.
        /// </summary>
        Normal = Default,
        /// <summary>
        /// Call every site at once, each on its own thread.
        /// </summary>
        MultiThreading = 0x0004,
        /// <summary>
        /// Same as <see cref="MultiThreading"/>.
        /// </summary>
        Parallel = MultiThreading,
        /// <summary>
        /// Call the sites one after the other, on one thread.
        /// </summary>
        SingleConnection = 0x0008
    }
}
