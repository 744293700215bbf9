namespace Syravex.Video.Data.DataAccess
{
    /// <summary>
    /// The comparison a where clause makes between a column and a value.
    /// </summary>
    public enum SqlOperators
    {
        /// <summary>column = value (IS NULL for a null value).</summary>
        Equal,
        /// <summary>column &lt;&gt; value (IS NOT NULL for a null value).</summary>
        NotEqual,
        /// <summary>column &lt; value.</summary>
        Less,
        /// <summary>column &lt;= value.</summary>
        LessOrEqual,
        /// <summary>column &gt; value.</summary>
        Greater,
        /// <summary>column &gt;= value.</summary>
        GreaterOrEqual,
        /// <summary>column LIKE value; the value carries its own wildcards.</summary>
        Like
    }

    /// <summary>
    /// How the clauses of a block of a where clause are joined.
    /// </summary>
    public enum SqlLinkOperators
    {
        /// <summary>Every clause must hold.</summary>
        And,
        /// <summary>One clause must hold.</summary>
        Or
    }
}
