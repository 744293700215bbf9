/*
 * Wraps a display string so a list control can show it through ToString; the preset and pattern
 * subclasses override that text.
 */
namespace Syravex.Video.Modules.Ptz.BusinessEntities
{
    public class ComboBoxItem
    {
        #region Private Members

        private string m_Text = null;

        #endregion Private Members

        #region Constructor

        public ComboBoxItem(string text)
        {
            m_Text = text;
        }

        #endregion Constructor

        #region Overrides

        public override string ToString()
        {
            return m_Text;
        }

        #endregion Overrides
    }
}
