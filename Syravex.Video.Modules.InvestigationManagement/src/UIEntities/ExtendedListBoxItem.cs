/*
 * Wraps any object with display text and an image index for a list box. ToString returns the text
 * so the list shows it, and Item carries the object back to whoever reads the selection.
 */
namespace Syravex.Video.Modules.InvestigationManagement.UIEntities
{
    public class ExtendedListBoxItem
    {
        private string m_Text;
        private object m_Item;
        private int m_ImageIndex;

        public string Text
        {
            get { return m_Text; }
            set { m_Text = value; }
        }

        public object Item
        {
            get { return m_Item; }
            set { m_Item = value; }
        }

        public int ImageIndex
        {
            get { return m_ImageIndex; }
            set { m_ImageIndex = value; }
        }

        public override string ToString()
        {
            return m_Text;
        }
    }
}
