/*
 * Runs the data access layer against a live PostgreSQL database. Every object is built from
 * SiteToken, so all the tests share one database. The tests cover a data manager's insert, read
 * and delete round trip, and stored-procedure calls mapped onto PostgreSQL functions with
 * reordered, null and output parameters. They also cover a DTOFilter turned into a filtered,
 * ordered and limited query, and the error raised when the server cannot be reached. Rows are made
 * with high recorder ids (901 and 902, 950s, 960s), and the finally blocks delete them again by
 * those ranges.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Transactions;
using Syravex.Video.Data.DataAccess;
using Syravex.Video.Data.DataAccess.DataTransferObjects;
using Syravex.Video.Data.DataAccess.Helpers;
using Syravex.Video.Internal;
using Xunit;

namespace Syravex.Tests.DataAccess
{
    /// <summary>
    /// The data access layer on PostgreSQL: the database "syravex" with 039's schema, which
    /// run-tests.sh prepares on 127.0.0.1:$SYRAVEX_PG_PORT (default 5432).
    /// </summary>
    public class PostgreSqlDataPathTests
    {
        /// <summary>The connection string of the test run's site database.</summary>
        public static string ConnectionString
        {
            // The port comes from SYRAVEX_PG_PORT and falls back to 5432 when it is unset; the
            // string names no password.
            get { return "Host=127.0.0.1;Port=" + (Environment.GetEnvironmentVariable("SYRAVEX_PG_PORT") ?? "5432") + ";Database=syravex;Username=postgres"; }
        }

        /// <summary>A token whose database is the test run's site database.</summary>
        public static Token SiteToken()
        {
            // The last two arguments are the connection string and the server type name, and the
            // name picks the PostgreSQL driver.
            return new Token("operator", "host", "tests", 1, ConnectionString, "PostgreSQL");
        }

        [Fact]
        public void ActiveRecordingTasks_AreStoredReadBackAndDeleted()
        {
            ActiveRecordingTasksDM store = new ActiveRecordingTasksDM(SiteToken());
            // The times are UTC so that EndTime can be compared exactly after the round trip.
            ActiveRecordingTaskDTO task = new ActiveRecordingTaskDTO
            {
                TaskGUID = Guid.NewGuid(),
                CameraID = 3,
                Description = "door",
                StartTime = new DateTime(2024, 5, 1, 10, 0, 0, DateTimeKind.Utc),
                EndTime = new DateTime(2024, 5, 1, 10, 30, 0, DateTimeKind.Utc),
            };
            // Each item gets its own recorder task GUID, so the read-back can tell that both items
            // were stored.
            Guid first = Guid.NewGuid(), second = Guid.NewGuid();
            // The session's own transaction commits; an ambient one on the thread (Mono's WCF leaves
            // one behind) is not joined, so its rollback takes nothing back.
            using (new TransactionScope())
            {
                // Creating the task also stores the two items and links them to the task's new
                // database id.
                store.CreateActiveRecordingTasks(task, new List<ActiveRecordingTaskItemDTO>
                {
                    new ActiveRecordingTaskItemDTO { RecorderID = 901, RecorderTaskGUID = first },
                    new ActiveRecordingTaskItemDTO { RecorderID = 902, RecorderTaskGUID = second },
                });
            }

            // The generated id is written back into the DTO that was passed in.
            Assert.True(task.ID > 0);
            List<ActiveRecordingTaskItemDTO> items = store.GetActiveRecordingTaskItemsByTaskGUID(task.TaskGUID);
            // The read order is not fixed, so both sequences are sorted before they are compared.
            Assert.Equal(new[] { first, second }.OrderBy(g => g), items.Select(i => i.RecorderTaskGUID).OrderBy(g => g));
            Assert.All(items, i => Assert.Equal(task.ID, i.TaskID));

            // The task is found through recorder 902, which only its second item names;
            // Assert.Single requires exactly one match.
            ActiveRecordingTaskDTO stored = Assert.Single(store.GetActiveRecordingTasks(902));
            Assert.Equal(task.TaskGUID, stored.TaskGUID);
            // UserId was never set, so it comes back as null.
            Assert.Null(stored.UserId);
            Assert.Equal("door", stored.Description);
            Assert.Equal(task.EndTime, stored.EndTime);

            // Deleting by recorder 901 removes the whole task, so the lookups by recorder 902 and
            // by task GUID both come back empty.
            store.DeleteActiveRecordingTasks(901);
            Assert.Empty(store.GetActiveRecordingTasks(902));
            Assert.Empty(store.GetActiveRecordingTaskItemsByTaskGUID(task.TaskGUID));
        }

        [Fact]
        public void StoredProcedures_ReachFunctionsByParameterNameWithOutputValuesAndResultSets()
        {
            DataAccessBase site = new DataAccessBase(SiteToken());
            // CallWriter runs plain SQL with no parameters. test_addrecorder inserts a row and
            // returns, through its OUT total, how many rows have recid >= 950. Its "desc"
            // parameter is quoted because DESC is a keyword. test_findrecorders returns the
            // matching rows ordered by recid.
            site.CallWriter(
                "CREATE FUNCTION test_addrecorder(recid integer, recname varchar, \"desc\" varchar, OUT total bigint) AS " +
                "'INSERT INTO recorders (recid, recname, recdesc) VALUES ($1, $2, $3); SELECT count(*) FROM recorders WHERE recid >= 950' LANGUAGE sql; " +
                "CREATE FUNCTION test_findrecorders(pattern varchar) RETURNS SETOF recorders AS " +
                "'SELECT * FROM recorders WHERE recname LIKE $1 ORDER BY recid' LANGUAGE sql", null);
            // The finally block drops both functions and deletes the rows, even when an assertion
            // fails.
            try
            {
                // The names differ from the function's in case and in the "@" prefix, and some
                // have no "@", so the driver must match parameters by name ignoring both.
                SyravexSqlParameter total = new SyravexSqlParameter("@Total", DbType.Int64, 0, ParameterDirection.Output, null);
                site.SPCallWriter("test_addrecorder", new SyravexSqlParameter("@RecID", 950), new SyravexSqlParameter("RecName", "Lobby A"),
                    new SyravexSqlParameter("@Desc", "first"), total);
                // After one insert, one row has recid >= 950, so the output parameter holds 1 as a
                // long.
                Assert.Equal(1L, total.Value);

                // The parameters come in a different order and Desc is null. Matching by name
                // still puts 951 into recid, and the null is stored as NULL.
                site.SPCallWriter("test_addrecorder", new SyravexSqlParameter("@Desc", null), new SyravexSqlParameter("@RecName", "Lobby B"),
                    new SyravexSqlParameter("@RecID", 951), total);
                Assert.Equal(2L, total.Value);

                // The result set is loaded into the table already named "Recorders"; Assert.Single
                // below checks that no extra table is added.
                DataSet recorders = new DataSet();
                recorders.Tables.Add("Recorders");
                site.SPCallReaderTypedDataSet(recorders, "test_findrecorders", new SyravexSqlParameter("@Pattern", "Lobby%"));
                DataTable table = Assert.Single(recorders.Tables.Cast<DataTable>());
                // Ordered by recid, row 950 ("Lobby A") comes before row 951 ("Lobby B").
                Assert.Equal(new object[] { "Lobby A", "Lobby B" }, table.Rows.Cast<DataRow>().Select(r => r["recname"]));
                // The null Desc from the second call reads back as DBNull.Value.
                Assert.Equal(DBNull.Value, table.Rows[1]["recdesc"]);
            }
            finally
            {
                site.CallWriter("DROP FUNCTION IF EXISTS test_addrecorder; DROP FUNCTION IF EXISTS test_findrecorders; DELETE FROM recorders WHERE recid >= 950", null);
            }
        }

        [Fact]
        public void Recorders_AreFilteredOrderedAndLimited()
        {
            DataAccessBase site = new DataAccessBase(SiteToken());
            // Recorder 961 is inactive, and the other three are active and named "Rec …".
            site.CallWriter("INSERT INTO recorders (recid, recname, isactive) VALUES (960, 'Rec A', true), (961, 'Rec B', false), (962, 'Rec C', true), (963, 'Rec D', true)", null);
            try
            {
                // MaxCount limits the number of rows the query returns.
                DTOFilter<RecorderDTO> filter = new DTOFilter<RecorderDTO> { MaxCount = 2 };
                // The filter takes schema properties looked up by DTO property name, and the
                // schema supplies their column names.
                filter.AddClause(DTOSchema<RecorderDTO>.Properties["IsActive"], SqlOperators.Equal, true);
                filter.AddClause(DTOSchema<RecorderDTO>.Properties["RecorderName"], SqlOperators.Like, "Rec%");
                filter.AddOrderByClause(DTOSchema<RecorderDTO>.Properties["RecorderName"], SqlDirection.Desc);

                // Traced: the active rows named "Rec%" are 960, 962 and 963. Sorted by name
                // descending they are "Rec D" (963), "Rec C" (962) and "Rec A" (960), and the
                // limit of 2 keeps 963 and 962.
                List<RecorderDTO> recorders = new Recording(SiteToken()).GetRecorders(filter);

                Assert.Equal(new[] { 963, 962 }, recorders.Select(r => r.ID));
                Assert.True(recorders[0].IsActive);
            }
            finally
            {
                site.CallWriter("DELETE FROM recorders WHERE recid BETWEEN 960 AND 963", null);
            }
        }

        [Fact]
        public void UnreachableServer_ThrowsCannotConnect()
        {
            // The server type is matched in any casing; the message names the PostgreSQL host and port.
            Token token = new Token("operator", "host", "tests", 1, "Host=127.0.0.1;Port=1;Database=syravex;Username=postgres", "postgresql");

            // Nothing is expected to accept connections on port 1 of the loopback host, so Audit's
            // first database call fails.
            CannotConnectDbException exception = Assert.Throws<CannotConnectDbException>(() => new Audit(token).IsAuditEnabled());

            // The host and port appear together in quotes in the message.
            Assert.Contains("'127.0.0.1:1'", exception.Message);
        }
    }
}
