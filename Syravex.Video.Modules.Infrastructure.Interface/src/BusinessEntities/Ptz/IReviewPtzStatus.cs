using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;


namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Ptz
{
    /// <summary>
    /// Interface representing PTZ status
    /// </summary>
    public interface IReviewPtzStatus : IReviewObject, IExtensibleObject
    {
        /// <summary>
        /// Associated camera
        /// </summary>
        IReviewCamera Camera { get; set; }
        /// <summary>
        /// Current Member
        /// </summary>
        IReviewSecurityMember CurrentMember { get; set; }
        /// <summary>
        /// Current member priority
        /// </summary>
        int CurrentUserPriority { get; set; }
        /// <summary>
        /// Locked/Unlocked
        /// </summary>
        bool IsLocked { get; set; }
        /// <summary>
        /// Logged in users resource id
        /// </summary>
        string LoggedInUserResourceID { get; set; }
    }
}
