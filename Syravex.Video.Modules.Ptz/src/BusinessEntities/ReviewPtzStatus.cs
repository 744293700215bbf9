/*
 * Plain PTZ status record for a camera. It holds which security member controls the camera, that
 * member's priority, the logged-in user's resource ID and whether the camera is locked. Every
 * property is a simple read-write field with no validation, so whoever fills the object must keep
 * the values consistent.
 */
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Ptz;
namespace Syravex.Video.Modules.Ptz.BusinessEntities
{
    public class ReviewPtzStatus : ReviewObject, IReviewPtzStatus
    {
        #region Private Members
        private int m_CurrentUserPriority;
        private IReviewSecurityMember m_CurrentMember;
        private IReviewCamera m_Camera;
        private bool m_IsLocked;
        private string m_LoggedInUserResourceID;
        #endregion Private Members

        #region IReviewPtzStatus Members
        public IReviewCamera Camera
        {
            get { return m_Camera; }
            set { m_Camera = value; }
        }

        public IReviewSecurityMember CurrentMember
        {
            get { return m_CurrentMember; }
            set { m_CurrentMember = value; }
        }

        /// <summary>
        /// Stored as given; no range is checked here.
        /// </summary>
        public int CurrentUserPriority
        {
            get { return m_CurrentUserPriority; }
            set { m_CurrentUserPriority = value; }
        }

        public bool IsLocked
        {
            get { return m_IsLocked; }
            set { m_IsLocked = value; }
        }


        public string LoggedInUserResourceID
        {
            get { return m_LoggedInUserResourceID; }
            set { m_LoggedInUserResourceID = value; }
        }

        #endregion
    }
}
