/*
 * Turns a MonitorFilterInfo data object into a review monitor filter. It asks the monitor manager
 * service in the WorkItem for a new filter, then copies the result limit, monitor names and
 * resource IDs onto it. A null input gives null. Any exception during the copy is logged at error
 * level, and the filter as built so far is returned instead of the exception propagating.
 */
using System;
using System.Collections.Generic;
using Syravex.Video.Modules.Infrastructure.Library.EntityTranslators;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using BusinessEntities = Syravex.Video.Modules.Monitors.BusinessEntities;
using ServiceData = Syravex.Video.Modules.Services.Interface.Data;
using Microsoft.Practices.CompositeUI;
using Syravex.VideoSolutions.Business.Common;

namespace Syravex.Video.Modules.Monitors.Translators
{
    class MonitorFilterInfoEntityTranslator : EntityMapperTranslator<IReviewMonitorFilter, ServiceData.MonitorFilterInfo>
    {
        /// <summary>
        /// Supplied by the constructor and used on every translation to reach
        /// IMonitorManagerService.
        /// </summary>
        private WorkItem m_WorkItem;

        public MonitorFilterInfoEntityTranslator(WorkItem workItem)
        {
            m_WorkItem = workItem;
        }

        protected override IReviewMonitorFilter ServiceToBusiness(IEntityTranslatorService service, ServiceData.MonitorFilterInfo value)
        {
            BusinessEntities.ReviewMonitorFilter filter = null;
            if (value != null)
            {
                try
                {
                    IMonitorManagerService monitorManager = m_WorkItem.Services.Get<IMonitorManagerService>();
                    // The as cast yields null if the manager returns a filter of another type.
                    filter = monitorManager.NewMonitorFilter() as BusinessEntities.ReviewMonitorFilter;

                    // Zero is treated as "not set", so the new filter keeps its default limit.
                    if (value.MaximumNumberOfReturnedObjects != 0)
                    {
                        filter.MaximumNumberOfReturnedObjects = value.MaximumNumberOfReturnedObjects;
                    }

                    // Null collections are skipped, so a null MonitorNames or MonitorResourceIDs
                    // adds nothing.
                    if (value.MonitorNames != null)
                    {
                        foreach (KeyValuePair<string, ServiceData.FilterStringSearchTypeInfo> monitorName in value.MonitorNames)
                        {
                            // Enum.Parse throws for a name that FilterStringSearchType does not
                            // define, which ends the copy through the catch below.
                            FilterStringSearchType searchType = (FilterStringSearchType)Enum.Parse(typeof(FilterStringSearchType), monitorName.Value.ToString());
                            filter.AddMonitorNameToFiltering(monitorName.Key);
                        }
                    }

                    if (value.MonitorResourceIDs != null)
                    {
                        foreach (string monitorResourceID in value.MonitorResourceIDs)
                        {
                            filter.AddMonitorResourceIDToFiltering(monitorResourceID);
                        }
                    }

                }
                catch (Exception ex)
                {
                    // The exception is logged and not rethrown: the caller receives the partly
                    // filled filter, or null if the failure came before or during the filter's
                    // creation.
                    Syravex.Video.Modules.Infrastructure.Interface.Helpers.ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                }
            }
            return filter;
        }
    }
}
