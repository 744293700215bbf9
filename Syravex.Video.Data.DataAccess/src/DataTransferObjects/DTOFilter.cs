using System;

using Syravex.Video.Data.DataAccess.Helpers;

namespace Syravex.Video.Data.DataAccess.DataTransferObjects
{
    /// <summary>
    /// A query on <typeparamref name="T"/>: where clauses and sort keys on its properties, and
    /// the most rows to return.
    /// </summary>
    public class DTOFilter<T> where T : DTO
    {
        private readonly DynamicSQLWhereBuilder m_whereBuilder = new DynamicSQLWhereBuilder();

        /// <summary>
        /// The most rows to return; 0 or less for all.
        /// </summary>
        public int MaxCount { get; set; }

        /// <summary>
        /// The clauses and sort keys, by column.
        /// </summary>
        public DynamicSQLWhereBuilder WhereBuilder
        {
            get { return m_whereBuilder; }
        }
        /// <summary>
        /// Opens a block whose clauses must all hold (And); dispose the result to end it.
        /// </summary>
        public IDisposable BeginBlock()
        {
            return BeginBlock(SqlLinkOperators.And);
        }


        /// <summary>
        /// Opens a block of clauses joined with <paramref name="linkOperator"/>; dispose the result to end it.
        /// </summary>
        public IDisposable BeginBlock(SqlLinkOperators linkOperator)
        {
            return m_whereBuilder.BeginBlock(linkOperator);
        }

        /// <summary>
        /// Adds "property <paramref name="sqlOperator"/> value" to the current block.
        /// </summary>
        public void AddClause(DTOProperty<T> property, SqlOperators sqlOperator, object value)
        {
            m_whereBuilder.AddClause(property.ColumnName, sqlOperator, value);
        }

        /// <summary>
        /// Adds a sort key after those already added.
        /// </summary>
        public void AddOrderByClause(DTOProperty<T> property, SqlDirection direction)
        {
            m_whereBuilder.AddOrderByClause(property.ColumnName, direction);
        }
    }
}
