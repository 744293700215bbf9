/*
 * Declares the export option bit set and the export task that carries it. ReviewExportOptions has
 * five base bits, each with several alias names, and further bits from 0x20 up. IReviewExportTask
 * holds the file name, options, destinations and target flags, and Export() runs the export.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    [System.Flags]
    public enum ReviewExportOptions
    {
        /// <summary>
        /// For example, ExportCodec | StandardAvi is 0x09, and the aliases make ExportAvi |
        /// IncludeCodecs the same 0x09.
        /// </summary>
        None = 0,
        ExportCodec = 0x01,
        AutoRun = 0x02,
        IncludeSiteName = 0x04,
        StandardAvi = 0x08,
        ExportReview = 0x10,
        // Other names the export screens give the same options.
        ExportCodecs = ExportCodec,
        IncludeCodecs = ExportCodec,
        ExportCodecInstallation = ExportCodec,
        BurnBackupPlayer = ExportCodec,
        ExportAutoRun = AutoRun,
        ExportAutorunForUnsupportedCodecs = AutoRun,
        ExportIncludeSiteName = IncludeSiteName,
        ExportSiteName = IncludeSiteName,
        ExportSiteNameEvidence = IncludeSiteName,
        ExportAvi = StandardAvi,
        ExportStandardAvi = StandardAvi,
        ExportStandardAVI = StandardAvi,
        ReviewOffline = ExportReview,
        ExportReviewMSI = ExportReview,
        ExportReviewApplication = ExportReview,
        BurnReviewPlayer = ExportReview,
        /// <summary>
        /// New bits start at 0x20, right after ExportReview (0x10). From 0x01 to
        /// IgnoreIntermediateFiles (0x400) that makes eleven distinct bits.
        /// </summary>
        BurnAssociatedImages = 0x20,
        ExportMetaData = 0x40,
        ExportMetaDataSeparateFile = 0x80,
        IncludeTextTrackOnExternalDevices = 0x100,
        MultipleFiles = 0x200,
        IgnoreIntermediateFiles = 0x400,
    }
}

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    public interface IReviewExportTask : IReviewTask, IReviewObject, IExtensibleObject
    {
        string FileName { get; }

        /// <summary>
        /// Options and Destination are settable on the task itself, while FileName is read-only.
        /// </summary>
        ReviewExportOptions Options { get; set; }

        string Destination { get; set; }

        string TempDestination { get; set; }

        bool IsCDorDVD { get; set; }

        bool ServerSideExport { get; set; }

        void Export();
    }
}
