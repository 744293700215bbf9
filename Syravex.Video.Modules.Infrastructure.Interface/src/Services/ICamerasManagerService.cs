/*
 * Declares the camera and camera-group operations that other modules call through this service.
 * Most lookups come in two forms: a void form that takes an IMultiSiteOperationContext and returns
 * nothing, and a form that takes a site ID string and returns the entity directly. NewCameraFilter
 * returns the IReviewCameraFilter type that the counting and listing methods accept. Saving, still
 * images and event managers are all reached from IReviewCamera and IReviewCameraGroup values.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{

    #region Using Directives

    using System;
    using System.Collections.Generic;

    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
    using Syravex.Video.Modules.Infrastructure.Interface.MultiSite;
    using Syravex.VideoSolutions.Business.Common;

    #endregion Using Directives

    public interface ICamerasManagerService
    {
        #region Methods
        void GetCamerasCount(IMultiSiteOperationContext context, IReviewCameraFilter filter);
        void GetRootCameraGroups(IMultiSiteOperationContext context);
        /// <summary>
        /// Unlike GetRootCameraGroups, this takes an array of site IDs and hands back a
        /// string-keyed dictionary of IMultiSiteExecutionResult values instead of working through a
        /// context.
        /// </summary>
        IDictionary<string, IMultiSiteExecutionResult> GetRootCameraGroupsSync(string[] sites);
        void GetAllCameraGroups(IMultiSiteOperationContext context);
        void GetAllCameras(IMultiSiteOperationContext context);
        void GetCameras(IMultiSiteOperationContext context, IReviewCameraFilter filter);
        void GetCameraByResourceID(IMultiSiteOperationContext context, string _cameraResourceID);
        void GetCameraByIntelliStreamNumber(IMultiSiteOperationContext context, int _cameraIntelliStreamNumber);
        void GetCameraByName(IMultiSiteOperationContext context, string _cameraName);
        /// <summary>
        /// Takes an ICamera rather than an IReviewCamera and returns the IReviewCamera for it.
        /// </summary>
        IReviewCamera GetReviewCamera(ICamera serviceCamera);
        IReviewCameraGroup GetCameraGroupByResourceID(string siteID, string groupId);
        IList<IReviewCameraGroup> GetCameraGroupsByName(string siteID, string groupName);
        IReviewCameraFilter NewCameraFilter();

        /// <summary>
        /// Site-ID overloads of the context-based lookups above, which return the camera directly
        /// instead of returning nothing.
        /// </summary>
        IReviewCamera GetCameraByResourceID(string siteID, string _cameraResourceID);
        IReviewCamera GetCameraByName(string siteID, string _cameraName);

        void SaveCamera(IReviewCamera _camera);
        void SaveCameraGroup(IReviewCameraGroup _group);

        IReviewImage GetLatestStillImage(IReviewCamera camera, ReviewImageFormat format);
        IReviewImage GetStillImage(IReviewCamera camera, DateTime date, ReviewImageFormat format);
        IReviewEventsManager GetEventsManager(IReviewCamera camera);

        void FireCameraGroupChanged(IReviewCameraGroup group);
        void ClearCache(string siteID);
        List<IReviewCameraGroup> GetLoadedCameraGroupsForCamera(IReviewCamera camera);
        #endregion Methods
    }
}
