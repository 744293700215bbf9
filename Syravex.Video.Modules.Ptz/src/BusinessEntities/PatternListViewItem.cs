/*
 * Holds a review pattern for a list view and shows it as "Name (Number)"; the setter lets the row
 * point at another pattern after construction.
 */
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

namespace Syravex.Video.Modules.Ptz.BusinessEntities
{
    public class PatternListViewItem
    {
        #region Private Members

        private IReviewPattern m_Pattern = null;

        #endregion Private Members

        #region Constructor

        public PatternListViewItem(IReviewPattern pattern)
        {
            m_Pattern = pattern;
        }

        #endregion Constructor

        #region Properties

        public IReviewPattern Pattern
        {
            get { return m_Pattern; }
            set { m_Pattern = value; }
        }

        #endregion Properties

        #region Overrides

        /// <summary>
        /// A pattern named Home with number 3 renders as "Home (3)"; a null pattern throws.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} ({1})", m_Pattern.Name, m_Pattern.Number);
        }

        #endregion Overrides
    }
}
