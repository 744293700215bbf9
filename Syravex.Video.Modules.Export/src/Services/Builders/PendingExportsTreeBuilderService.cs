/*
 * Builds the four cells of a pending export row: file name, localized export kind, start date and
 * end date. Only video exports in live or snapshot mode fill the date cells, while POS and
 * investigation rows leave both empty.
 */
using Syravex.Video.Modules.Export.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;

namespace Syravex.Video.Modules.Export.Services.Builders
{
    internal class PendingExportsTreeBuilderService : IPendingExportsTreeBuilderService
    {
        private const string DEFAULT_LIVE_INTERVAL = "5";
        public NGTreeNodeSubItem[] GetExportColumnNodes(IExportPOSEntityInfo info, IReviewExport view)
        {
            NGTreeNodeSubItem[] nodeTree = new NGTreeNodeSubItem[] { new NGTreeNodeSubItem(info.FileName),
            new NGTreeNodeSubItem(ReviewLocalizationManager.Instance.LocalizeString("investigation")),
            new NGTreeNodeSubItem(string.Empty),
            new NGTreeNodeSubItem(string.Empty)};
            return nodeTree;
        }

        public NGTreeNodeSubItem[] GetExportColumnNodes(IExportVideoInfo info, IReviewExport view)
        {
            // Dates are shown as the UI culture's short date pattern followed by the date time
            // manager's time format.
            string dateTimeFormat =string.Format("{0} {1}", System.Threading.Thread.CurrentThread.CurrentUICulture.DateTimeFormat.ShortDatePattern, ReviewHelper.Instance.DateTimeManager.TimeFormat);
            string fileName = info.FileName;
            // A snapshot's start is derived back from its end: with an end of 10:30 and a 5 minute
            // duration, the start becomes 10:25. This writes StartDate on the info object itself.
            if (info.CameraMode == ContentType.Snapshot)
            {
                info.StartDate = info.EndDate.AddMinutes((info.ExportDurationInMinutes * -1));
            }
            // Both dates are converted to local time for the camera's site under the current time
            // zone mode before formatting.
            string startDate = ReviewHelper.Instance.DateTimeManager.ToLocalTime(info.StartDate, info.Camera.SiteID, ReviewHelper.Instance.DateTimeManager.TimeZoneMode).ToString(dateTimeFormat);
            string endDate = ReviewHelper.Instance.DateTimeManager.ToLocalTime(info.EndDate, info.Camera.SiteID, ReviewHelper.Instance.DateTimeManager.TimeZoneMode).ToString(dateTimeFormat);
            // Other camera modes get blank date cells, though the dates are still computed above.
            bool liveOrSnapshotMode = info.CameraMode == ContentType.Live || info.CameraMode == ContentType.Snapshot;
            NGTreeNodeSubItem[] nodeTree = new NGTreeNodeSubItem[] { new NGTreeNodeSubItem(fileName),
            new NGTreeNodeSubItem(ReviewLocalizationManager.Instance.LocalizeString("video")),
            new NGTreeNodeSubItem(liveOrSnapshotMode ? startDate : string.Empty),
            new NGTreeNodeSubItem(liveOrSnapshotMode ? endDate : string.Empty)};
            return nodeTree;
           
        }

        /// <summary>
        /// Investigation rows match the POS layout: labelled investigation, with blank dates.
        /// </summary>
        public NGTreeNodeSubItem[] GetExportColumnNodes(ExportInvestigationInfo info, IReviewExport view)
        {
            NGTreeNodeSubItem[] nodeTree = new NGTreeNodeSubItem[] { new NGTreeNodeSubItem(info.FileName),
            new NGTreeNodeSubItem(ReviewLocalizationManager.Instance.LocalizeString("investigation")),
            new NGTreeNodeSubItem(string.Empty),
            new NGTreeNodeSubItem(string.Empty)};
            return nodeTree;
        }
    }
}
