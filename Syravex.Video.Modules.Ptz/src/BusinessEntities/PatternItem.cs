/*
 * Pairs a review pattern with a combo-box entry that shows the pattern's name instead of the text
 * passed to the base class.
 */
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

namespace Syravex.Video.Modules.Ptz.BusinessEntities
{
    public class PatternItem : ComboBoxItem
    {
        #region Private Members

        private IReviewPattern m_Pattern = null;

        #endregion Private Members

        #region Constructor

        public PatternItem(IReviewPattern pattern, string text) : base(text)
        {
            m_Pattern = pattern;
        }

        /// <summary>
        /// The empty base text is never shown, because ToString reads the pattern's name instead.
        /// </summary>
        public PatternItem(IReviewPattern pattern) : this(pattern, string.Empty) { }

        #endregion Constructor

        #region Properties

        public IReviewPattern Pattern
        {
            get { return m_Pattern; }
        }

        #endregion Properties

        #region Overrides

        /// <summary>
        /// Reads Name from the stored pattern, so a null pattern throws here.
        /// </summary>
        public override string ToString()
        {
            return m_Pattern.Name;
        }

        #endregion Overrides
    }
}
