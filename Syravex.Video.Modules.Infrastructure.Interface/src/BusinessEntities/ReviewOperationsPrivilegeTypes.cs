/*
 * Exposes user operation privileges, each as a read-only property that converts one constant from
 * the shared business privilege tree into an IReviewPrivilege through
 * ReviewPrivilegeEntityTranslator. The class holds no fields, so every instance behaves alike and
 * every read goes back to the translator. Most constants come from UserOperations, with a nested
 * export group and a separate review-specific group for a few.
 */
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Translators;
using VSBEC = Syravex.VideoSolutions.Business.Common;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    public class ReviewOperationsPrivilegeTypes : IReviewUserOperationPrivilegeTypes
    {
        #region Public accessors

        public IReviewPrivilege AlarmHistory
        {
            get
            {
                // Every getter here follows this pattern: nothing is cached, so each access makes
                // a new translator call with a fixed constant and returns whatever the translator
                // gives for it. Every member of IReviewUserOperationPrivilegeTypes needs a
                // matching property here for the class to compile, and the order of the properties
                // has no effect.
                return ReviewPrivilegeEntityTranslator.ToReviewPrivilege(VSBEC.PrivilegeTypes.Operations.UserOperations.AlarmHistory);
            }
        }
        public IReviewPrivilege ExportVideo
        {
            get
            {
                // The three export privileges come from the nested ExportOperations group rather
                // than directly from UserOperations.
                return ReviewPrivilegeEntityTranslator.ToReviewPrivilege(VSBEC.PrivilegeTypes.Operations.UserOperations.ExportOperations.ExportVideo);
            }
        }
        public IReviewPrivilege ExportToHardDrive
        {
            get
            {
                // The property names drop the Allow prefix of the constants they map to: here
                // AllowExportToHardDrive, and below AllowExportToRemovableDevice.
                return ReviewPrivilegeEntityTranslator.ToReviewPrivilege(VSBEC.PrivilegeTypes.Operations.UserOperations.ExportOperations.AllowExportToHardDrive);
            }
        }
        public IReviewPrivilege ExportToRemovableDevice
        {
            get
            {
                return ReviewPrivilegeEntityTranslator.ToReviewPrivilege(VSBEC.PrivilegeTypes.Operations.UserOperations.ExportOperations.AllowExportToRemovableDevice);
            }
        }
        public IReviewPrivilege InvestigationManagement
        {
            get
            {
                return ReviewPrivilegeEntityTranslator.ToReviewPrivilege(VSBEC.PrivilegeTypes.Operations.UserOperations.InvestigationManagement);
            }
        }
        public IReviewPrivilege LiveVideo
        {
            get
            {
                return ReviewPrivilegeEntityTranslator.ToReviewPrivilege(VSBEC.PrivilegeTypes.Operations.UserOperations.LiveVideo);
            }
        }
        public IReviewPrivilege PtzCameraConfiguration
        {
            get
            {
                // The PTZ camera configuration, control and lock privileges are three separate
                // constants. Nothing in this class links them, so holding one says nothing about
                // the others.
                return ReviewPrivilegeEntityTranslator.ToReviewPrivilege(VSBEC.PrivilegeTypes.Operations.UserOperations.PtzCameraConfiguration);
            }
        }
        public IReviewPrivilege PtzControl
        {
            get
            {
                return ReviewPrivilegeEntityTranslator.ToReviewPrivilege(VSBEC.PrivilegeTypes.Operations.UserOperations.PtzControl);
            }
        }
        public IReviewPrivilege PtzLock
        {
            get
            {
                return ReviewPrivilegeEntityTranslator.ToReviewPrivilege(VSBEC.PrivilegeTypes.Operations.UserOperations.PtzLock);
            }
        }
        public IReviewPrivilege RecordedVideo
        {
            get
            {
                return ReviewPrivilegeEntityTranslator.ToReviewPrivilege(VSBEC.PrivilegeTypes.Operations.UserOperations.RecordedVideo);
            }
        }
        public IReviewPrivilege RemoteViewingAccess
        {
            get
            {
                return ReviewPrivilegeEntityTranslator.ToReviewPrivilege(VSBEC.PrivilegeTypes.Operations.UserOperations.RemoteViewingAccess);
            }
        }
        public IReviewPrivilege GetStillImage
        {
            get
            {
                return ReviewPrivilegeEntityTranslator.ToReviewPrivilege(VSBEC.PrivilegeTypes.Operations.UserOperations.GetStillImage);
            }
        }
        public IReviewPrivilege BookmarkManagement
        {
            get
            {
                return ReviewPrivilegeEntityTranslator.ToReviewPrivilege(VSBEC.PrivilegeTypes.Operations.UserOperations.BookmarkManagement);
            }
        }
        public IReviewPrivilege CameraGroupManagement
        {
            get
            {
                return ReviewPrivilegeEntityTranslator.ToReviewPrivilege(VSBEC.PrivilegeTypes.Operations.UserOperations.CameraGroupManagement);
            }
        }
        public IReviewPrivilege RenameCamera
        {
            get
            {
                return ReviewPrivilegeEntityTranslator.ToReviewPrivilege(VSBEC.PrivilegeTypes.Operations.UserOperations.RenameCamera);
            }
        }
        public IReviewPrivilege AlarmSubscriptionManagement
        {
            get
            {
                // Taken from ReviewSpecificOperations instead of UserOperations. RemoteControl is
                // the only other property here from that group.
                return ReviewPrivilegeEntityTranslator.ToReviewPrivilege(VSBEC.PrivilegeTypes.Operations.ReviewSpecificOperations.AlarmSubscriptionManagement);
            }
        }
        public IReviewPrivilege GenericExtensionPlugins
        {
            get
            {
                // Despite following a review-specific entry, this one comes from UserOperations
                // like most others.
                return ReviewPrivilegeEntityTranslator.ToReviewPrivilege(VSBEC.PrivilegeTypes.Operations.UserOperations.GenericExtensionPlugins);
            }
        }
        public IReviewPrivilege RemoteControl
        {
            get
            {
                return ReviewPrivilegeEntityTranslator.ToReviewPrivilege(VSBEC.PrivilegeTypes.Operations.ReviewSpecificOperations.RemoteControl);
            }
        }
        public IReviewPrivilege FaceFinder
        {
            get
            {
                return ReviewPrivilegeEntityTranslator.ToReviewPrivilege(VSBEC.PrivilegeTypes.Operations.UserOperations.FaceFinder);
            }
        }
        #endregion
    }
}
