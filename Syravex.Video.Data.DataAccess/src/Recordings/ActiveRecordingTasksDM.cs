using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

using Syravex.Video.Data.DataAccess.DataTransferObjects;
using Syravex.VideoSolutions;

namespace Syravex.Video.Data.DataAccess
{
    /// <summary>
    /// Stores the running manual recording tasks and, for each, the recorders that accepted it.
    /// </summary>
    public class ActiveRecordingTasksDM : DataAccessBase
    {
        private const string SelectTasks =
            "SELECT t.taskid, t.taskguid, t.camid, t.userid, t.description, t.starttime, t.endtime FROM activerecordingtasks t";
        private const string SelectItems = "SELECT i.taskid, i.recid, i.rectaskguid FROM activerecordingtaskitems i";

        /// <summary>
        /// A store working on behalf of <paramref name="securityToken"/>.
        /// </summary>
        public ActiveRecordingTasksDM(ISecurityToken securityToken)
            : base(securityToken)
        {
        }

        /// <summary>
        /// Stores <paramref name="task"/> with its recorders in one transaction; the task's ID is set
        /// to its new row id.
        /// </summary>
        public void CreateActiveRecordingTasks(ActiveRecordingTaskDTO task, List<ActiveRecordingTaskItemDTO> items)
        {
            using (TransactionContext context = BeginTransactionContext())
            {
                IList sqlparams = new ArrayList();
                sqlparams.Add(new SyravexSqlParameter("@taskguid", task.TaskGUID));
                sqlparams.Add(new SyravexSqlParameter("@camid", task.CameraID));
                sqlparams.Add(new SyravexSqlParameter("@userid", (object)task.UserId ?? DBNull.Value));
                sqlparams.Add(new SyravexSqlParameter("@description", (object)task.Description ?? DBNull.Value));
                sqlparams.Add(new SyravexSqlParameter("@starttime", task.StartTime));
                sqlparams.Add(new SyravexSqlParameter("@endtime", task.EndTime));
                task.ID = Convert.ToInt64(CallGetScalar(
                    "INSERT INTO activerecordingtasks (taskguid, camid, userid, description, starttime, endtime) " +
                    "VALUES (@taskguid, @camid, @userid, @description, @starttime, @endtime); SELECT CAST(SCOPE_IDENTITY() AS BIGINT)", sqlparams));

                AddActiveRecordingTaskItems(task.ID, items);
                context.Completed = true;
            }
        }

        /// <summary>
        /// Adds recorders to the stored task <paramref name="taskId"/>.
        /// </summary>
        public void AddActiveRecordingTaskItems(long taskId, List<ActiveRecordingTaskItemDTO> items)
        {
            foreach (ActiveRecordingTaskItemDTO item in items)
            {
                item.TaskID = taskId;
                IList sqlparams = new ArrayList();
                sqlparams.Add(new SyravexSqlParameter("@taskid", taskId));
                sqlparams.Add(new SyravexSqlParameter("@recid", item.RecorderID));
                sqlparams.Add(new SyravexSqlParameter("@rectaskguid", item.RecorderTaskGUID));
                CallWriter("INSERT INTO activerecordingtaskitems (taskid, recid, rectaskguid) VALUES (@taskid, @recid, @rectaskguid)", sqlparams);
            }
        }

        /// <summary>
        /// The recorders of the task the caller knows as <paramref name="taskGuid"/> (empty when none is stored).
        /// </summary>
        public List<ActiveRecordingTaskItemDTO> GetActiveRecordingTaskItemsByTaskGUID(Guid taskGuid)
        {
            IList sqlparams = new ArrayList();
            sqlparams.Add(new SyravexSqlParameter("@taskguid", taskGuid));
            return Read<ActiveRecordingTaskItemDTO>(SelectItems +
                " INNER JOIN activerecordingtasks t ON t.taskid = i.taskid WHERE t.taskguid = @taskguid", sqlparams);
        }

        /// <summary>
        /// The stored tasks that recorder <paramref name="recorderId"/> runs.
        /// </summary>
        public List<ActiveRecordingTaskDTO> GetActiveRecordingTasks(int recorderId)
        {
            IList sqlparams = new ArrayList();
            sqlparams.Add(new SyravexSqlParameter("@recid", recorderId));
            return Read<ActiveRecordingTaskDTO>(SelectTasks +
                " WHERE t.taskid IN (SELECT i.taskid FROM activerecordingtaskitems i WHERE i.recid = @recid)", sqlparams);
        }

        /// <summary>
        /// Deletes the task the caller knows as <paramref name="taskGuid"/>, with its recorders.
        /// </summary>
        public void DeleteActiveRecordingTasks(Guid taskGuid)
        {
            IList sqlparams = new ArrayList();
            sqlparams.Add(new SyravexSqlParameter("@taskguid", taskGuid));
            CallWriter("DELETE FROM activerecordingtaskitems WHERE taskid IN (SELECT taskid FROM activerecordingtasks WHERE taskguid = @taskguid); " +
                       "DELETE FROM activerecordingtasks WHERE taskguid = @taskguid", sqlparams);
        }

        /// <summary>
        /// Deletes the stored tasks that recorder <paramref name="recorderId"/> runs, with their recorders.
        /// </summary>
        public void DeleteActiveRecordingTasks(int recorderId)
        {
            IList sqlparams = new ArrayList();
            sqlparams.Add(new SyravexSqlParameter("@recid", recorderId));
            CallWriter("DELETE FROM activerecordingtasks WHERE taskid IN (SELECT taskid FROM activerecordingtaskitems WHERE recid = @recid); " +
                       "DELETE FROM activerecordingtaskitems WHERE taskid NOT IN (SELECT taskid FROM activerecordingtasks)", sqlparams);
        }

        private List<T> Read<T>(string sqlStatement, IList sqlparams) where T : DTO, new()
        {
            List<T> result = new List<T>();
            DataSet ds = CallReader(new DataSet(), sqlStatement, sqlparams);
            using (IDataReader reader = ds.CreateDataReader())
            {
                while (reader.Read())
                {
                    T dto = new T();
                    dto.Fill(reader);
                    result.Add(dto);
                }
            }
            return result;
        }
    }
}
