namespace Syravex.Video.Modules.Services.Interface.Data
{
    using System.Runtime.Serialization;

    using schemas.syravex.com._2010._04._12.NextivaWS;

    /// <summary>
    /// Shows a bookmark; ObjectID always follows the Bookmark property.
    /// </summary>
    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class DisplayBookmarkInfo : DisplayInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DisplayBookmarkInfo"/> class.
        /// </summary>
        /// <param name="bookmark">
        /// The Bookmark to be displayed.
        /// </param>
        public DisplayBookmarkInfo(BookmarkID bookmark)
            : base(bookmark)
        {
            this.Bookmark = bookmark;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DisplayBookmarkInfo"/> class.
        /// </summary>
        /// <param name="cell">
        /// The cell.
        /// </param>
        /// <param name="bookmark">
        /// The Bookmark to be displayed.
        /// </param>
        public DisplayBookmarkInfo(CellInfo cell, BookmarkID bookmark)
            : base(cell, bookmark)
        {
            this.Bookmark = bookmark;
        }

        /// <summary>
        /// Backing field, so the setter can keep ObjectID in step.
        /// </summary>
        private BookmarkID m_Bookmark;

        /// <summary>
        /// The serializer sets this setter without running a constructor, and after the base
        /// ObjectID member, so ObjectID ends up equal to the bookmark.
        /// </summary>
        [DataMember]
        public BookmarkID Bookmark
        {
            get { return m_Bookmark; }
            set
            {
                m_Bookmark = value;
                // Keeps the base ObjectID the same as Bookmark; null clears both.
                this.ObjectID = m_Bookmark;
            }
        }
    }
}
