/*
 * Holds the view state for the key mapping list: the observable rows of key-to-action mappings and
 * the index of the most recently pressed key, which raises PropertyChanged on every set, even when
 * the value is unchanged.
 */
using System.Collections.ObjectModel;

namespace HID_USB_Keyboard
{
    public class KeyboardConfiguratorDataHandler : ObservableObject
    {
        private int m_selectedIndex = -1;

        public int KeyPressedChanged
        {
            get { return m_selectedIndex; }
            set
            {
                m_selectedIndex = value;
                RaisePropertyChanged("KeyPressedChanged");
            }
        }

        public ObservableCollection<KeyTypeMapping> KeyMappings {
            get
            {
                return m_keyMappings;
            }
        }

        readonly ObservableCollection<KeyTypeMapping> m_keyMappings = new ObservableCollection<KeyTypeMapping>();
    }
}
