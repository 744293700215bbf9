/*
 * Tests the USB keyboard mapping handler: configurations are saved to a per-test temporary folder
 * with XmlSerializer, loaded back, and turned into state snapshots from raw axis readings and one
 * byte per button. xUnit builds a new instance for each test, so the constructor gives every test
 * its own folder and Dispose deletes it recursively. Helper Centred builds a configuration centred
 * at 100 on every axis, which the tests then adjust.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using HID_USB_Keyboard;
using Xunit;

namespace Syravex.Tests.HidKeyboard
{
    public class HidKeyboardTests : IDisposable
    {
        /// <summary>
        /// The GUID in "N" format keeps the folder name unique, so tests running in parallel never
        /// share files.
        /// </summary>
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "hidkbd-" + Guid.NewGuid().ToString("N"));

        public HidKeyboardTests()
        {
            Directory.CreateDirectory(m_dir);
        }

        public void Dispose()
        {
            Directory.Delete(m_dir, true);
        }

        /// <summary>
        /// Saves a configuration the way the configurator's Save button does.
        /// </summary>
        private string Save(KeyboardMappingData data)
        {
            // The file name is the product name followed by a fixed suffix.
            string file = Path.Combine(m_dir, data.ProductName + "_Type258.xml");
            using (TextWriter writer = new StreamWriter(file))
            {
                new XmlSerializer(typeof(KeyboardMappingData)).Serialize(writer, data);
            }
            return file;
        }

        /// <summary>
        /// Every axis rests at 100. X runs from 0 to 300, so its two sides differ: 100 below zero
        /// and 200 above. Y and Z run from 0 to 200, so both of their sides are 100. The same
        /// deadzone is given to all three axes.
        /// </summary>
        private static KeyboardMappingData Centred(int deadzone)
        {
            return new KeyboardMappingData
            {
                ProductName = "PTZ Pad",
                ButtonMappings = new List<KeyValuePairSerializable<int, KeyTypes>>(),
                AxisXMinValue = 0, AxisXZeroValue = 100, AxisXMaxValue = 300,
                AxisYMinValue = 0, AxisYZeroValue = 100, AxisYMaxValue = 200,
                AxisZMinValue = 0, AxisZZeroValue = 100, AxisZMaxValue = 200,
                DeadzoneX = deadzone, DeadzoneY = deadzone, DeadzoneZ = deadzone
            };
        }

        [Fact]
        public void SavedButtonMappingsComeBackAsPressedKeys()
        {
            KeyboardMappingData data = Centred(0);
            data.ButtonMappings.Add(new KeyValuePairSerializable<int, KeyTypes> { Key = 2, Value = KeyTypes.valZoomIn });
            data.ButtonMappings.Add(new KeyValuePairSerializable<int, KeyTypes> { Key = 5, Value = KeyTypes.valPresetGo });

            KeyboardMappingData loaded = USBKeyboardHandler.LoadMapping(Save(data));
            // Only the bytes at indexes 0, 2 and 5 are 128. Index 0 has no mapping, so the pressed
            // keys are those of 2 and 5, in index order.
            USBKeyboardState state = USBKeyboardHandler.CreateState(loaded, 100, 100, 100, new byte[] { 128, 0, 128, 0, 0, 128, 0 });

            Assert.Equal(new[] { KeyTypes.valZoomIn, KeyTypes.valPresetGo }, state.PressedKeys);
            // The axis range comes back from the XML along with the buttons.
            Assert.Equal(300, loaded.AxisXMaxValue);
        }

        [Fact]
        public void AxesGivePercentOfTheirSideAndZeroInsideTheDeadzone()
        {
            KeyboardMappingData data = Centred(10);
            // This data never passes through LoadMapping, so the indexed mapping is set by hand,
            // here with no buttons.
            data.ButtonMappingsIndexed = new Dictionary<int, KeyTypes>();

            // X = 200 is 100 above zero on a side 200 wide, giving 50%. Y = 50 is 50 below zero on
            // a side 100 wide, giving -50%. Z = 109 is only 9 from zero, which is inside the
            // deadzone of 10, so Z reads 0.
            USBKeyboardState state = USBKeyboardHandler.CreateState(data, 200, 50, 109, new byte[0]);

            Assert.Equal(50.0, state.XPercent);
            Assert.Equal(-50.0, state.YPercent);
            Assert.Equal(0.0, state.ZPercent);
            Assert.True(state.InDeadzoneZ);
            Assert.Equal(100, state.XCurrent);
            // At Z = 110 the offset equals the deadzone, and it no longer counts as inside.
            Assert.False(USBKeyboardHandler.CreateState(data, 100, 100, 110, new byte[0]).InDeadzoneZ);
        }

        [Fact]
        public void JitterInsideTheDeadzoneIsNoChangeButAKeyIs()
        {
            KeyboardMappingData data = Centred(10);
            data.ButtonMappingsIndexed = new Dictionary<int, KeyTypes> { { 0, KeyTypes.valTiltUp }, { 1, KeyTypes.None } };

            USBKeyboardState rest = USBKeyboardHandler.CreateState(data, 100, 100, 100, new byte[] { 0, 0 });

            // X 105 and Y 96 stay within the deadzone, and button 1 maps to None, so this state
            // equals the resting one.
            Assert.True(rest.Equals(USBKeyboardHandler.CreateState(data, 105, 96, 100, new byte[] { 0, 128 })));
            Assert.False(rest.Equals(USBKeyboardHandler.CreateState(data, 100, 100, 100, new byte[] { 128, 0 })));
            // X = 111 is 11 from zero, past the deadzone, so the state differs.
            Assert.False(rest.Equals(USBKeyboardHandler.CreateState(data, 111, 100, 100, new byte[] { 0, 0 })));
        }

        [Fact]
        public void WithoutAttachedKeyboardTheHandlerIsNotConfigured()
        {
            Save(Centred(0));
            USBKeyboardHandler handler = new USBKeyboardHandler(m_dir);
            // With a zero handle there is no device data, so a saved configuration alone does not
            // make the handler configured.
            handler.AcquireUSBKeyboardData(IntPtr.Zero);

            Assert.False(handler.USBKeyboardConnectedAndConfigured);
            Assert.Equal(ClientType.Review, handler.ClientReceivingData);
            handler.Dispose();
        }
    }
}
