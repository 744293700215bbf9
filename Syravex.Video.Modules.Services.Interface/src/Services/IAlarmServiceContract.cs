/*
 * Declares a WCF contract for alarms: setting or clearing an alarm flag on a cell, reading that
 * flag, listing alarms across sites, fetching an alarm's attachments, and acknowledging a list of
 * alarms.
 */
using System;
using System.Collections.Generic;

using System.ServiceModel;
using schemas.syravex.com._2010._04._12.NextivaWS;
using Syravex.Video.Modules.Services.Interface.Data;

namespace Syravex.Video.Modules.Services.Interface.Services
{
    [ServiceContract(Namespace = "http://schemas.syravex.com/ReviewApplication/")]
    public interface IAlarmServiceContract
    {
        /// <summary>
        /// isSet true sets the flag on the cell and false clears it. IsAlarmSetForCell reads it.
        /// </summary>
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        void SetCellForAlarm(CellInfo cell, bool isSet);
        
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        Boolean IsAlarmSetForCell(CellInfo cell);

        /// <summary>
        /// GetAlarms and GetAttachmentsOfAlarm both return a MultiSiteTaskInfo, although the latter
        /// takes a single site.
        /// </summary>
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        MultiSiteTaskInfo GetAlarms(SiteID[] sites, AlarmFilterInfo filter);

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        MultiSiteTaskInfo GetAttachmentsOfAlarm(SiteID site, AlarmBasicInfo alarm);

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        void AcknowledgeAlarms(IList<AlarmBasicInfo> alarmList);

    }
}
