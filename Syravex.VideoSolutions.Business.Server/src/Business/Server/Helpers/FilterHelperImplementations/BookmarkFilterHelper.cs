using Syravex.Video.Data.DataAccess;
using Syravex.Video.Data.DataAccess.Helpers;
using Syravex.VideoSolutions.Business.Server.WCF.Filters;

namespace Syravex.VideoSolutions.Business.Server.Helpers.FilterHelperImplementations
{
    /// <summary>
    /// Turns a bookmark filter into the where clause of the bookmark query (columns of the
    /// bookmarks table).
    /// </summary>
    internal static class BookmarkFilterHelper
    {
        /// <summary>
        /// The where clause selecting what <paramref name="_filter"/> asks for; an empty clause for a
        /// null filter. The camera IDs are ORed; the criteria are ANDed.
        /// </summary>
        public static DynamicSQLWhereBuilder ConvertFilterToWhereClause(BookmarkFilter _filter)
        {
            DynamicSQLWhereBuilder where = new DynamicSQLWhereBuilder();
            if (_filter != null)
            {
                using (where.BeginBlock(SqlLinkOperators.And))
                {
                    if (_filter.CameraResourceIDs != null && _filter.CameraResourceIDs.Count > 0)
                    {
                        using (where.BeginBlock(SqlLinkOperators.Or))
                        {
                            foreach (string cameraID in _filter.CameraResourceIDs)
                            {
                                where.AddClause("b.camid", SqlOperators.Equal, int.Parse(cameraID));
                            }
                        }
                    }
                    if (_filter.StartTime.HasValue)
                    {
                        where.AddClause("b.bookmarktime", SqlOperators.GreaterOrEqual, _filter.StartTime.Value);
                    }
                    if (_filter.EndTime.HasValue)
                    {
                        where.AddClause("b.bookmarktime", SqlOperators.LessOrEqual, _filter.EndTime.Value);
                    }
                }
                where.AddOrderByClause("b.bookmarktime", SqlDirection.Asc);
            }
            return where;
        }
    }
}
