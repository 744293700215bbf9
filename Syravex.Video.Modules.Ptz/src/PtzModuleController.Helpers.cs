/*
 * Private helpers for the PTZ module controller: they read the camera playing in the workspace's
 * selected tile, style the auxiliary popup window, query PTZ priority and free pattern slots from
 * the PTZ services, and push play-button changes onto the UI thread. Each reads live state on
 * every call (the selected tile, root work item state, service results) instead of caching it, so
 * results follow whatever is selected or stored at that moment.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.WinForms;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Ptz;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.UI.WorkSpaces;
using Syravex.VideoSolutions.Business.Client;
using Syravex.VideoSolutions.Business.Common;

namespace Syravex.Video.Modules.Ptz
{
	public partial class PtzModuleController : WorkItemController
	{
		#region members

		private const int AUXILIARY_VIEW_HEIGHT = 280;
		#endregion members

        #region PrivateMethods

        /// <summary>
        /// Fills in the caller's instance rather than building a new one and returns that same
        /// object: a fixed-size, topmost, centered window 250 wide and AUXILIARY_VIEW_HEIGHT tall,
        /// without minimize or maximize buttons.
        /// </summary>
        private ExtendedWindowSmartPartInfo CreateExtendedWindowSmartPartInfo(ExtendedWindowSmartPartInfo sm)
        {
            sm.MaximizeBox = false;
            sm.MinimizeBox = false;
            sm.Height = AUXILIARY_VIEW_HEIGHT;
            sm.Width = 250;
            sm.TopMost = true;
            sm.Icon = SkinManager.Instance.GetIcon("ApplicationIcon.ico");
            sm.FormStartPosition = FormStartPosition.CenterScreen;
            sm.DockStyle = DockStyle.Fill;
            sm.FormBorderStyle = FormBorderStyle.FixedSingle;
            return sm;
        }

        private int GetUserPtzPriority(string siteID)
        {
            return m_PtzService.GetCurrentUserPtzPriorityLevel(siteID);
        }

    	#region GetInformation

        /// <summary>
        /// Yields a camera only when the selected tile is a player whose playing item holds a
        /// camera; an empty tile, a non-player tile or other content gives null. GetCameraAsPlayer
        /// applies the same test but returns the tile itself.
        /// </summary>
        private IReviewCamera GetSelectedPlayerCamera()
        {
            IWorkspaceTile tile = WorkSpaceService.SelectedTile;
            IPlayer player = tile as IPlayer;
            if (player != null && player.PlayingItem != null && player.PlayingItem.ContentItem is IReviewCamera)
            {
                return (IReviewCamera)(player.PlayingItem.ContentItem);
            }
            return null;
        }

        private IPlayerTile GetCameraAsPlayer()
        {
            IPlayerTile player = WorkSpaceService.SelectedTile as IPlayerTile;
            if (player != null && player.PlayingItem != null && player.PlayingItem.ContentItem is IReviewCamera)
            {
                return player;
            }
            return null;
        }

        private bool IsAdminControlling(IReviewPtzStatus status)
        {
            //Check if current user is System admin and has the lowest priority
            if (status.CurrentUserPriority != 1)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns -1 when no patterns are supported, 1 when none are recorded yet, otherwise the
        /// lowest number from 1 up to the supported count that no pattern uses, or -1 if all are
        /// taken. Example: four supported with patterns 1, 2 and 4 gives 3; with 1 to 4 all present
        /// the loop finishes and -1 comes back.
        /// </summary>
        private int FindFirstAvailablePatternNumber(IReviewCamera camera)
        {
            int maxSupportedPatterns = m_PtzPatternsService.GetNumberOfSupportedPatterns(camera);
            int allPatternsCount = m_PtzPatternsService.GetAllPatterns(camera).Count;
            if (maxSupportedPatterns == 0) return -1; //No Supported patterns
            if (allPatternsCount == 0 && allPatternsCount < maxSupportedPatterns) return 1; //none exists and at least one is supported

            //sort patterns
            SortedList sortedPatterns = new SortedList();
            foreach (IReviewPattern pattern in m_PtzPatternsService.GetAllPatterns(camera))
            {
                // SortedList.Add throws ArgumentException when two patterns share a number, so
                // duplicate numbers from the service end the search with an exception.
                sortedPatterns.Add(pattern.Number, pattern);
            }

            for (int i = 1; i < maxSupportedPatterns + 1; i++)
            {
                if (sortedPatterns.ContainsKey(i))
                {
                    continue;
                }
                return i;
            }
            return -1; //There are no available patterns and the user should edit a change
        }

        #endregion GetInformation

		#region UIThreads

		private delegate void ShowDialogAddPresetUIThreadDelegate(IReviewCamera camera,
																ExtendedWindowSmartPartInfo sm, ExtendedWindowWorkSpace workSpace);

		private delegate void ShowDialogEditPresetUIThreadDelegate(EventArgs<IReviewCamera> cameraArgs,
																ExtendedWindowSmartPartInfo sm, ExtendedWindowWorkSpace workSpace);

			private delegate void EnablePlayerPlayButtonUIThreadDelegate(IPlayerTile player, bool enable);

			/// <summary>
			/// Off the UI thread it re-queues itself on the UI control with BeginInvoke and returns
			/// at once, so the flag may not be set yet when the caller continues; on the UI thread
			/// it sets PlayEnabled directly.
			/// </summary>
			private void EnablePlayerPlayButtonUIThread(IPlayerTile player, bool enable)
			{
				if(ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
				{
					EnablePlayerPlayButtonUIThreadDelegate dlgt = EnablePlayerPlayButtonUIThread;
                    ReviewHelper.Instance.UISyncContextControl.BeginInvoke(dlgt, new object[] { player, enable });
				}
				else
				{
					player.Formatter.PlayEnabled = enable;
				}
			} 

		/// <summary>
		/// Since the method should be called from PanoView WI, need to retrieve SiteInfo from RootWorkItem's State
		/// </summary>
		private IReviewSite LoginSite
		{
			get
			{
                // Null when the root state has no Site entry or holds something that is not an
                // IReviewSite.
                return WorkItem.RootWorkItem.State["Site"] as IReviewSite;
			}
		}

		#endregion UIThreads

		#endregion PrivateMethods
	}
}
