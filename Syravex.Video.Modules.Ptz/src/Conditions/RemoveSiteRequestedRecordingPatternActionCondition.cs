/*
 * Action condition that decides whether a site may be removed. It walks the open player tiles and
 * refuses when a video tile shows a camera of that site that is recording a pattern. Any exception
 * during the scan is logged and the method still returns true, so a failure permits the removal.
 * The constructor's work item serves only the ActionCatalogService property.
 */
using System;
using Microsoft.Practices.CompositeUI;
using Syravex.Video.Modules.Infrastructure.Interface.Constants;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using System.Diagnostics;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.Ptz.Conditions
{
    public class RemoveSiteRequestedRecordingPatternActionCondition : IActionCondition
    {
        #region Private Members

        private WorkItem m_WorkItem = null;

        #endregion Private Members
        
        #region Constructors

        public RemoveSiteRequestedRecordingPatternActionCondition (WorkItem workItem)
        {
            m_WorkItem = workItem;
        }

        #endregion Constructors

        #region IActionCondition Members

        #region Public Methods

        public bool CanExecute(string action, WorkItem context, object caller, object target)
        {
            try
            {
                // The site is the target. The removal is refused while a camera of this site,
                // shown in a video tile, is recording a pattern.

                string id = target.ToString();
                IWorkSpaceService workSpaceService = context.Services.Get<IWorkSpaceService>();
                System.Collections.Generic.IEnumerable<IPlayerTile> tilesArr = workSpaceService.GetOpenedTiles<IPlayerTile>();
                foreach(IPlayerTile tile in tilesArr)
                {
                    // Tiles playing anything other than video are skipped, so only video tiles can
                    // block the removal.
                    if (tile.PlayMode == ContentType.Video)
                    {
                        IReviewCamera camera = tile.PlayingItem.ContentItem as IReviewCamera;

                        // The site is matched by comparing the camera's SiteID with the target's
                        // ToString value, so the target must render as the site ID.
                        if (camera.SiteID == id)
                        {
                            IPtzPatternsService ptzPatternsService = context.Services.Get<IPtzPatternsService>();
                            IReviewPattern pattern = ptzPatternsService.GetRecordingPattern(camera);
                            // A non-null recording pattern means a recording is in progress on
                            // that camera, and the first such camera ends the scan with false.
                            if (pattern != null)
                            {
                                return false;
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }

            // Reached when no tile blocks the removal, including when no tiles are open.
            return true;
        }
        #endregion Public Methods

        #region Public Properties

        public IActionCatalogService ActionCatalogService { get { return m_WorkItem.Services.Get<IActionCatalogService>(); } }

        #endregion Public Properties

        #endregion IActionCondition Members
    }
}
