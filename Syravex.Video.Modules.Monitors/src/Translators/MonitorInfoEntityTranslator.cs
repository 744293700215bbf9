/*
 * Maps a client monitor onto the web-service MonitorInfo record; only the client-to-service
 * direction is overridden here, so this translator is used for sending monitor data out.
 */
using Syravex.Video.Modules.Infrastructure.Library.EntityTranslators;
using Services = Syravex.Video.Modules.Monitors.Services;
using BusinessData = Syravex.Video.Modules.Monitors.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using schemas.syravex.com._2010._04._12.NextivaWS;
using Syravex.Video.Modules.Infrastructure.Interface.Services;

namespace Syravex.Video.Modules.Monitors.Translators
{
    /// <summary>
    /// Copies only the identity, name, shortcut number and audio flag; other monitor fields are not
    /// sent.
    /// </summary>
    class MonitorInfoEntityTranslator : EntityMapperTranslator<IReviewMonitor, NextivaWS.MonitorInfo>
    {
        /// <summary>
        /// A null value throws at the first property read; nothing here checks for it.
        /// </summary>
        protected override NextivaWS.MonitorInfo BusinessToService(IEntityTranslatorService service, IReviewMonitor value)
        {
            NextivaWS.MonitorInfo info = new NextivaWS.MonitorInfo();
            info.ResourceID = value.ResourceID;
            // The client SiteID is sent as the service's SiteResourceID.
            info.SiteResourceID = value.SiteID;
            info.Name = value.Name;
            info.IntelliStreamMonitorNumber = value.IntelliStreamMonitorNumber;
            info.HasAudioAssociated = value.HasAudioAssociated;

            return info;
        }
    }
}
