/*
 * Declares how investigations are read, created, saved, deleted and checked for edit rights, and
 * how their attachments are built. Lists, single lookups and revision lists go through void
 * methods that take an IMultiSiteOperationContext, while GetManager returns an
 * IInvestigationManager for a site ID directly. NewInvestigation returns an IReviewInvestigation,
 * whereas CreateNewServiceInvestigation returns the IInvestigation type, both for a given site ID.
 * Each attachment factory takes siteID as its last argument, after the source it wraps: a file, an
 * image, a camera video range, an alarm, a receipt or a face crop.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
    #region Using Directives

    using System;
    using System.Drawing;

    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
    using Syravex.Video.Modules.Infrastructure.Interface.MultiSite;
    using Syravex.VideoSolutions.Business.Common;

    #endregion Using Directives

    public interface IInvestigationManagerService
    {
        IInvestigationManager GetManager(string siteID);

        #region Methods

        void GetAllInvestigations(IMultiSiteOperationContext context);
        /// <summary>
        /// Adds a fillAttachmentsList flag that GetAllInvestigations lacks.
        /// </summary>
        void GetInvestigations(IMultiSiteOperationContext context, IReviewInvestigationFilter filter, bool fillAttachmentsList);
        void GetInvestigationByResourceID(IMultiSiteOperationContext context, string investigationID);

        IReviewInvestigation NewInvestigation(string siteID);

        IInvestigation CreateNewServiceInvestigation(string siteID);

        void SaveInvestigation(IReviewInvestigation investigation, string revision);

        void DeleteInvestigation(IReviewInvestigation investigation);

        /// <summary>
        /// Returns an InvestigationUserEditPrivileges value rather than a bool.
        /// </summary>
        InvestigationUserEditPrivileges CanEditInvestigation(IReviewInvestigation investigation);

        void GetInvestigationFileAttachmentData(IInvestigationFileLoadingOperationContext context);

        

        void GetInvestigationRevisions(IMultiSiteOperationContext context, IReviewInvestigation inv);

        IReviewInvestigationFilter NewInvestigationFilter();

        IReviewInvestigationFileAttachment NewInvestigationFileAttachment(string filename, string title, string annotation, string path, string siteID);
        IReviewInvestigationImageAttachment NewInvestigationImageAttachment(string title, string description, Image img, string imagePath, string fileName, string siteID);
        /// <summary>
        /// Besides the camera and review object, takes an IReviewDigitalPtzPosition and a start and
        /// end time for the clip.
        /// </summary>
        IReviewInvestigationVideoAttachment NewInvestigationVideoAttachment(IReviewObject reviewObject, IReviewCamera camera, IReviewDigitalPtzPosition position, DateTime start, DateTime end, string siteID);
        IReviewInvestigationAlarmAttachment NewInvestigationAlarmAttachment(IReviewAlarm alarm, string siteID);
        IReviewInvestigationReceiptAttachment NewInvestigationReceiptAttachment(IReviewReceipt receipt, string filePath, string siteID);
        IReviewInvestigationFaceCropAttachment NewInvestigationFaceCropAttachment(IReviewFaceCrop faceitem, string siteID);

        IReviewInvestigationRevision NewInvestigationRevision();

        #endregion Methods
    }
}
