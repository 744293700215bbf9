using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Syravex.Video.Data.DataAccess.Helpers
{
    /// <summary>
    /// Builds the WHERE and ORDER BY parts of a query from clauses added in code. Clauses sit in
    /// nested blocks, each joining its members with AND or OR; the outermost block joins with AND.
    /// Every value travels as a parameter, never in the SQL text. Column names go into the text
    /// as given, so they must come from code (a DTO schema), never from user input.
    /// </summary>
    public class DynamicSQLWhereBuilder
    {
        private readonly Block m_root = new Block(SqlLinkOperators.And);
        private readonly Stack<Block> m_openBlocks = new Stack<Block>();
        private readonly List<string> m_orderBy = new List<string>();

        /// <summary>
        /// An empty builder: no clause, no order.
        /// </summary>
        public DynamicSQLWhereBuilder()
        {
            m_openBlocks.Push(m_root);
        }

        /// <summary>
        /// Opens a block inside the current one; the clauses added until it ends are joined with
        /// <paramref name="linkOperator"/>. Disposing the result ends the block. A block that ends
        /// with no clause adds nothing.
        /// </summary>
        public IDisposable BeginBlock(SqlLinkOperators linkOperator)
        {
            Block block = new Block(linkOperator);
            m_openBlocks.Peek().Members.Add(block);
            m_openBlocks.Push(block);
            return new BlockEnd(this, block);
        }

        /// <summary>
        /// Ends the innermost open block.
        /// </summary>
        public void EndBlock()
        {
            if (m_openBlocks.Count <= 1)
            {
                throw new InvalidOperationException("No block is open.");
            }
            m_openBlocks.Pop();
        }

        /// <summary>
        /// Adds "<paramref name="columnName"/> <paramref name="sqlOperator"/> value" to the current block.
        /// </summary>
        public void AddClause(string columnName, SqlOperators sqlOperator, object value)
        {
            if (string.IsNullOrEmpty(columnName))
            {
                throw new ArgumentException("A clause needs a column.", "columnName");
            }
            m_openBlocks.Peek().Members.Add(new Clause(columnName, sqlOperator, value));
        }

        /// <summary>
        /// Adds a sort key after those already added.
        /// </summary>
        public void AddOrderByClause(string columnName, SqlDirection direction)
        {
            if (string.IsNullOrEmpty(columnName))
            {
                throw new ArgumentException("A sort key needs a column.", "columnName");
            }
            m_orderBy.Add(columnName + (direction == SqlDirection.Desc ? " DESC" : " ASC"));
        }

        /// <summary>
        /// " WHERE ..." (with a leading space), or an empty string when no clause was added. The
        /// values are appended to <paramref name="sqlparams"/> as <see cref="SyravexSqlParameter"/>s
        /// named @w0, @w1, ... after the count the list already holds.
        /// </summary>
        public string GetWhereClause(IList sqlparams)
        {
            if (sqlparams == null)
            {
                throw new ArgumentNullException("sqlparams");
            }

            string condition = m_root.Render(sqlparams);
            return condition.Length == 0 ? string.Empty : " WHERE " + condition;
        }

        /// <summary>
        /// " ORDER BY a ASC, b DESC" (with a leading space), or an empty string when no sort key was added.
        /// </summary>
        public string GetOrderByClause()
        {
            return m_orderBy.Count == 0 ? string.Empty : " ORDER BY " + string.Join(", ", m_orderBy.ToArray());
        }

        private abstract class Member
        {
            public abstract string Render(IList sqlparams);
        }

        private sealed class Block : Member
        {
            public readonly SqlLinkOperators Link;
            public readonly List<Member> Members = new List<Member>();

            public Block(SqlLinkOperators link)
            {
                Link = link;
            }

            public override string Render(IList sqlparams)
            {
                List<string> parts = new List<string>();
                foreach (Member member in Members)
                {
                    string part = member.Render(sqlparams);
                    if (part.Length > 0)
                    {
                        parts.Add(part);
                    }
                }

                if (parts.Count == 0)
                {
                    return string.Empty;
                }
                if (parts.Count == 1)
                {
                    return parts[0];
                }
                return "(" + string.Join(Link == SqlLinkOperators.Or ? " OR " : " AND ", parts.ToArray()) + ")";
            }
        }

        private sealed class Clause : Member
        {
            private readonly string m_column;
            private readonly SqlOperators m_operator;
            private readonly object m_value;

            public Clause(string column, SqlOperators sqlOperator, object value)
            {
                m_column = column;
                m_operator = sqlOperator;
                m_value = value;
            }

            public override string Render(IList sqlparams)
            {
                bool isNull = m_value == null || m_value is DBNull;
                if (isNull && m_operator == SqlOperators.Equal)
                {
                    return m_column + " IS NULL";
                }
                if (isNull && m_operator == SqlOperators.NotEqual)
                {
                    return m_column + " IS NOT NULL";
                }

                string name = "@w" + sqlparams.Count.ToString(CultureInfo.InvariantCulture);
                sqlparams.Add(new SyravexSqlParameter(name, m_value));

                return m_column + " " + OperatorText(m_operator) + " " + name;
            }

            private static string OperatorText(SqlOperators sqlOperator)
            {
                switch (sqlOperator)
                {
                    case SqlOperators.Equal: return "=";
                    case SqlOperators.NotEqual: return "<>";
                    case SqlOperators.Less: return "<";
                    case SqlOperators.LessOrEqual: return "<=";
                    case SqlOperators.Greater: return ">";
                    case SqlOperators.GreaterOrEqual: return ">=";
                    case SqlOperators.Like: return "LIKE";
                    default: throw new ArgumentOutOfRangeException("sqlOperator", sqlOperator, "Unknown operator.");
                }
            }
        }

        private sealed class BlockEnd : IDisposable
        {
            private readonly DynamicSQLWhereBuilder m_builder;
            private readonly Block m_block;
            private bool m_ended;

            public BlockEnd(DynamicSQLWhereBuilder builder, Block block)
            {
                m_builder = builder;
                m_block = block;
            }

            public void Dispose()
            {
                if (m_ended)
                {
                    return;
                }
                m_ended = true;

                if (m_builder.m_openBlocks.Peek() != m_block)
                {
                    throw new InvalidOperationException("Blocks must end in the reverse order they began.");
                }
                m_builder.EndBlock();
            }
        }
    }
}
