using System;
using System.Collections.Generic;

namespace HID_USB_Keyboard
{
    /// <summary>
    /// KeyTypes mapped to keys and shown as key-list.
    /// </summary>
    public class KeyTypeMapping : ObservableObject
    {
        /// <summary>
        /// Key code
        /// </summary>
        public int MappingKey { get; set; }
        /// <summary>
        /// Selected option in drop-down list.
        /// </summary>
        public KeyTypes MappingType { get; set; }

        /// <summary>
        /// Cast the key-code to string.
        /// </summary>
        public string KeyToString { get { return MappingKey.ToString(); } }

        /// <summary>
        /// Selected action.
        /// </summary>
        public KeyTypes SelectedMyEnumType
        {
            get { return MappingType; }
            set
            {
                // Setting the drop-down writes through to MappingType, which is the value saved.
                MappingType = value;
                RaisePropertyChanged("SelectedMyEnumType");
            }
        }

        /// <summary>
        /// Drop-down values.
        /// </summary>
        public IEnumerable<KeyTypes> MyEnumTypeValues
        {
            get
            {
                // A new list of every KeyTypes value is built on each read, so the drop-down
                // always offers the whole enumeration, None included.
                Array values = Enum.GetValues(typeof(KeyTypes));
                List<KeyTypes> l = new List<KeyTypes>();
                foreach (var t in values)
                {
                    l.Add((KeyTypes)t);
                }
                return l;
            }
        }
    }
}
