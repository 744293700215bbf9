/*
 * Declares the parameter sets for export requests. IExportInfo holds what every export shares, and
 * the investigation, POS-entity and video forms extend it. The pending-queue summary stands alone
 * and has one flag per option. The POS-entity and video forms re-declare several inherited members
 * with the same types, which hides the base members; a class with one public property of each name
 * satisfies both declarations.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    public interface IExportInfo
    {
        /// <summary>
        /// Get-only, so the exported object is fixed when the info is created, while the other
        /// members stay settable.
        /// </summary>
        IReviewObject ExportedObject { get; }
        string Destination { get; set; }
        ReviewExportOptions ReviewExportOptions { get; set; }
        string ExportTitle { get; set; }
        bool ServerSideExport { get; set; }

        bool IsCDorDVD { get; set; }

        string FileName { get; set; }
    }

    public interface IExportInvestigationInfo : IExportInfo
    {
        IReviewInvestigation Investigation { get; set; }
    }

    public interface IExportPOSEntityInfo : IExportInfo
    {
        IReviewReceipt POSEntity { get; set; }
        bool IsCDorDVD { get; set; }
        string Destination { get; set; }
        /// <summary>
        /// TempDestination is declared here and in IExportVideoInfo, not in the base interface.
        /// </summary>
        string TempDestination { get; set; }
        string FileName { get; set; }
        ReviewExportOptions ReviewExportOptions { get; set; }
        string ViewGuid { get; set; }
        bool ServerSideExport { get; set; }
        bool ExportValidatorTool { get; set; }
    }

    public interface IExportPendingQueueSummaryInfo
    {
        /// <summary>
        /// Does not extend IExportInfo; it holds its own destination folder, separate boolean flags
        /// and an ExportOptions value side by side.
        /// </summary>
        string DestinationFolder { get; set; }
        bool ShouldExportSiteName { get; set; }
        bool ShouldExportCodecInstallation { get; set; }
        bool ShouldExportAutorunFuncForCodec { get; set; }
        bool ShouldExportStandardAVI { get; set; }
        bool ShouldExportReview { get; set; }
        bool ServerSideExport { get; set; }
        ReviewExportOptions ExportOptions { get; set; }
    }

    public interface IExportVideoInfo : IExportInfo
    {
        IReviewCamera Camera { get; set; }
        System.DateTime StartDate { get; set; }
        System.DateTime EndDate { get; set; }
        bool ExportAudio { get; set; }
        ContentType CameraMode { get; set; }
        bool IsCDorDVD { get; set; }
        string Destination { get; set; }
        string TempDestination { get; set; }
        string FileName { get; set; }
        ReviewExportOptions ReviewExportOptions { get; set; }
        string ViewGuid { get; set; }
        bool ServerSideExport { get; set; }
        /// <summary>
        /// The export can be bounded by StartDate and EndDate and also carry a length in minutes;
        /// all three are independent settable members.
        /// </summary>
        int ExportDurationInMinutes { get; set; }
        /// <summary>
        /// The digital PTZ position and preset travel with the export, apart from the camera
        /// itself.
        /// </summary>
        IReviewDigitalPtzPosition DigitalPosition { get; set; }
        IReviewDigitalPreset DigitalPreset { get; set; }
    }
}
