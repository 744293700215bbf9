/*
 * This translator builds a review camera filter from a service CameraFilterInfo. Only the
 * service-to-business direction produces a result. It needs the WorkItem passed to the constructor
 * to get ICamerasManagerService, which creates the empty filter that is then filled with the row
 * limit, name patterns and resource IDs.
 */
using System;
using Microsoft.Practices.CompositeUI;
using Syravex.Video.Modules.Cameras.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Library.EntityTranslators;
using Syravex.Video.Modules.Services.Interface.Data;
using Syravex.VideoSolutions.Business.Common;


namespace Syravex.Video.Modules.Cameras.Translators
{
    class CameraFilterInfoEntityTranslator : EntityMapperTranslator<IReviewCameraFilter, CameraFilterInfo>
    {
        /// <summary>
        /// This holds the work item supplied at construction and is used to find the cameras
        /// manager service on each translation.
        /// </summary>
        private WorkItem m_WorkItem;
        #region public methods

        public CameraFilterInfoEntityTranslator(WorkItem workItem)
        {
            m_WorkItem = workItem;
        }

        #endregion

        protected override CameraFilterInfo BusinessToService(IEntityTranslatorService service, IReviewCameraFilter value)
        {
           throw new NotSupportedException();
        }

        /// <summary>
        /// A null input gives null. Any exception is logged and swallowed: a failure before the
        /// filter exists gives null, and a later failure returns the filter with only the criteria
        /// added so far.
        /// </summary>
        protected override IReviewCameraFilter ServiceToBusiness(IEntityTranslatorService service, CameraFilterInfo value)
        {
            ReviewCameraFilter reviewCameraFilter = null;

            if (value != null)
            {
                try
                {
                    ICamerasManagerService camerasManagerService = m_WorkItem.Services.Get<ICamerasManagerService>();
                    // The cast uses as, so if the service returns another filter type the result
                    // is null. The member accesses that follow then throw and are caught.
                    reviewCameraFilter = camerasManagerService.NewCameraFilter() as ReviewCameraFilter;
                    // Zero means no limit was given, so the new filter keeps its default.
                    if (value.MaximumNumberOfReturnedObjects != 0)
                    {
                        reviewCameraFilter.MaximumNumberOfReturnedObjects = value.MaximumNumberOfReturnedObjects;
                    }

                    if (value.CameraNames != null)
                    {
                        foreach (var item in value.CameraNames)
                        {
                            // The enum is converted by name: the service value's ToString is
                            // parsed as FilterStringSearchType. A member name that does not exist
                            // there throws ArgumentException, and the names added before it stay
                            // on the filter.
                            FilterStringSearchType FilterStringSearchType = (FilterStringSearchType)Enum.Parse(typeof(FilterStringSearchType), item.Value.ToString());
                            reviewCameraFilter.AddCameraNameToFiltering(item.Key, FilterStringSearchType);
                        }
                    }

                    if (value.CameraResourceIDs != null)
                    {
                        // The IDs stay strings here, while the filter translator parses them to
                        // int.
                        foreach (string item in value.CameraResourceIDs)
                        {
                            reviewCameraFilter.AddCameraResourceIDToFiltering(item);
                        }
                    }
                }
                catch (Exception ex)
                {
                    ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                }
            }
            return reviewCameraFilter;
        }
    }
}
