/*
 * Pairs a review preset with a combo-box entry that shows the preset's name instead of the text
 * stored by the base class.
 */
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

namespace Syravex.Video.Modules.Ptz.BusinessEntities
{
    public class PresetItem : ComboBoxItem
    {
        #region Private Members

        private IReviewPreset m_Preset = null;

        #endregion Private Members

        #region Constructor

        public PresetItem(IReviewPreset preset, string text) : base(text)
        {
            m_Preset = preset;
        }

        /// <summary>
        /// The empty base text never appears, because ToString is overridden to read the preset.
        /// </summary>
        public PresetItem(IReviewPreset preset) : this(preset, string.Empty) { }

        #endregion Constructor

        #region Properties

        public IReviewPreset Preset
        {
            get { return m_Preset; }
        }

        #endregion Properties

        #region Overrides

        public override string ToString()
        {
            return m_Preset.Name;
        }

        #endregion Overrides
    }
}
