using System.Collections.Generic;
using System.Xml.Serialization;

namespace HID_USB_Keyboard
{
    /// <summary>
    /// Key/value pair that XmlSerializer can write (KeyValuePair has no setters).
    /// </summary>
    /// <typeparam name="TKey">Key type.</typeparam>
    /// <typeparam name="TValue">Value type.</typeparam>
    public class KeyValuePairSerializable<TKey, TValue>
    {
        /// <summary>
        /// Key.
        /// </summary>
        public TKey Key { get; set; }

        /// <summary>
        /// Value.
        /// </summary>
        public TValue Value { get; set; }
    }

    /// <summary>
    /// Configuration of one keyboard model, saved by the configurator as
    /// "&lt;ProductName&gt;_Type&lt;DeviceSubType&gt;.xml": its button mappings, the centre, minimum and
    /// maximum of each axis, and the dead zone around each centre.
    /// </summary>
    public class KeyboardMappingData
    {
        /// <summary>
        /// Product name of the keyboard.
        /// </summary>
        public string ProductName { get; set; }

        /// <summary>
        /// Mapped buttons (button number, action); unmapped buttons are left out.
        /// </summary>
        public List<KeyValuePairSerializable<int, KeyTypes>> ButtonMappings { get; set; }

        /// <summary>
        /// ButtonMappings by button number, filled after loading; not saved.
        /// </summary>
        [XmlIgnore]
        public Dictionary<int, KeyTypes> ButtonMappingsIndexed { get; set; }

        /// <summary>X axis centre.</summary>
        public int AxisXZeroValue { get; set; }
        /// <summary>X axis minimum.</summary>
        public int AxisXMinValue { get; set; }
        /// <summary>X axis maximum.</summary>
        public int AxisXMaxValue { get; set; }
        /// <summary>Y axis centre.</summary>
        public int AxisYZeroValue { get; set; }
        /// <summary>Y axis minimum.</summary>
        public int AxisYMinValue { get; set; }
        /// <summary>Y axis maximum.</summary>
        public int AxisYMaxValue { get; set; }
        /// <summary>Z axis centre.</summary>
        public int AxisZZeroValue { get; set; }
        /// <summary>Z axis minimum.</summary>
        public int AxisZMinValue { get; set; }
        /// <summary>Z axis maximum.</summary>
        public int AxisZMaxValue { get; set; }

        /// <summary>X axis dead zone around the centre.</summary>
        public int DeadzoneX { get; set; }
        /// <summary>Y axis dead zone around the centre.</summary>
        public int DeadzoneY { get; set; }
        /// <summary>Z axis dead zone around the centre.</summary>
        public int DeadzoneZ { get; set; }
    }
}
