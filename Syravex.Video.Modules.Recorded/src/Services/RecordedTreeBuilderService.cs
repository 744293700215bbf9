/*
 * Builds recent-playback tree rows for the recorded view, either from what a player is playing now
 * or from saved playback data. Both GetRecordedNode overloads copy camera, site, time range,
 * watched time and continuous flag into a RecentPlaybackObject. They then wrap it in a
 * RecordedTreeNode keyed by the camera's resource ID, with five column texts: site name, content
 * name, start, end and watched time. Times are converted to site-local time through ReviewHelper's
 * DateTimeManager before formatting. The sites service is resolved lazily from the injected
 * WorkItem, so WorkItem must be set before either overload runs.
 */
using System;
using Microsoft.Practices.CompositeUI;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Recorded.Interfaces;
using Syravex.Video.Modules.Recorded.BusinessEntities;
using System.Threading;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Recorded.UIEntities;
using Syravex.Video.Modules.Infrastructure.Library.Services;
using Syravex.Video.Modules.Infrastructure.Interface;
using System.Windows.Forms;

namespace Syravex.Video.Modules.Recorded.Services
{
    internal class RecordedTreeBuilderService : IRecordedTreeBuilderService
    {
        #region Members

        WorkItem m_WorkItem;
        /// <summary>
        /// Filled on the first read of SitesService and reused afterwards.
        /// </summary>
        ISitesManagerService m_SitesService;

        #endregion //Members

        #region Methods

        /// <summary>
        /// The playing item's ContentItem is expected to be an IReviewCamera, and its SiteID must
        /// resolve to site information, because both results are dereferenced with no null check.
        /// </summary>
        public NGTreeNode GetRecordedNode(IPlayer player)
        {
            IReviewMediaContent content = player.PlayingItem;
            IReviewCamera camera = content.ContentItem as IReviewCamera;

            IReviewSiteInformation siteInformation = SitesService.GetSiteInformationByResourceID(content.SerializedContent.SiteID);

            RecentPlaybackObject data = new RecentPlaybackObject();
            data.Camera = camera;
            data.End = player.EndTime;
            data.Start = player.StartTime;
            data.SiteID = siteInformation.SiteID;
            data.ResourceID = camera.ResourceID;
            // Stamped with the current UTC time, because this overload records a playback
            // happening while the node is built.
            data.WatchedTime = DateTime.UtcNow;
            data.ContinuousPlayback = player.ContinuousPlayback;

            // The preset ID is copied only for recorded media with a non-empty preset; otherwise
            // DigitalPresetID keeps the object's default.
            IReviewRecordedMediaContent ircMedia = content as IReviewRecordedMediaContent;
            if(ircMedia != null && !string.IsNullOrEmpty(ircMedia.DigitalPresetID))
            {
                data.DigitalPresetID = ircMedia.DigitalPresetID;
            }

            // Joins the UI culture's short date pattern and the manager's time format; for
            // example, under en-US with a TimeFormat of "HH:mm:ss", the result is "M/d/yyyy
            // HH:mm:ss".
            string dateTimeFormat = string.Format("{0} {1}", Thread.CurrentThread.CurrentUICulture.DateTimeFormat.ShortDatePattern, ReviewHelper.Instance.DateTimeManager.TimeFormat);

            NGTreeNode node = null;

            // Continuous playback has no fixed end, so column 3 shows "-" instead of
            // player.EndTime. The column order of start, end and watched must stay fixed, because
            // RecentPlaybackTreeDateComparer sorts columns 2, 3 and 4 by those fields.
            if (player.ContinuousPlayback)
            {
                node = new RecordedTreeNode(data.ResourceID, data, new string[] { siteInformation.Name,
                                                                            player.PlayingItem.SerializedContent.Name,
                                                                          ReviewHelper.Instance.DateTimeManager.ToLocalTime(data.Start, siteInformation.SiteID, ReviewHelper.Instance.DateTimeManager.TimeZoneMode).ToString(dateTimeFormat),
                                                                          "-",
                                                                           ReviewHelper.Instance.DateTimeManager.ToLocalTime(data.WatchedTime, siteInformation.SiteID,ReviewHelper.Instance.DateTimeManager.TimeZoneMode).ToString(dateTimeFormat) });       
            }
            else
            {
                 node = new RecordedTreeNode(data.ResourceID, data, new string[] { siteInformation.Name,
                                                                            player.PlayingItem.SerializedContent.Name,
                                                                          ReviewHelper.Instance.DateTimeManager.ToLocalTime(data.Start, siteInformation.SiteID, ReviewHelper.Instance.DateTimeManager.TimeZoneMode).ToString(dateTimeFormat),
                                                                           ReviewHelper.Instance.DateTimeManager.ToLocalTime(data.End ,siteInformation.SiteID, ReviewHelper.Instance.DateTimeManager.TimeZoneMode).ToString(dateTimeFormat),
                                                                           ReviewHelper.Instance.DateTimeManager.ToLocalTime(data.WatchedTime, siteInformation.SiteID,ReviewHelper.Instance.DateTimeManager.TimeZoneMode).ToString(dateTimeFormat) });
            }
            return node;
        }

        /// <summary>
        /// Rebuilds a row from saved playback data and returns null when the camera can no longer
        /// be found on its site, so callers must handle a null node. The camera service comes from
        /// ReviewHelper's WorkItem, not from this service's WorkItem.
        /// </summary>
        public NGTreeNode GetRecordedNode(RecentPlaybackData data)
        {
            ICamerasManagerService cameraService = ReviewHelper.Instance.WorkItem.Services.Get<ICamerasManagerService>();
            IReviewCamera camera = cameraService.GetCameraByResourceID(data.Content.SiteID, data.Content.ResourceID);
            if (camera == null)
                return null;

            IReviewSiteInformation siteInformation = SitesService.GetSiteInformationByResourceID(data.Content.SiteID);

            RecentPlaybackObject pbData = new RecentPlaybackObject();
            pbData.Camera = camera;
            pbData.End = data.Content.EndTime;
            pbData.Start = data.Content.StartTime;
            pbData.SiteID = siteInformation.SiteID;
            pbData.ResourceID = camera.ResourceID;
            // Keeps the stored watched time rather than stamping now, so a restored row shows when
            // it was actually viewed.
            pbData.WatchedTime = data.WatchedTime;
            pbData.ContinuousPlayback = data.Content.ContinuousPlayback;
            // Unlike the player overload, the preset ID is copied unconditionally, even when it is
            // empty.
            pbData.DigitalPresetID = data.Content.DigitalPresetResourceID;

            string dateTimeFormat = string.Format("{0} {1}", Thread.CurrentThread.CurrentUICulture.DateTimeFormat.ShortDatePattern, ReviewHelper.Instance.DateTimeManager.TimeFormat);

            NGTreeNode node = null;

            // Uses the same column layout as the player overload, but converts times with
            // data.Content.SiteID instead of siteInformation.SiteID.
            if (pbData.ContinuousPlayback)
            {
                node = new RecordedTreeNode(pbData.ResourceID, pbData, new string[] { siteInformation.Name,
                                                                            data.Content.Name,
                                                                          ReviewHelper.Instance.DateTimeManager.ToLocalTime(pbData.Start, data.Content.SiteID, ReviewHelper.Instance.DateTimeManager.TimeZoneMode).ToString(dateTimeFormat),
                                                                          "-",
                                                                           ReviewHelper.Instance.DateTimeManager.ToLocalTime(pbData.WatchedTime, data.Content.SiteID,ReviewHelper.Instance.DateTimeManager.TimeZoneMode).ToString(dateTimeFormat) });
            }
            else
            {
                node = new RecordedTreeNode(pbData.ResourceID, pbData, new string[] { siteInformation.Name,
                                                                            data.Content.Name,
                                                                          ReviewHelper.Instance.DateTimeManager.ToLocalTime(pbData.Start, data.Content.SiteID, ReviewHelper.Instance.DateTimeManager.TimeZoneMode).ToString(dateTimeFormat),
                                                                           ReviewHelper.Instance.DateTimeManager.ToLocalTime(pbData.End ,data.Content.SiteID, ReviewHelper.Instance.DateTimeManager.TimeZoneMode).ToString(dateTimeFormat),
                                                                           ReviewHelper.Instance.DateTimeManager.ToLocalTime(pbData.WatchedTime, data.Content.SiteID,ReviewHelper.Instance.DateTimeManager.TimeZoneMode).ToString(dateTimeFormat) });
            }
            return node;
        }

        #endregion //Methods

        #region Properties

        /// <summary>
        /// The first read needs WorkItem to be set. Later reads return the cached service even if
        /// WorkItem is replaced.
        /// </summary>
        public ISitesManagerService SitesService
        {
            get
            {
                if (m_SitesService == null)
                {
                    m_SitesService = WorkItem.Services.Get<ISitesManagerService>();
                }
                return m_SitesService;
            }
        }

        /// <summary>
        /// ServiceDependency makes the Composite UI container inject the owning WorkItem when it
        /// builds this service.
        /// </summary>
        [ServiceDependency]
        public WorkItem WorkItem { get { return m_WorkItem; } set { m_WorkItem = value; } }

        #endregion //Properties
    }
}
