/*
 * Builds a business-layer IMonitorFilter from a review monitor filter. It takes the filter that
 * the review filter already exposes through Filter and adds the review filter's result limit,
 * monitor names and resource IDs to it. Only ReviewMonitorFilter instances are translated; any
 * other implementation, or null, yields null.
 */
using System;
using System.Linq;
using Syravex.Video.Modules.Infrastructure.Library.EntityTranslators;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using BusinessEntities = Syravex.Video.Modules.Monitors.BusinessEntities;
using ServiceData = Syravex.Video.Modules.Services.Interface.Data;
using Syravex.VideoSolutions.Business.Common;
using Microsoft.Practices.CompositeUI;

namespace Syravex.Video.Modules.Monitors.Translators
{
    public class MonitorFilterEntityTranslator : EntityMapperTranslator<IReviewMonitorFilter, IMonitorFilter>
    {
        protected override IMonitorFilter BusinessToService(IEntityTranslatorService service, IReviewMonitorFilter value)
        {
            IMonitorFilter monitorFilter = null;

            BusinessEntities.ReviewMonitorFilter monitorFilterConverted = value as BusinessEntities.ReviewMonitorFilter;
            if (monitorFilterConverted != null)
            {

                // Entries are added to the object returned by the Filter property, and that same
                // reference is returned to the caller.
                monitorFilter = monitorFilterConverted.Filter;

                // Zero is treated as "not set", so the service filter keeps its own limit; e.g. 50
                // overwrites the limit and 0 leaves it as it is.
                if (monitorFilterConverted.MaximumNumberOfReturnedObjects != 0)
                {
                    monitorFilter.MaximumNumberOfReturnedObjects = value.MaximumNumberOfReturnedObjects;
                }

                foreach (string monitorName in monitorFilterConverted.MonitorNames)
                {
                    // Every name is added as a substring match, whatever search type the caller
                    // had in mind.
                    monitorFilter.AddMonitorNameToFiltering(monitorName, FilterStringSearchType.Contains);
                }

                foreach (string monitorResourceID in monitorFilterConverted.MonitorResourceIDs)
                {
                    monitorFilter.AddMonitorResourceIDToFiltering(monitorResourceID);
                }

                return monitorFilter;
            }
            else { return null; }
        }

        protected override IReviewMonitorFilter ServiceToBusiness(IEntityTranslatorService service, IMonitorFilter value)
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
