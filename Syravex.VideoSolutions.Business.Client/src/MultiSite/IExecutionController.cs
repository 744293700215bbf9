using System.Reflection;
using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business.Client.Managers;
using Syravex.VideoSolutions.Business.Client.WCF;

namespace Syravex.VideoSolutions.Business.Client.MultiSite
{
    /// <summary>
    /// Interface that describes pre and post execution methods, used to capture data for
    /// composite results.
    /// </summary>
    internal interface IExecutionController
    {
        /// <summary>
        /// Method called before internal call of target manager method.
        /// </summary>
        /// <param name="_instance">Manager instance.</param>
        /// <param name="methodInfo">Method info for the target method.</param>
        /// <param name="parameters">Method parameters.</param>
        void OnPreExecution(object _instance, MethodInfo methodInfo, object[] parameters);
        /// <summary>
        /// Method called after internal call of target manger method.
        /// </summary>
        /// <param name="_instance">Manager instance.</param>
        /// <param name="methodInfo">Method info for the target method.</param>
        /// <param name="parameters">Method parameters.</param>
        void OnPostExecution(object _instance, MethodInfo methodInfo, object[] parameters);
    }
}
