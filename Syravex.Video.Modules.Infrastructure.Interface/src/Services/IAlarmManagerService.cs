/*
 * Alarm service contract adding lookups, filtered queries, state updates, acknowledgement and
 * video attachment end-time checks to IAlarmServiceContract.
 */
using System.Collections.Generic;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using Syravex.Video.Modules.Infrastructure.Interface.MultiSite;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Services.Interface.Services;

namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
    /// <summary>
    /// Alarm Manager service interface
    /// </summary>
    public interface IAlarmManagerService : IAlarmServiceContract
    {
        IReviewAlarm GetAlarmByResourceID(string siteID, string alarmResourceID);

        IList<IReviewAlarm> GetAlarms(string siteID, IReviewAlarmFilter _filter);

        /// <summary>
        /// Multisite overload: it returns nothing, so results are read from the context, whose type
        /// exposes OnResultAvailable, GetResults and WaitForCompletion.
        /// </summary>
        void GetAlarms(IMultiSiteOperationContext context, IReviewAlarmFilter _filter);

        /// <summary>
        /// Creates the filter object that both GetAlarms overloads take.
        /// </summary>
        IReviewAlarmFilter NewAlarmFilter();

        void UpdateAlarmsState(IList<IReviewAlarm> alarms, AlarmState state);

        void Acknowledge(IReviewAlarm alarm);

        /// <summary>
        /// List form of Acknowledge; UnAcknowledgeMultiple mirrors it for UnAcknowledge.
        /// </summary>
        void AcknowledgeMultiple(IList<IReviewAlarm> alarmList);

        void UnAcknowledge(IReviewAlarm alarm);

        void UnAcknowledgeMultiple(IList<IReviewAlarm> alarmList);

        bool IsVideoAttachmentEndTimeValid(IReviewVideoAttachment attachment);

        /// <summary>
        /// Counterpart of IsVideoAttachmentEndTimeValid, acting on the same attachment type.
        /// </summary>
        void RefreshVideoAttachmentEndTime(IReviewVideoAttachment attachment);
    }
}
