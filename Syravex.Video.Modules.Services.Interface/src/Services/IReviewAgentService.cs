/*
 * Declares a sessionful WCF contract that runs the application and later exits it.
 */
using System.ServiceModel;
using Syravex.Video.Modules.Services.Interface.Data;

namespace Syravex.Video.Modules.Services.Interface.Services
{
    [ServiceContract(SessionMode = SessionMode.Required, Namespace = "http://schemas.syravex.com/ReviewAgent/")]
    public interface IReviewAgentService
    {
        /// <summary>
        /// Opens the session with login data and a RunOptions value of New or Connect. Its returned
        /// information is what Exit takes.
        /// </summary>
        [OperationContract(IsInitiating = true, IsTerminating = false)]
        ReviewApplicationInformationData Run(LoginData data, RunOptions options);

        /// <summary>
        /// Closes the session.
        /// </summary>
        [OperationContract(IsInitiating = false, IsTerminating = true)]
        void Exit(ReviewApplicationInformationData data);
    }
}
