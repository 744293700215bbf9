/*
 * Declares the authentication states a file can have, and a task result that reports one of them.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    public enum ReviewFileAuthenticationStates
    {
        /// <summary>
        /// Unknown is 0, so a state that has never been assigned reads as Unknown.
        /// </summary>
        Unknown,
        Authentic,
        Not_Authentic
    }
}

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    public interface IReviewAuthenticationTaskResult : IReviewTaskResult
    {
        ReviewFileAuthenticationStates AuthenticationState { get; }
    }
}
