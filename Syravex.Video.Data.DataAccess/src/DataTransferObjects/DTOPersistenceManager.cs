using System;
using System.Collections;
using System.Collections.Generic;

using Syravex.Video.Data.DataAccess.Helpers;

namespace Syravex.Video.Data.DataAccess.DataTransferObjects
{
    /// <summary>
    /// Reads DTOs from their table through the session of a <see cref="DataAccessBase"/>.
    /// </summary>
    internal class DTOPersistenceManager
    {
        private readonly DataAccessBase m_dataAccess;

        /// <summary>
        /// A manager reading through <paramref name="dataAccess"/>.
        /// </summary>
        public DTOPersistenceManager(DataAccessBase dataAccess)
        {
            m_dataAccess = dataAccess;
        }

        /// <summary>
        /// The rows of <typeparamref name="T"/>'s table matching <paramref name="whereBuilder"/>
        /// (all when null), in its order, at most <paramref name="maxNbObjectsReturned"/> of them
        /// (all when 0 or less).
        /// </summary>
        public List<T> RetrieveData<T>(int maxNbObjectsReturned, DynamicSQLWhereBuilder whereBuilder) where T : DTO, new()
        {
            IList sqlparams = new ArrayList();
            string sql = BuildSelect<T>(m_dataAccess.Server, maxNbObjectsReturned, whereBuilder, sqlparams);
            return m_dataAccess.GetDTOList<T>(sql, sqlparams);
        }

        /// <summary>
        /// The rows of <typeparamref name="T"/>'s table that <paramref name="filter"/> selects.
        /// </summary>
        public List<T> RetrieveData<T>(DTOFilter<T> filter) where T : DTO, new()
        {
            return RetrieveData<T>(filter.MaxCount, filter.WhereBuilder);
        }

        private static string BuildSelect<T>(ServerTypes server, int maxNbObjectsReturned, DynamicSQLWhereBuilder whereBuilder, IList sqlparams) where T : DTO
        {
            string table = DTOSchema<T>.TableName;
            if (string.IsNullOrEmpty(table))
            {
                throw new InvalidOperationException(typeof(T).FullName + " names no table (DTOTableAttribute).");
            }

            List<string> columns = new List<string>();
            foreach (DTOProperty<T> property in DTOSchema<T>.Properties.Values)
            {
                columns.Add(property.ColumnName);
            }
            if (columns.Count == 0)
            {
                throw new InvalidOperationException(typeof(T).FullName + " maps no column (DTOFieldAttribute).");
            }

            // SQL Server takes the count as TOP, PostgreSQL as LIMIT after the order.
            string top = string.Empty;
            string limit = string.Empty;
            if (maxNbObjectsReturned > 0)
            {
                if (server == ServerTypes.PostgreSQL)
                {
                    limit = " LIMIT @maxCount";
                }
                else
                {
                    top = "TOP (@maxCount) ";
                }
                sqlparams.Add(new SyravexSqlParameter("@maxCount", maxNbObjectsReturned));
            }

            string sql = "SELECT " + top + string.Join(", ", columns.ToArray()) + " FROM " + table;
            if (whereBuilder != null)
            {
                sql += whereBuilder.GetWhereClause(sqlparams) + whereBuilder.GetOrderByClause();
            }
            return sql + limit;
        }
    }
}
