// Stand-in for Microsoft.DirectX.DirectInput, written from its callers, 015's KeyboardConfigurator
// (a USB keyboard/joystick set-up window) and USBKeyboardHandler (which reads the keyboard in the
// client). DirectInput is a device layer and this machine has no joystick, so the stand-in plays
// one attached game-control device, a joystick, when the environment variable
// SYRAVEX_DIRECTINPUT_DEVICE names its state file, for as long as that file exists:
//
//     export SYRAVEX_DIRECTINPUT_DEVICE=/tmp/usbkeyboard.state
//
// Its product name is "StandInJoystick" and its sub-type 2 (a standard joystick), so the
// configurator's file for it is "StandInJoystick_Type2.xml". The state file is plain text, read
// again on each read of the joystick's state, one "name=value" a line ('#' starts a comment):
//
//     buttons=3,10     # the pressed buttons, by number from 0 (none: empty or no line)
//     x=32767          # the X, Y and Z axes' absolute positions (0 when the line is missing)
//     y=32767
//     z=32767
//
// Write the file whole (a new file renamed over it): a half-written file is read as it stands.
// With its file removed, or a line that is none of these, the state read fails, as a removed
// joystick's does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Microsoft.DirectX.DirectInput
{
    /// <summary>
    /// Class of device to enumerate.
    /// </summary>
    public enum DeviceClass
    {
        /// <summary>Joysticks, game pads and other game controllers.</summary>
        GameControl = 4,
    }

    /// <summary>
    /// Filters for device enumeration.
    /// </summary>
    [Flags]
    public enum EnumDevicesFlags
    {
        /// <summary>Only devices that are attached now.</summary>
        AttachedOnly = 1,
    }

    /// <summary>
    /// Kind of an enumerated device.
    /// </summary>
    public enum DeviceType
    {
        /// <summary>A joystick.</summary>
        Joystick = 20,
    }

    /// <summary>
    /// How an application shares a device with other applications.
    /// </summary>
    [Flags]
    public enum CooperativeLevelFlags
    {
        /// <summary>Other applications may use the device too.</summary>
        NonExclusive = 2,
        /// <summary>The device may be read while the window is in the background.</summary>
        Background = 8,
    }

    /// <summary>
    /// Description of one attached device, as enumeration reports it.
    /// </summary>
    public class DeviceInstance
    {
        /// <summary>Gets the identifier of this device instance.</summary>
        public Guid InstanceGuid { get; internal set; }

        /// <summary>Gets the name of this device instance.</summary>
        public string InstanceName { get; internal set; }

        /// <summary>Gets the product name.</summary>
        public string ProductName { get; internal set; }

        /// <summary>Gets the kind of device.</summary>
        public DeviceType DeviceType { get; internal set; }

        /// <summary>Gets the device's sub-type.</summary>
        public int DeviceSubType { get; internal set; }

        /// <summary>The file the stand-in reads this device's state from.</summary>
        internal string StateFile { get; set; }
    }

    /// <summary>
    /// Enumerates the input devices of this machine.
    /// </summary>
    public static class Manager
    {
        /// <summary>The environment variable that names the stand-in joystick's state file.</summary>
        internal const string DeviceVariable = "SYRAVEX_DIRECTINPUT_DEVICE";

        /// <summary>
        /// Lists the attached devices of the given class: the stand-in joystick while its state
        /// file (named by SYRAVEX_DIRECTINPUT_DEVICE) exists, else none.
        /// </summary>
        public static IEnumerable<DeviceInstance> GetDevices(DeviceClass deviceClass, EnumDevicesFlags flags)
        {
            string stateFile = Environment.GetEnvironmentVariable(DeviceVariable);
            if (deviceClass != DeviceClass.GameControl || string.IsNullOrEmpty(stateFile) || !File.Exists(stateFile))
            {
                return new DeviceInstance[0];
            }
            string fullPath = Path.GetFullPath(stateFile);
            Guid instance;
            using (MD5 md5 = MD5.Create())
            {
                instance = new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(fullPath)));
            }
            return new[]
            {
                new DeviceInstance
                {
                    InstanceGuid = instance,
                    InstanceName = "StandInJoystick",
                    ProductName = "StandInJoystick",
                    DeviceType = DeviceType.Joystick,
                    DeviceSubType = 2,
                    StateFile = fullPath,
                },
            };
        }
    }

    /// <summary>
    /// Device-wide settings.
    /// </summary>
    public class DeviceProperties
    {
        /// <summary>Gets or sets whether axes report absolute positions rather than movement.</summary>
        public bool AxisModeAbsolute { get; set; }
    }

    /// <summary>
    /// One sample of a joystick's axes and buttons.
    /// </summary>
    public struct JoystickState
    {
        /// <summary>Number of buttons a joystick state holds.</summary>
        private const int ButtonCount = 128;

        private byte[] m_Buttons;

        /// <summary>
        /// Reads a state written as the top of this file describes: pressed buttons read 0x80.
        /// </summary>
        /// <exception cref="FormatException">A line is not "name=value" of a known name.</exception>
        internal static JoystickState Parse(string[] lines)
        {
            JoystickState state = new JoystickState();
            state.m_Buttons = new byte[ButtonCount];
            foreach (string raw in lines)
            {
                string line = raw.Split('#')[0].Trim();
                if (line.Length == 0)
                {
                    continue;
                }
                int equals = line.IndexOf('=');
                if (equals < 0)
                {
                    throw new FormatException("Not a joystick state line: " + raw);
                }
                string value = line.Substring(equals + 1).Trim();
                switch (line.Substring(0, equals).Trim().ToLowerInvariant())
                {
                    case "x":
                        state.X = int.Parse(value, CultureInfo.InvariantCulture);
                        break;
                    case "y":
                        state.Y = int.Parse(value, CultureInfo.InvariantCulture);
                        break;
                    case "z":
                        state.Z = int.Parse(value, CultureInfo.InvariantCulture);
                        break;
                    case "buttons":
                        foreach (string button in value.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            state.m_Buttons[int.Parse(button, CultureInfo.InvariantCulture)] = 0x80;
                        }
                        break;
                    default:
                        throw new FormatException("Not a joystick state line: " + raw);
                }
            }
            return state;
        }

        /// <summary>Gets the X axis position.</summary>
        public int X { get; internal set; }

        /// <summary>Gets the Y axis position.</summary>
        public int Y { get; internal set; }

        /// <summary>Gets the Z axis position.</summary>
        public int Z { get; internal set; }

        /// <summary>
        /// Returns one byte per button; non-zero means pressed.
        /// </summary>
        public byte[] GetButtons()
        {
            return m_Buttons ?? new byte[0];
        }
    }

    /// <summary>
    /// An opened input device. Opening one looks the instance up among the attached devices (the
    /// stand-in joystick, when its state file is named and exists).
    /// </summary>
    public class Device
    {
        private readonly DeviceInstance m_Instance;
        private readonly DeviceProperties m_Properties = new DeviceProperties();
        private bool m_Acquired;

        /// <summary>
        /// Opens the attached device with the given instance identifier.
        /// </summary>
        /// <exception cref="InvalidOperationException">No attached device has that identifier.</exception>
        public Device(Guid instanceGuid)
        {
            foreach (DeviceInstance instance in Manager.GetDevices(DeviceClass.GameControl, EnumDevicesFlags.AttachedOnly))
            {
                if (instance.InstanceGuid == instanceGuid)
                {
                    m_Instance = instance;
                }
            }
            if (m_Instance == null)
            {
                throw new InvalidOperationException("No DirectInput device with instance " + instanceGuid + " is attached to this machine.");
            }
        }

        /// <summary>Gets the description of the opened device.</summary>
        public DeviceInstance DeviceInformation
        {
            get { return m_Instance; }
        }

        /// <summary>Gets the device-wide settings.</summary>
        public DeviceProperties Properties
        {
            get { return m_Properties; }
        }

        /// <summary>
        /// Sets how the device is shared with other applications for the given window.
        /// </summary>
        public void SetCooperativeLevel(IntPtr window, CooperativeLevelFlags flags)
        {
        }

        /// <summary>Starts reading the device.</summary>
        public void Acquire()
        {
            m_Acquired = true;
        }

        /// <summary>Stops reading the device.</summary>
        public void Unacquire()
        {
            m_Acquired = false;
        }

        /// <summary>
        /// Gets the current joystick sample.
        /// </summary>
        /// <exception cref="InvalidOperationException">The device is not acquired.</exception>
        public JoystickState CurrentJoystickState
        {
            get
            {
                if (!m_Acquired)
                {
                    throw new InvalidOperationException("The device is not acquired.");
                }
                if (!File.Exists(m_Instance.StateFile))
                {
                    throw new InvalidOperationException("The device " + m_Instance.InstanceName + " is no longer attached.");
                }
                return JoystickState.Parse(File.ReadAllLines(m_Instance.StateFile));
            }
        }
    }
}
