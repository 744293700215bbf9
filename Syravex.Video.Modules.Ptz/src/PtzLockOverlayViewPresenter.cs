/*
 * Presenter that shows a PTZ lock overlay for one camera. PTZ status events arrive on the UI
 * thread and are filtered to the assigned Camera. The presenter keeps the controlling user's
 * priority, resource ID and lock flag in fields. It compares these with the logged-in user's
 * priority, read from PtzService, to choose between the Locked, InUse and UnLocked overlay states.
 * Camera and PtzService must both be set before status events arrive.
 */
using System;
using Microsoft.Practices.CompositeUI.EventBroker;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Ptz.Constants;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Ptz;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Microsoft.Practices.CompositeUI;

namespace Syravex.Video.Modules.Ptz
{
    public class PtzLockOverlayViewPresenter : Presenter<IPtzLockOverlayView>
    {
        /// <summary>
        /// Logged-in user's PTZ priority for the camera's site, re-read on every matching status
        /// event.
        /// </summary>
        int m_UserPtzPriority;
        bool m_IsPtzLocked = false;

        /// <summary>
        /// Resource ID of the member holding control, or empty when the status carries no member.
        /// </summary>
        string m_resourceIDOfUserControllingPtz;
        int m_PriorityOfUserControllingPtz;
        IPtzService m_PtzService = null;
        IReviewCamera m_Camera = null;

        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        public void OnCloseView()
        {
           
            this.CloseView();

        }

		[EventSubscription(EventTopicNames.PtzStatusChanged, ThreadOption.UserInterface)]
        public void OnPtzStatusChanged(object sender, EventArgs<IReviewPtzStatus> args)
        {
            IReviewPtzStatus status = args.Data;
            IReviewCamera statusCamera = status.Camera;

            // Events for other cameras are ignored; the camera is matched by ResourceID.
            if (statusCamera != null && statusCamera.ResourceID == Camera.ResourceID)
            {
                string loggedusername = status.LoggedInUserResourceID; //should have user only got a valid resourceID for windows member
                m_UserPtzPriority = GetUserPtzPriority();

                // A non-negative CurrentUserPriority means someone holds control.
                if (status.CurrentUserPriority >= 0)
                {
                    // someone has the control

                    m_IsPtzLocked = status.IsLocked;

                    // Fields are stored before UpdatePtzDisplayInUse runs, because it reads them.
                    m_PriorityOfUserControllingPtz = status.CurrentUserPriority;
                    m_resourceIDOfUserControllingPtz = string.Empty;

                    if (status.CurrentMember != null)
                    {
                        m_resourceIDOfUserControllingPtz = status.CurrentMember.ResourceID;
                    }

                    // No overlay is shown when the logged-in user is the one in control.
                    if (loggedusername != m_resourceIDOfUserControllingPtz)
                    {
                        UpdatePtzDisplayInUse();
                    }
                }
                else
                {
                    // Stays empty when the status has no current member.
                    string newResourceId = string.Empty;

                    if (status.CurrentMember != null)
                    {
                        newResourceId = status.CurrentMember.ResourceID;
                    }

                    //else a different user has the control
                    if (loggedusername != newResourceId)
                    {
                        // This runs before the fields below are updated, so the display check uses
                        // the previous event's priority and lock flag.
                        UpdatePtzDisplayNotInUse();
                    }

                    //  someone doesnt have or no one has the control either if there is no string and no priority or priority which isnt 1
                    m_IsPtzLocked = status.IsLocked;

                    m_PriorityOfUserControllingPtz = status.CurrentUserPriority;
                    m_resourceIDOfUserControllingPtz = newResourceId;
                }
            }
        }

        private int GetUserPtzPriority()
        {
            return PtzService.GetCurrentUserPtzPriorityLevel(Camera.SiteID);
        }

        private void UpdatePtzDisplayInUse()
        {
            // Priority 1 marks the controller as master.
            bool isMasterOfControl = m_PriorityOfUserControllingPtz == 1 ? true : false;

            // The overlay shows if the user's number is higher, or equal to a non-master's, or
            // both are 1 and unlocked. With user 3 and controller 2 it shows; with user 1 and
            // controller 2 it does not.
            if (m_UserPtzPriority > m_PriorityOfUserControllingPtz || (m_UserPtzPriority == m_PriorityOfUserControllingPtz && !isMasterOfControl)
                || (m_UserPtzPriority == 1 && m_PriorityOfUserControllingPtz == 1 && m_IsPtzLocked==false))
            {
                // The lock flag decides between the Locked and InUse overlays.
                if (m_IsPtzLocked)
                {
                    View.Show(PtzLockOverlayStatus.Locked);
                }
                else
                {
                    View.Show(PtzLockOverlayStatus.InUse);
                }
            }
        }

        private void UpdatePtzDisplayNotInUse()
        {
            bool isMasterOfControl = m_PriorityOfUserControllingPtz == 1 ? true : false;

            // Uses the same priority test as UpdatePtzDisplayInUse.
            if (m_UserPtzPriority > m_PriorityOfUserControllingPtz || (m_UserPtzPriority == m_PriorityOfUserControllingPtz && !isMasterOfControl) ||
               (m_UserPtzPriority == 1 && m_PriorityOfUserControllingPtz == 1 && m_IsPtzLocked==false))
            {
                PtzToolBarView ptzToolBarView = WorkItem.SmartParts["PtzToolBarView"] as PtzToolBarView;

                // UnLocked is shown only while the registered PtzToolBarView exists and is hidden.
                if (ptzToolBarView != null && !ptzToolBarView.Visible)
                {
                    View.Show(PtzLockOverlayStatus.UnLocked);
                }
            }
        }

        private void ResetPresetControls()
        {
        }

        [ServiceDependency]
        public IPtzService PtzService
        {
            get { return m_PtzService; }
            set { m_PtzService = value; }
        }

        public IReviewCamera Camera
        {
            get { return m_Camera; }
            set { m_Camera = value; }
        }
    }
}
