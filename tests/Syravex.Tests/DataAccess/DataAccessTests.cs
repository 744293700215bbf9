/*
 * Builds the data access helpers in memory, feeds them fixed inputs, and compares their exact
 * output: the where-builder's SQL text and parameter list, the SQL Server connection-string
 * parser's fields, and how DTO keys group rows read from a DataTable reader. It also covers the
 * SQL Server driver turning a mixed parameter list into a SqlCommand, and what the session calls
 * do when no connection can be opened. Each test builds its own objects, so no test depends on
 * another's state.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.Remoting.Messaging;
using Syravex.Video.Data.DataAccess;
using Syravex.Video.Data.DataAccess.DataTransferObjects;
using Syravex.Video.Data.DataAccess.Helpers;
using Syravex.Video.Data.DataAccess.Schedules;
using Xunit;

namespace Syravex.Tests.DataAccess
{
    /// <summary>
    /// The parts of the data access layer that run without a database server: the where-builder,
    /// the connection-string parser, DTO keys and parameter building, and a failed connect.
    /// </summary>
    public class DataAccessTests
    {
        [Fact]
        public void WhereBuilder_JoinsBlocksDropsEmptyOnesAndParametersEveryValue()
        {
            // BeginBlock returns an IDisposable that closes the block when disposed, so the
            // nesting of the using statements is the nesting of the parentheses in the SQL.
            DynamicSQLWhereBuilder where = new DynamicSQLWhereBuilder();
            using (where.BeginBlock(SqlLinkOperators.And))
            {
                // Clauses added inside an Or block are joined by OR, and the whole block becomes
                // one term of the enclosing And block.
                using (where.BeginBlock(SqlLinkOperators.Or))
                {
                    where.AddClause("CameraID", SqlOperators.Equal, 3);
                    where.AddClause("CameraID", SqlOperators.Equal, 7);
                }
                // An Or block that gets no clauses adds nothing to the text: the expected WHERE
                // clause below has no empty "()" and no stray OR or AND.
                using (where.BeginBlock(SqlLinkOperators.Or))
                {
                }
                where.AddClause("CameraName", SqlOperators.Like, "Door%");
            }
            where.AddOrderByClause("CameraName", SqlDirection.Desc);
            where.AddOrderByClause("CameraID", SqlDirection.Asc);

            // The list already holds one parameter, so the builder's own parameters must be
            // appended after it.
            ArrayList parameters = new ArrayList();
            parameters.Add(new SyravexSqlParameter("@maxCount", 10));

            // Placeholder numbering starts at @w1 even though the list already held @maxCount.
            // Traced: the Or block gives "(CameraID = @w1 OR CameraID = @w2)", the And block joins
            // that with "CameraName LIKE @w3", and the result is wrapped in parentheses after "
            // WHERE ".
            Assert.Equal(" WHERE ((CameraID = @w1 OR CameraID = @w2) AND CameraName LIKE @w3)", where.GetWhereClause(parameters));
            // ORDER BY terms keep the order they were added in and are joined by ", ";
            // SqlDirection becomes DESC or ASC.
            Assert.Equal(" ORDER BY CameraName DESC, CameraID ASC", where.GetOrderByClause());
            // Values are appended in clause order after the existing entry, which gives 10, 3, 7,
            // "Door%".
            Assert.Equal(new object[] { 10, 3, 7, "Door%" }, Array.ConvertAll(parameters.ToArray(), p => ((SyravexSqlParameter)p).Value));
            // Index 3 is the third appended parameter, so its name matches the @w3 placeholder in
            // the text.
            Assert.Equal("@w3", ((SyravexSqlParameter)parameters[3]).Name);
        }

        [Fact]
        public void WhereBuilder_NullValuesAndEmptyFilters()
        {
            ArrayList parameters = new ArrayList();
            DynamicSQLWhereBuilder empty = new DynamicSQLWhereBuilder();
            // A builder that holds only an empty block yields empty strings with no leading space,
            // so callers can append both results to a query without checking them.
            using (empty.BeginBlock(SqlLinkOperators.Or)) { }
            Assert.Equal("", empty.GetWhereClause(parameters));
            Assert.Equal("", empty.GetOrderByClause());

            DynamicSQLWhereBuilder nulls = new DynamicSQLWhereBuilder();
            // A null or DBNull.Value operand turns Equal into "IS NULL" and NotEqual into "IS NOT
            // NULL", and no parameter is added for it.
            nulls.AddClause("EndTime", SqlOperators.Equal, null);
            nulls.AddClause("Owner", SqlOperators.NotEqual, DBNull.Value);
            // Clauses added outside any block are still joined by AND and wrapped in parentheses.
            Assert.Equal(" WHERE (EndTime IS NULL AND Owner IS NOT NULL)", nulls.GetWhereClause(parameters));
            Assert.Empty(parameters);

            // Closing a block when none is open is an error rather than a no-op.
            Assert.Throws<InvalidOperationException>(() => nulls.EndBlock());
        }

        [Fact]
        public void ConnectionParser_ReadsFieldsAndRejectsMalformedStrings()
        {
            // The factory picks the parser from the server type; here it is the SQL Server one.
            IConnectionParser parser = ConnectionParserFactory.InstantiateParser(ServerTypes.SQLServer);

            // Parse returns true for a well-formed string and fills the properties. The backslash
            // in the instance name stays part of Server.
            Assert.True(parser.Parse("Data Source=127.0.0.1\\NEXTIVA;Initial Catalog=Nextiva;User ID=sa;Password=p"));
            Assert.Equal("127.0.0.1\\NEXTIVA", parser.Server);
            Assert.Equal("Nextiva", parser.Database);
            Assert.Equal("sa", parser.UserId);
            Assert.Equal("p", parser.Password);
            // Without an Integrated Security entry, IntegratedSecurity is false.
            Assert.False(parser.IntegratedSecurity);

            // "Server" and "Database" are read like "Data Source" and "Initial Catalog", and the
            // value "SSPI" counts as integrated security.
            Assert.True(parser.Parse("Server=127.0.0.1;Database=Video;Integrated Security=SSPI"));
            Assert.Equal("127.0.0.1", parser.Server);
            Assert.Equal("Video", parser.Database);
            Assert.True(parser.IntegratedSecurity);

            // An entry with no '=' makes Parse return false. The fields are reset to empty strings
            // and false rather than keeping the previous string's values.
            Assert.False(parser.Parse("Server=127.0.0.1;Database"));
            Assert.Equal("", parser.Server);
            Assert.Equal("", parser.Database);
            Assert.False(parser.IntegratedSecurity);
            // A null string gives false rather than an exception.
            Assert.False(parser.Parse(null));
        }

        [Fact]
        public void DtoKeys_GroupRowsByKeyColumnsAndFillConvertsColumnValues()
        {
            // The column names are the database names the DTO maps its properties to, as the
            // schema check at the end shows.
            DataTable table = new DataTable();
            table.Columns.Add("schedid", typeof(short));
            table.Columns.Add("detailid", typeof(int));
            table.Columns.Add("begtime", typeof(DateTime));
            table.Columns.Add("sunflg", typeof(bool));
            // Rows 0 and 1 share schedid 4 and differ in detailid, and row 2 has schedid 5; the
            // DBNull cells check that Fill accepts missing values.
            table.Rows.Add((short)4, 1, new DateTime(2000, 1, 1, 8, 0, 0), true);
            table.Rows.Add((short)4, 2, DBNull.Value, false);
            table.Rows.Add((short)5, 1, DBNull.Value, DBNull.Value);

            DTOKey<RecordingScheduleDetailsDTO>[] keys = new DTOKey<RecordingScheduleDetailsDTO>[3];
            RecordingScheduleDetailsDTO first = new RecordingScheduleDetailsDTO();
            using (IDataReader reader = table.CreateDataReader())
            {
                // Each Read moves the reader to the next row, and Fill reads the row the reader is
                // on, so every key and the DTO must be filled before the next Read.
                for (int i = 0; reader.Read(); i++)
                {
                    keys[i] = new DTOKey<RecordingScheduleDetailsDTO>();
                    keys[i].Fill(reader);
                    if (i == 0)
                    {
                        first.Fill(reader);
                    }
                }
            }

            DTOKey<RecordingScheduleDetailsDTO>.EqualityComparer comparer = new DTOKey<RecordingScheduleDetailsDTO>.EqualityComparer();
            // Rows 0 and 1 compare equal and hash alike although their detailid differs, while row
            // 2 differs. So the key holds schedid only, and the comparer groups rows by that
            // column.
            Assert.True(comparer.Equals(keys[0], keys[1]));
            Assert.Equal(comparer.GetHashCode(keys[0]), comparer.GetHashCode(keys[1]));
            Assert.False(comparer.Equals(keys[0], keys[2]));
            // The key's Value gets only its key columns; DetailID keeps its default 0 although row
            // 1 held 2.
            Assert.Equal(0, keys[1].Value.DetailID);

            // The short schedid 4 is converted into CoverageID, and the DateTime and bool columns
            // come through unchanged.
            Assert.Equal(4, first.CoverageID);
            Assert.Equal(1, first.DetailID);
            Assert.Equal(new DateTime(2000, 1, 1, 8, 0, 0), first.BeginTime);
            Assert.True(first.Sunday);
            // DTOSchema maps each property name to its column name.
            Assert.Equal("schedid", DTOSchema<RecordingScheduleDetailsDTO>.Properties["CoverageID"].ColumnName);
        }

        [Fact]
        public void SqlServerDriver_BuildsCommandParameters()
        {
            // No connection is opened: PrepareCommand is given nulls in place of a connection and
            // a transaction and only builds the command.
            DriverBase driver = (DriverBase)DriverBase.InstantiateDriver(null, ServerTypes.SQLServer);
            SyravexSqlParameter output = new SyravexSqlParameter("newId", DbType.Int64, 0, ParameterDirection.Output, null);
            SqlParameter raw = new SqlParameter("@raw", SqlDbType.NVarChar, 40) { Value = "x" };
            // The list mixes a name without "@", a null value, a typed output parameter and a
            // SqlParameter that is already built.
            ArrayList parameters = new ArrayList { new SyravexSqlParameter("name", "Door"), new SyravexSqlParameter("@note", null), output, raw };

            using (IDbCommand command = driver.PrepareCommand(null, null, "AddCamera", CommandType.StoredProcedure, parameters))
            {
                Assert.IsType<SqlCommand>(command);
                Assert.Equal(CommandType.StoredProcedure, command.CommandType);
                SqlParameterCollection built = ((SqlCommand)command).Parameters;
                Assert.Equal(4, built.Count);
                // A missing "@" is added to the name; a name that already has one is kept as is.
                Assert.Equal("@name", built[0].ParameterName);
                Assert.Equal("Door", built[0].Value);
                Assert.Equal("@note", built[1].ParameterName);
                // A null value becomes DBNull.Value.
                Assert.Equal(DBNull.Value, built[1].Value);
                // The output parameter keeps its DbType and direction.
                Assert.Equal(DbType.Int64, built[2].DbType);
                Assert.Equal(ParameterDirection.Output, built[2].Direction);
                // A SqlParameter in the list is added as the same instance, not copied.
                Assert.Same(raw, built[3]);
            }

            // A list entry that is neither kind of parameter throws ArgumentException.
            Assert.Throws<ArgumentException>(() => driver.PrepareCommand(null, null, "x", CommandType.Text, new ArrayList { 5 }));
        }

        [Fact]
        public void FailedConnect_ThrowsCannotConnectAndLeavesNoSessionBehind()
        {
            // Built without a token, this object cannot reach a database in the test environment,
            // so every call that connects fails.
            DataAccessBase dataAccess = new DataAccessBase();

            Assert.Throws<CannotConnectDbException>(() => dataAccess.OpenSession());
            // After the failed open, the thread's CallContext slot for the session is still empty,
            // so no half-open session is left for later calls to find.
            Assert.Null(CallContext.GetData("Syravex.Video.Data.DataAccess.DatabaseSession"));
            // CloseSession returns false when there is no session to close.
            Assert.False(dataAccess.CloseSession());
            // Starting a transaction context also has to connect, so it throws the same exception.
            Assert.Throws<CannotConnectDbException>(() => dataAccess.BeginTransactionContext());
        }
    }
}
