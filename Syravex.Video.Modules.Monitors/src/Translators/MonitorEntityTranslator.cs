/*
 * Converts between the module's review monitor and the business-layer IMonitor. In the business
 * direction nothing is rebuilt: the original IMonitor is read back from the review monitor's
 * extension data, where ServiceToBusiness stored it. Only monitors that carry that entry translate
 * back, and all others give null. The constructor ignores the WorkItem it receives.
 */
using Syravex.Video.Modules.Infrastructure.Library.EntityTranslators;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Microsoft.Practices.CompositeUI;
using Syravex.VideoSolutions.Business.Common;

namespace Syravex.Video.Modules.Monitors.Translators
{
    public class MonitorEntityTranslator : EntityMapperTranslator<IReviewMonitor, VideoSolutions.Business.Common.IMonitor>
    {
        public MonitorEntityTranslator(WorkItem workItem)
        {
        }

        protected override VideoSolutions.Business.Common.IMonitor BusinessToService(IEntityTranslatorService service, IReviewMonitor value)
        {
            VideoSolutions.Business.Common.IMonitor monitor = null;
            // A null input, missing extension data, a missing key or a stored value of another
            // type all yield null.
            if (value != null &&
                value.ExtensionData != null && value.ExtensionData.ContainsKey("NextivaMonitorExtension"))
            {
                monitor = value.ExtensionData["NextivaMonitorExtension"] as VideoSolutions.Business.Common.IMonitor;
            }
            return monitor;
        }

        protected override IReviewMonitor ServiceToBusiness(IEntityTranslatorService service, VideoSolutions.Business.Common.IMonitor value)
        {
            // Copies the display fields and also stores the source object under the extension key,
            // so BusinessToService can return that same instance.
            return new Monitors.BusinessEntities.ReviewMonitor
            {
                ResourceID = value.ResourceID,
                Name = value.Name,
                SiteID = value.Identifier.SiteID,
                IntelliStreamMonitorNumber = value.IntelliStreamMonitorNumber,
                SupportsMultisite = value.SupportsMultisite,
                ExtensionData = 
                {
                   {"NextivaMonitorExtension", value}
                }
            };
        }
    }
}
