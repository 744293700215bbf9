using System;
using System.Collections;
using System.Collections.Generic;

using Syravex.Video.Data.DataAccess.Helpers;
using Syravex.Video.Data.TypedDataSet;
using Syravex.VideoSolutions;

namespace Syravex.Video.Data.DataAccess
{
    /// <summary>
    /// Stores the bookmarks of the cameras' recordings.
    /// </summary>
    public class Bookmarks : DataAccessBase
    {
        /// <summary>
        /// A store working on behalf of <paramref name="securityToken"/>.
        /// </summary>
        public Bookmarks(ISecurityToken securityToken)
            : base(securityToken)
        {
        }

        /// <summary>
        /// The bookmarks <paramref name="where"/> selects (columns of the bookmarks table as
        /// "b."), with their users' logins, at most <paramref name="maxCount"/> of them (0: all).
        /// </summary>
        public BookmarkDS GetBookmarks(DynamicSQLWhereBuilder where, int maxCount)
        {
            IList sqlparams = new ArrayList();
            string sql = "SELECT b.bookmarkid AS BookmarkID, b.title AS Title, b.annotation AS Annotation, b.bookmarktime AS BookmarkTime, " +
                "b.querystarttime AS QueryStartTime, b.queryendtime AS QueryEndTime, b.camid AS CameraID, b.userid AS UserID, u.login AS userName " +
                "FROM bookmarks b LEFT JOIN users u ON u.userid = b.userid";
            if (where != null)
            {
                sql += where.GetWhereClause(sqlparams) + where.GetOrderByClause();
            }
            BookmarkDS ds = (BookmarkDS)CallReader(new BookmarkDS(), sql, sqlparams);
            while (maxCount > 0 && ds.Bookmark.Count > maxCount)
            {
                ds.Bookmark.Rows.RemoveAt(ds.Bookmark.Count - 1);
            }
            return ds;
        }

        /// <summary>
        /// Stores a bookmark made by the token's user, kept <paramref name="retentionDays"/> days;
        /// returns its ID.
        /// </summary>
        public long CreateBookmark(DateTime bookmarkTime, int cameraId, string annotation, string title, int retentionDays, DateTime queryStartTime, DateTime queryEndTime)
        {
            return Convert.ToInt64(CallGetScalar(
                "INSERT INTO bookmarks (camid, title, annotation, bookmarktime, querystarttime, queryendtime, userid, expirationtime) " +
                "VALUES (@camid, @title, @annotation, @bookmarktime, @querystarttime, @queryendtime, @userid, @expirationtime); SELECT CAST(SCOPE_IDENTITY() AS BIGINT)",
                new ArrayList
                {
                    new SyravexSqlParameter("@camid", cameraId), new SyravexSqlParameter("@title", title),
                    new SyravexSqlParameter("@annotation", (object)annotation ?? DBNull.Value), new SyravexSqlParameter("@bookmarktime", bookmarkTime),
                    new SyravexSqlParameter("@querystarttime", queryStartTime), new SyravexSqlParameter("@queryendtime", queryEndTime),
                    new SyravexSqlParameter("@userid", CurrentToken.SID), new SyravexSqlParameter("@expirationtime", DateTime.UtcNow.AddDays(retentionDays))
                }));
        }

        /// <summary>Changes the bookmark's annotation.</summary>
        public void UpdateBookmark(int bookmarkId, string annotation)
        {
            CallWriter("UPDATE bookmarks SET annotation = @annotation WHERE bookmarkid = @bookmarkid",
                new ArrayList { new SyravexSqlParameter("@annotation", (object)annotation ?? DBNull.Value), new SyravexSqlParameter("@bookmarkid", bookmarkId) });
        }

        /// <summary>Removes the bookmark.</summary>
        public void RemoveBookmark(int bookmarkId)
        {
            CallWriter("DELETE FROM bookmarks WHERE bookmarkid = @bookmarkid", new ArrayList { new SyravexSqlParameter("@bookmarkid", bookmarkId) });
        }
    }

    /// <summary>
    /// Reads the site's global settings.
    /// </summary>
    public class GlobalSettings : DataAccessBase
    {
        /// <summary>
        /// A reader working on behalf of <paramref name="securityToken"/>.
        /// </summary>
        public GlobalSettings(ISecurityToken securityToken)
            : base(securityToken)
        {
        }

        /// <summary>The site's global settings (one row).</summary>
        public EsmGlobalSettingsDS GetEsmGlobalSettings()
        {
            return (EsmGlobalSettingsDS)CallReader(new EsmGlobalSettingsDS(),
                "SELECT bookmarksretentionperiod AS BookmarksRetentionPeriod FROM esmglobalsettings", null);
        }

        /// <summary>How the span kept around a bookmark is chosen (one row).</summary>
        public BookmarksSettingsDS GetBookmarksSettings()
        {
            return (BookmarksSettingsDS)CallReader(new BookmarksSettingsDS(),
                "SELECT usefixedvalues AS UseFixedValues, prebuffertime AS PreBufferTime, postbuffertime AS PostBufferTime FROM bookmarkssettings", null);
        }
    }

    /// <summary>
    /// Reads the site's tours (sequences).
    /// </summary>
    public class Sequence : DataAccessBase
    {
        /// <summary>
        /// A reader working on behalf of <paramref name="securityToken"/>.
        /// </summary>
        public Sequence(ISecurityToken securityToken)
            : base(securityToken)
        {
        }

        /// <summary>The name of the public tour <paramref name="tourId"/> (no row when there is none).</summary>
        public TourNamesDS GetPublicSequence(int tourId)
        {
            return (TourNamesDS)CallReader(new TourNamesDS(), "SELECT tourname AS TourName FROM tours WHERE tourid = @tourid AND ispublic = @ispublic",
                new ArrayList { new SyravexSqlParameter("@tourid", tourId), new SyravexSqlParameter("@ispublic", true) });
        }
    }

    /// <summary>
    /// A user of the site.
    /// </summary>
    [Serializable]
    [DataTransferObjects.DTOTable("users")]
    public class UserDTO : DataTransferObjects.DTO
    {
        /// <summary>The user's ID.</summary>
        [DataTransferObjects.DTOField("userid", IsKey = true)]
        public int? UniqueID { get; set; }

        /// <summary>The user's login.</summary>
        [DataTransferObjects.DTOField("login")]
        public string Login { get; set; }
    }

    /// <summary>
    /// Reads the site's users.
    /// </summary>
    public partial class UsersDM : DataAccessBase
    {
        /// <summary>
        /// A reader working on behalf of <paramref name="securityToken"/>.
        /// </summary>
        public UsersDM(ISecurityToken securityToken)
            : base(securityToken)
        {
        }

        /// <summary>The user <paramref name="userId"/>; null when there is none.</summary>
        public UserDTO GetUser(int userId)
        {
            return GetDTO<UserDTO>("SELECT userid, login FROM users WHERE userid = @userid", new ArrayList { new SyravexSqlParameter("@userid", userId) });
        }
    }
}
