using System;
using System.Data;

namespace Syravex.Video.Data.TypedDataSet
{
    /// <summary>
    /// A table of a typed data set whose rows are <typeparamref name="TRow"/>: the columns its
    /// rows read, a query's result filling it by column name.
    /// </summary>
    [Serializable]
    public abstract class TypedTable<TRow> : DataTable where TRow : DataRow
    {
        /// <summary>The table <paramref name="name"/> with the columns given as name and type pairs.</summary>
        protected TypedTable(string name, params object[] columns)
            : base(name)
        {
            for (int i = 0; i < columns.Length; i += 2)
            {
                Columns.Add((string)columns[i], (Type)columns[i + 1]);
            }
        }

        /// <summary>The number of rows.</summary>
        public int Count
        {
            get { return Rows.Count; }
        }

        /// <summary>The row at <paramref name="index"/>.</summary>
        public TRow this[int index]
        {
            get { return (TRow)Rows[index]; }
        }

        /// <inheritdoc/>
        protected override Type GetRowType()
        {
            return typeof(TRow);
        }

        /// <inheritdoc/>
        protected abstract override DataRow NewRowFromBuilder(DataRowBuilder builder);
    }

    /// <summary>
    /// Bookmarks with the login of the user who made each.
    /// </summary>
    [Serializable]
    public class BookmarkDS : DataSet
    {
        /// <summary>An empty set.</summary>
        public BookmarkDS()
        {
            Bookmark = new BookmarkDataTable();
            Tables.Add(Bookmark);
        }

        /// <summary>The bookmarks.</summary>
        public BookmarkDataTable Bookmark { get; private set; }

        /// <summary>The bookmarks table.</summary>
        [Serializable]
        public class BookmarkDataTable : TypedTable<BookmarkRow>
        {
            /// <summary>An empty table.</summary>
            public BookmarkDataTable()
                : base("Bookmark", "BookmarkID", typeof(int), "Title", typeof(string), "Annotation", typeof(string),
                      "BookmarkTime", typeof(DateTime), "QueryStartTime", typeof(DateTime), "QueryEndTime", typeof(DateTime),
                      "CameraID", typeof(int), "UserID", typeof(int), "userName", typeof(string))
            {
            }

            /// <inheritdoc/>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new BookmarkRow(builder);
            }
        }

        /// <summary>A bookmark.</summary>
        public class BookmarkRow : DataRow
        {
            internal BookmarkRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            /// <summary>The bookmark's ID.</summary>
            public int BookmarkID { get { return (int)this["BookmarkID"]; } }
            /// <summary>The bookmark's title.</summary>
            public string Title { get { return this["Title"] as string; } }
            /// <summary>The bookmark's annotation.</summary>
            public string Annotation { get { return this["Annotation"] as string; } }
            /// <summary>The bookmarked time.</summary>
            public DateTime BookmarkTime { get { return (DateTime)this["BookmarkTime"]; } }
            /// <summary>The start of the kept span.</summary>
            public DateTime QueryStartTime { get { return (DateTime)this["QueryStartTime"]; } }
            /// <summary>The end of the kept span.</summary>
            public DateTime QueryEndTime { get { return (DateTime)this["QueryEndTime"]; } }
            /// <summary>The bookmarked camera.</summary>
            public int CameraID { get { return (int)this["CameraID"]; } }
            /// <summary>The user who made it.</summary>
            public int UserID { get { return (int)this["UserID"]; } }
            /// <summary>That user's login.</summary>
            public string userName { get { return this["userName"] as string; } }
        }
    }

    /// <summary>
    /// How the span kept around a bookmark is chosen (one row).
    /// </summary>
    [Serializable]
    public class BookmarksSettingsDS : DataSet
    {
        /// <summary>An empty set.</summary>
        public BookmarksSettingsDS()
        {
            BookmarksSettings = new BookmarksSettingsDataTable();
            Tables.Add(BookmarksSettings);
        }

        /// <summary>The settings.</summary>
        public BookmarksSettingsDataTable BookmarksSettings { get; private set; }

        /// <summary>The settings table.</summary>
        [Serializable]
        public class BookmarksSettingsDataTable : TypedTable<BookmarksSettingsRow>
        {
            /// <summary>An empty table.</summary>
            public BookmarksSettingsDataTable()
                : base("BookmarksSettings", "UseFixedValues", typeof(bool), "PreBufferTime", typeof(int), "PostBufferTime", typeof(int))
            {
            }

            /// <inheritdoc/>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new BookmarksSettingsRow(builder);
            }
        }

        /// <summary>The settings' row.</summary>
        public class BookmarksSettingsRow : DataRow
        {
            internal BookmarksSettingsRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            /// <summary>Whether the spans below are always used.</summary>
            public bool UseFixedValues { get { return (bool)this["UseFixedValues"]; } }
            /// <summary>Seconds kept before a bookmark.</summary>
            public int PreBufferTime { get { return (int)this["PreBufferTime"]; } }
            /// <summary>Seconds kept after a bookmark.</summary>
            public int PostBufferTime { get { return (int)this["PostBufferTime"]; } }
        }
    }
}
