/*
 * Settings holder for a pending export queue summary. It has auto-properties for a destination
 * folder, several export feature flags and the review export options. Its only logic is the
 * default value the constructor assigns.
 */
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.Export.Entities
{
    class ExportPendingQueueSummaryInfo : IExportPendingQueueSummaryInfo
    {
        public ExportPendingQueueSummaryInfo()
        {
            // The options start explicitly at None. The bool flags stay false and
            // DestinationFolder stays null until a caller assigns them.
            ExportOptions = ReviewExportOptions.None;
        }

        #region IExportPendingQueueSummaryInfo Members

        public string DestinationFolder { get; set; }

        public bool ShouldExportSiteName { get; set; }

        public bool ShouldExportCodecInstallation { get; set; }

        public bool ShouldExportAutorunFuncForCodec { get; set; }

        public bool ShouldExportStandardAVI { get; set; }

        public bool ShouldExportReview { get; set; }

        public Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.ReviewExportOptions ExportOptions { get; set; }

        public bool ServerSideExport { get; set; }

        #endregion
    }
}
