using System.Collections.Generic;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
    /// <summary>
    /// This service enables you to verify if video files are valid and verifiable.
    /// </summary>
    public interface IVideoFileAuthenticationService
    {
        /// <summary>
        /// Create authenticator task for a single video file.
        /// </summary>
        /// <param name="filePath">file to authenticate</param>
        /// <returns>authenticator task handle</returns>
        IReviewFileAuthenticationTask CreateAuthenticationTask(string filePath);

        /// <summary>
        /// Create authenticator task for multiple video files.
        /// </summary>
        /// <param name="filesBinder">files to authenticate</param>
        /// <returns>authenticator task handle</returns>
        List<IReviewFileAuthenticationTask> CreateAuthenticationTask(IReviewMediaBinderContent filesBinder);

        /// <summary>
        /// Perform authentication for the given authenticator task.
        /// </summary>
        /// <param name="task">authenticator task</param>
        void Authenticate(IReviewFileAuthenticationTask task);

        /// <summary>
        /// Cancel authentication task
        /// </summary>
        /// <param name="task">authenticator task</param>
        void Cancel(IReviewFileAuthenticationTask task);
    }
}
