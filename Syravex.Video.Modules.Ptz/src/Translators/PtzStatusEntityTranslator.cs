/*
 * Builds a review PTZ status from a business-layer PTZ status, copying lock and priority,
 * resolving the camera and member, and storing the logged-in user's resource ID passed by the
 * caller.
 */
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Ptz;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Ptz.BusinessEntities;
using Syravex.VideoSolutions.Business.Common;

namespace Syravex.Video.Modules.Ptz.Translators
{
    public class PtzStatusEntityTranslator
    {
        /// <summary>
        /// ToReviewPtzStatus
        /// </summary>
        /// <param name="value"></param>
        /// <param name="loggedInUserResourceID"></param>
        /// <returns></returns>
        public static IReviewPtzStatus ToReviewPtzStatus(IPtzStatus value, string loggedInUserResourceID)
        {
            ReviewPtzStatus ptzStatus = new ReviewPtzStatus();
            // The camera is looked up through the camera manager service of the shared
            // ReviewHelper work item, by site ID and camera resource ID, so that service must be
            // registered before this is called.
            ICamerasManagerService camerasManagerService = ReviewHelper.Instance.WorkItem.Services.Get<ICamerasManagerService>();
            ptzStatus.Camera = camerasManagerService.GetCameraByResourceID(value.Identifier.SiteID, value.Camera.ResourceID);
            ptzStatus.SiteID = value.Identifier.SiteID;
            // Null when the current member is neither a user nor a keyboard.
            ptzStatus.CurrentMember = SecurityMemberEntityTranslator.ToReviewSecurityMember(value.CurrentMember);
            ptzStatus.CurrentUserPriority = value.CurrentUserPriority;
            ptzStatus.IsLocked = value.IsLocked;
            ptzStatus.LoggedInUserResourceID = loggedInUserResourceID;
            return ptzStatus;
        }
    }
}
