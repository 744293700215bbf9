/*
 * This translator fills the service camera filter held inside a ReviewCameraFilter from that
 * filter's review-side criteria. The business-to-service direction copies the row limit, the name
 * patterns and the resource IDs.
 */
using System;
using System.Collections.Generic;
using Syravex.Video.Modules.Cameras.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Library.EntityTranslators;
using Syravex.Video.Modules.Services.Interface.Data;
using Syravex.VideoSolutions.Business.Common;
using Cam = schemas.syravex.com._2010._04._12.NextivaWS;

namespace Syravex.Video.Modules.Cameras.Translators
{
    public class CameraFilterEntityTranslator : EntityMapperTranslator<IReviewCameraFilter, ICameraFilter>
    {
        /// <summary>
        /// The input must be a ReviewCameraFilter. The object returned is the same instance as
        /// filter.Filter, not a new one, and the criteria are added to whatever it already holds.
        /// </summary>
        protected override ICameraFilter BusinessToService(IEntityTranslatorService service, IReviewCameraFilter value)
        {
            ReviewCameraFilter filter = value as ReviewCameraFilter;
            ICameraFilter camFilter = filter.Filter;

            // A limit of zero leaves the service filter's own limit unchanged. The value is read
            // through filter and through value, which are the same object.
            if (filter.MaximumNumberOfReturnedObjects != 0)
            {
                camFilter.MaximumNumberOfReturnedObjects = value.MaximumNumberOfReturnedObjects;
            }

            foreach (KeyValuePair<string, FilterStringSearchType> pair in filter.CameraNames)
            {
                camFilter.AddCameraNameToFiltering(pair.Key, pair.Value);
            }

            foreach (string camID in filter.CameraResourceIDs)
            {
                // Resource IDs are held as strings on the review side and parsed to int here. For
                // example, "17" becomes 17, and a non-numeric ID throws FormatException out of the
                // translation.
                camFilter.AddCameraResourceIDToFiltering(int.Parse(camID));
            }
            return camFilter;
        }

        protected override IReviewCameraFilter ServiceToBusiness(IEntityTranslatorService service, ICameraFilter value)
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
