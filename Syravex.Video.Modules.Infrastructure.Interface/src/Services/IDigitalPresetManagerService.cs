/*
 * Declares how digital presets are listed, counted, looked up, created, added, deleted and saved.
 * Listing and counting go through void methods that take an IMultiSiteOperationContext and, where
 * filtering applies, an IReviewDigitalPresetFilter from NewDigitalPresetFilter.
 * GetDigitalPresetByResourceID has two overloads: one returns the preset for a site ID, and one
 * works through a context.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
    #region Using Directives


    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
    using Syravex.Video.Modules.Infrastructure.Interface.MultiSite;

    #endregion Using Directives

    public interface IDigitalPresetManagerService
    {
        #region Methods

        void GetAllDigitalPresets(IMultiSiteOperationContext context);
        void GetDigitalPresets(IMultiSiteOperationContext context, IReviewDigitalPresetFilter filter);
        IReviewDigitalPreset GetDigitalPresetByResourceID(string siteID, string resourceID);
        void GetDigitalPresetByResourceID(IMultiSiteOperationContext context, string resourceID);

        /// <summary>
        /// Builds a new preset from a camera; adding or saving it are separate calls.
        /// </summary>
        IReviewDigitalPreset NewCameraDigitalPreset(IReviewCamera camera);

        void AddDigitalPreset(IReviewDigitalPreset DigitalPreset);
        void DeleteDigitalPreset(IReviewDigitalPreset DigitalPreset);

        IReviewDigitalPresetFilter NewDigitalPresetFilter();

        void GetDigitalPresetCount(IMultiSiteOperationContext context, IReviewDigitalPresetFilter filter);

        void SaveDigitalPreset(IReviewDigitalPreset DigitalPreset);
        #endregion Methods
    }
}
