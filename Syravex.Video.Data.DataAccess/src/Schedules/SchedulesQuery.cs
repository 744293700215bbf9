using System;
using System.Collections;
using System.Collections.Generic;

using Syravex.Video.Data.DataAccess.DataTransferObjects;
using Syravex.VideoSolutions;

namespace Syravex.Video.Data.DataAccess.Schedules
{
    /// <summary>
    /// Reads the time ranges of the recording schedules (coverages) from the database.
    /// </summary>
    public class SchedulesQuery : DataAccessBase
    {
        private const string SelectDetails =
            "SELECT g.schedid, d.detailid, d.begtime, d.endtime, d.sunflg, d.monflg, d.tueflg, d.wedflg, d.thuflg, d.friflg, d.satflg " +
            "FROM schedgroups g INNER JOIN scheddetails d ON d.detailid = g.detailid";

        /// <summary>
        /// A query made on behalf of <paramref name="securityToken"/>.
        /// </summary>
        public SchedulesQuery(ISecurityToken securityToken)
            : base(securityToken)
        {
        }

        /// <summary>
        /// The time ranges of every coverage, by coverage id. A coverage without ranges is absent.
        /// </summary>
        public static Dictionary<int, List<RecordingScheduleDetailsDTO>> GetAllScheduleDetails(ISecurityToken securityToken)
        {
            SchedulesQuery query = new SchedulesQuery(securityToken);

            Dictionary<DTOKey<RecordingScheduleDetailsDTO>, List<RecordingScheduleDetailsDTO>> details =
                query.GetDTODictionary<RecordingScheduleDetailsDTO, RecordingScheduleDetailsDTO>(SelectDetails + " ORDER BY g.schedid, d.detailid", null);

            Dictionary<int, List<RecordingScheduleDetailsDTO>> result = new Dictionary<int, List<RecordingScheduleDetailsDTO>>();
            foreach (KeyValuePair<DTOKey<RecordingScheduleDetailsDTO>, List<RecordingScheduleDetailsDTO>> pair in details)
            {
                result.Add(pair.Key.Value.CoverageID, pair.Value);
            }
            return result;
        }

        /// <summary>
        /// The time ranges of coverage <paramref name="coverageId"/>; empty when it has none or does not exist.
        /// </summary>
        public static List<RecordingScheduleDetailsDTO> GetScheduleDetails(ISecurityToken securityToken, int coverageId)
        {
            SchedulesQuery query = new SchedulesQuery(securityToken);

            IList sqlparams = new ArrayList();
            sqlparams.Add(new SyravexSqlParameter("@schedid", coverageId));

            return query.GetDTOList<RecordingScheduleDetailsDTO>(SelectDetails + " WHERE g.schedid = @schedid ORDER BY d.detailid", sqlparams);
        }
    }
}
