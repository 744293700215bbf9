/*
 * Declares export operations for video and investigations. CreateExportTask builds an
 * IReviewVideoExportTask from a camera, a start and end date, file and destination paths, disc and
 * server-side flags, export options and an IReviewDigitalPtzPosition. Export runs an
 * IReviewExportTask. Investigation export is driven by Start and End methods, metadata export,
 * gathering attachment data into SynchronizedList collections, and a queue stepped by
 * DequeueNextExportTask.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
    #region Using Directives

    using System;

    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
    using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
    using Syravex.VideoSolutions.Business.Common;

    #endregion Using Directives

    public interface IExportManagerService
    {
        #region Methods
        
        IReviewVideoExportTask CreateExportTask(IReviewCamera camera, DateTime startDate,
                 DateTime endDate, string fileName, string destination,bool isCDorDVD,string tempDestination,ReviewExportOptions reviewExportOptions, bool serverSideExport, IReviewDigitalPtzPosition position, string digitalPresetName);
        void Export(IReviewExportTask job);
        void CancelExport(IReviewExport view);


        /// <summary>
        /// ExportMetaData is overloaded: this form takes a single ExportInvestigationInfo, and the
        /// later one takes a SynchronizedList of them.
        /// </summary>
        void ExportMetaData(ExportInvestigationInfo exportInvestigationInfo);
        void GetInvestigationFileAttachmentData(SynchronizedList<FileInformation> fileAttachemnts);
        void GetInvestigationImageAttachmentData(SynchronizedList<ImageInformation> fileAttachemnts);
        void GetInvestigationReceiptAttachmentData(SynchronizedList<ReceiptInformation> receiptAttachemnts);
        void GetInvestigationFaceFinderAttachmentData(SynchronizedList<FaceFinderInformation> synchronizedList);

        void StartExportingImagesAndFiles();




        void SaveInvestigation(IReviewInvestigation investigation, string revision);
        void ExportMetaData(SynchronizedList<ExportInvestigationInfo> m_InvJobsCopy);

       
       /// <summary>
       /// Returns a bool and passes a message back through the out parameter for a path on the
       /// given site.
       /// </summary>
       bool AnalyzeDriveType(string siteID, string path, out string message);



        void UnRegisterToExportEvents(string siteID);
       bool IsInBurnPhase();

        void EndExportingInvestigation();
        void ExportInvestigationVideoAttachment(IReviewVideoExportTask job);

        void StartExportingInvestigation();

        bool CanStartServerExport();

        void DequeueNextExportTask();
        #endregion
    }
}
