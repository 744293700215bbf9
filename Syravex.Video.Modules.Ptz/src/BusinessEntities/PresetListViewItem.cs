/*
 * Holds a review preset for a list view and shows it as "Name (Number)"; the settable Preset lets
 * the row point at another preset.
 */
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

namespace Syravex.Video.Modules.Ptz.BusinessEntities
{
    public class PresetListViewItem
    {
        #region Private Members

        private IReviewPreset m_Preset = null;

        #endregion Private Members

        #region Constructor

        public PresetListViewItem(IReviewPreset preset)
        {
            m_Preset = preset;
        }

        #endregion Constructor

        #region Properties

        public IReviewPreset Preset
        {
            get { return m_Preset; }
            set { m_Preset = value; }
        }

        #endregion Properties

        #region Overrides

        /// <summary>
        /// A preset named Gate with number 7 renders as "Gate (7)"; a null preset throws.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} ({1})", m_Preset.Name, m_Preset.Number);
        }

        #endregion Overrides
    }
}
