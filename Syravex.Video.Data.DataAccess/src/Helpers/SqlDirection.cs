namespace Syravex.Video.Data.DataAccess.Helpers
{
    /// <summary>
    /// The direction of an ORDER BY key.
    /// </summary>
    public enum SqlDirection
    {
        /// <summary>Ascending.</summary>
        Asc,
        /// <summary>Descending.</summary>
        Desc
    }
}
