using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Xml.Serialization;
using Microsoft.DirectX.DirectInput;

namespace HID_USB_Keyboard
{
    /// <summary>
    /// Reads a HID USB keyboard (a DirectInput game-control device) for which the configurator
    /// saved a configuration, and reports its state, its connection and which client gets its data.
    /// </summary>
    public class USBKeyboardHandler : IDisposable
    {
        /// <summary>Time between two reads of the keyboard, in milliseconds.</summary>
        private const int PollInterval = 50;
        /// <summary>Reads skipped between two looks for a newly attached keyboard (about a second).</summary>
        private const int ReconnectPolls = 20;

        private readonly string m_configFolder;
        private readonly object m_deviceLock = new object();
        private Device m_keyboardDevice;
        private KeyboardMappingData m_mapping;
        private IntPtr m_window;
        private Thread m_thread;
        private volatile bool m_stopThread;
        private USBKeyboardState m_lastState;
        private ClientType m_clientReceivingData = ClientType.Review;

        /// <summary>
        /// Raised when the keyboard's state (axes or pressed keys) changes.
        /// </summary>
        public event EventHandler<USBKeyboardStateChanged> OnUSBKeyboardStateChange_Review;

        /// <summary>
        /// Raised when the keyboard is attached or removed.
        /// </summary>
        public event EventHandler<USBKeyboardConnectionStateChanged> OnUSBKeyboardConnectionStateChange;

        /// <summary>
        /// Raised when the client that gets the keyboard's data changes.
        /// </summary>
        public event EventHandler<ClientReceivingDataChanged> OnClientReceivingDataChange;

        /// <summary>
        /// Looks for an attached keyboard that has a configuration file in the given folder.
        /// </summary>
        /// <param name="pathToConfigFile">Folder holding the configurator's files.</param>
        public USBKeyboardHandler(string pathToConfigFile)
        {
            m_configFolder = pathToConfigFile ?? "";
            lock (m_deviceLock)
            {
                OpenConfiguredKeyboard();
            }
        }

        /// <summary>
        /// Whether a keyboard is attached and has a configuration.
        /// </summary>
        public bool USBKeyboardConnectedAndConfigured
        {
            get
            {
                lock (m_deviceLock)
                {
                    return m_keyboardDevice != null && m_mapping != null;
                }
            }
        }

        /// <summary>
        /// Client that gets the keyboard's data.
        /// </summary>
        public ClientType ClientReceivingData
        {
            get { return m_clientReceivingData; }
        }

        /// <summary>
        /// Starts reading the keyboard for the given window; a keyboard attached later is picked up
        /// while reading.
        /// </summary>
        /// <param name="window">Handle of the window the keyboard is read for.</param>
        public void AcquireUSBKeyboardData(IntPtr window)
        {
            m_window = window;
            ClientType client = m_clientReceivingData;
            lock (m_deviceLock)
            {
                if (m_keyboardDevice != null)
                {
                    client = AcquireKeyboard();
                }
            }
            SetClientReceivingData(client);
            if (m_thread == null)
            {
                m_stopThread = false;
                m_thread = new Thread(CaptureThread);
                m_thread.IsBackground = true;
                m_thread.Start();
            }
        }

        /// <summary>
        /// Stops reading and releases the keyboard.
        /// </summary>
        public void Dispose()
        {
            if (m_thread != null)
            {
                m_stopThread = true;
                m_thread.Join(2000);
                m_thread = null;
            }
            lock (m_deviceLock)
            {
                if (m_keyboardDevice != null)
                {
                    m_keyboardDevice.Unacquire();
                    m_keyboardDevice = null;
                }
            }
        }

        /// <summary>
        /// Name of the configuration file of a keyboard model, as the configurator saves it.
        /// </summary>
        internal static string ConfigurationFileName(string folder, DeviceInstance device)
        {
            return Path.Combine(folder, device.ProductName + "_Type" + device.DeviceSubType + ".xml");
        }

        /// <summary>
        /// Reads a configuration file saved by the configurator and indexes its button mappings.
        /// </summary>
        internal static KeyboardMappingData LoadMapping(string fileName)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(KeyboardMappingData));
            KeyboardMappingData mapping;
            using (StreamReader reader = new StreamReader(fileName))
            {
                mapping = (KeyboardMappingData)keySerializer.Deserialize(reader);
            }
            mapping.ButtonMappingsIndexed = new Dictionary<int, KeyTypes>();
            if (mapping.ButtonMappings != null)
            {
                foreach (KeyValuePairSerializable<int, KeyTypes> kv in mapping.ButtonMappings)
                {
                    mapping.ButtonMappingsIndexed[kv.Key] = kv.Value;
                }
            }
            return mapping;
        }

        /// <summary>
        /// Builds the state of one reading: each axis relative to its centre, as a percentage of
        /// the way to its minimum (negative) or maximum (positive), 0 inside the dead zone; and
        /// the actions of the pressed buttons that are mapped.
        /// </summary>
        internal static USBKeyboardState CreateState(KeyboardMappingData mapping, int x, int y, int z, byte[] buttons)
        {
            USBKeyboardState state = new USBKeyboardState();
            state.XAbsolute = x;
            state.YAbsolute = y;
            state.ZAbsolute = z;
            state.XCurrent = x - mapping.AxisXZeroValue;
            state.YCurrent = y - mapping.AxisYZeroValue;
            state.ZCurrent = z - mapping.AxisZZeroValue;
            // The same exclusive bounds as the configurator's dead-zone display.
            state.InDeadzoneX = Math.Abs(state.XCurrent) < mapping.DeadzoneX;
            state.InDeadzoneY = Math.Abs(state.YCurrent) < mapping.DeadzoneY;
            state.InDeadzoneZ = Math.Abs(state.ZCurrent) < mapping.DeadzoneZ;
            state.XPercent = state.InDeadzoneX ? 0 : Percent(x, mapping.AxisXMinValue, mapping.AxisXZeroValue, mapping.AxisXMaxValue);
            state.YPercent = state.InDeadzoneY ? 0 : Percent(y, mapping.AxisYMinValue, mapping.AxisYZeroValue, mapping.AxisYMaxValue);
            state.ZPercent = state.InDeadzoneZ ? 0 : Percent(z, mapping.AxisZMinValue, mapping.AxisZZeroValue, mapping.AxisZMaxValue);

            for (int i = 0; i < buttons.Length; i++)
            {
                KeyTypes key;
                if (buttons[i] != 0 && mapping.ButtonMappingsIndexed.TryGetValue(i, out key) && key != KeyTypes.None)
                {
                    state.PressedKeys.Add(key);
                }
            }
            return state;
        }

        /// <summary>
        /// A range of zero width gives an infinite or NaN percentage, which readers skip.
        /// </summary>
        private static double Percent(int value, int min, int zero, int max)
        {
            if (value < zero)
            {
                return (value - zero) * 100.0 / (zero - min);
            }
            if (value > zero)
            {
                return (value - zero) * 100.0 / (max - zero);
            }
            return 0;
        }

        /// <summary>
        /// Opens the first attached joystick whose configuration file exists. Called under the
        /// device lock.
        /// </summary>
        private void OpenConfiguredKeyboard()
        {
            foreach (DeviceInstance device in Manager.GetDevices(DeviceClass.GameControl, EnumDevicesFlags.AttachedOnly))
            {
                if (device.DeviceType != DeviceType.Joystick)
                {
                    continue;
                }
                string fileName = ConfigurationFileName(m_configFolder, device);
                if (!File.Exists(fileName))
                {
                    continue;
                }
                m_mapping = LoadMapping(fileName);
                m_keyboardDevice = new Device(device.InstanceGuid);
                // Positions rather than movements, as the configuration's centres are positions.
                m_keyboardDevice.Properties.AxisModeAbsolute = true;
                m_lastState = null;
                return;
            }
        }

        /// <summary>
        /// Takes the keyboard for the window; when another application holds it, its data is left
        /// to that consumer. Called under the device lock.
        /// </summary>
        /// <returns>The client that gets the keyboard's data.</returns>
        private ClientType AcquireKeyboard()
        {
            try
            {
                m_keyboardDevice.SetCooperativeLevel(m_window, CooperativeLevelFlags.NonExclusive | CooperativeLevelFlags.Background);
                m_keyboardDevice.Acquire();
                return ClientType.Review;
            }
            catch (Exception)
            {
                return ClientType.Any;
            }
        }

        /// <summary>
        /// Raised outside the device lock, as listeners read this handler's properties.
        /// </summary>

        private void SetClientReceivingData(ClientType client)
        {
            if (m_clientReceivingData == client)
            {
                return;
            }
            m_clientReceivingData = client;
            EventHandler<ClientReceivingDataChanged> handler = OnClientReceivingDataChange;
            if (handler != null)
            {
                handler(this, new ClientReceivingDataChanged { Client = client });
            }
        }

        private void RaiseConnectionState(ConnectionState state)
        {
            EventHandler<USBKeyboardConnectionStateChanged> handler = OnUSBKeyboardConnectionStateChange;
            if (handler != null)
            {
                handler(this, new USBKeyboardConnectionStateChanged { State = state });
            }
        }

        private void CaptureThread()
        {
            int pollsWaiting = 0;
            while (!m_stopThread)
            {
                Thread.Sleep(PollInterval);
                USBKeyboardState changed = null;
                bool connected = false;
                bool disconnected = false;
                ClientType client = m_clientReceivingData;
                lock (m_deviceLock)
                {
                    if (m_keyboardDevice == null || client == ClientType.Any)
                    {
                        // Without a keyboard, or with one another consumer holds, look again about
                        // once a second.
                        if (++pollsWaiting < ReconnectPolls)
                        {
                            continue;
                        }
                        pollsWaiting = 0;
                        if (m_keyboardDevice != null)
                        {
                            client = AcquireKeyboard();
                        }
                        else
                        {
                            try
                            {
                                OpenConfiguredKeyboard();
                            }
                            catch (Exception)
                            {
                                m_keyboardDevice = null;
                            }
                            if (m_keyboardDevice == null)
                            {
                                continue;
                            }
                            client = AcquireKeyboard();
                            connected = true;
                        }
                    }
                    else
                    {
                        try
                        {
                            JoystickState js = m_keyboardDevice.CurrentJoystickState;
                            USBKeyboardState state = CreateState(m_mapping, js.X, js.Y, js.Z, js.GetButtons());
                            if (!state.Equals(m_lastState))
                            {
                                m_lastState = state;
                                changed = new USBKeyboardState(state);
                            }
                        }
                        catch (Exception)
                        {
                            // The keyboard can no longer be read: it was removed.
                            m_keyboardDevice = null;
                            m_lastState = null;
                            disconnected = true;
                        }
                    }
                }

                if (connected)
                {
                    RaiseConnectionState(ConnectionState.Connect);
                }
                SetClientReceivingData(client);
                if (disconnected)
                {
                    RaiseConnectionState(ConnectionState.Disconnect);
                }
                if (changed != null)
                {
                    EventHandler<USBKeyboardStateChanged> handler = OnUSBKeyboardStateChange_Review;
                    if (handler != null)
                    {
                        handler(this, new USBKeyboardStateChanged { KeyboardState = changed });
                    }
                }
            }
        }
    }
}
