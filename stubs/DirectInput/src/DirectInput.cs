// Stand-in for Microsoft.DirectX.DirectInput, written from its one caller, 015's
// KeyboardConfigurator (a USB keyboard/joystick set-up window). DirectInput is a device layer;
// this machine has no DirectInput and no joystick, so Manager enumerates no device and a Device
// cannot be opened. The rest is the surface the caller compiles against.
using System;
using System.Collections.Generic;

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
    }

    /// <summary>
    /// Enumerates the input devices of this machine.
    /// </summary>
    public static class Manager
    {
        /// <summary>
        /// Lists the devices of the given class. This machine has no DirectInput device, so the
        /// list is always empty.
        /// </summary>
        public static IEnumerable<DeviceInstance> GetDevices(DeviceClass deviceClass, EnumDevicesFlags flags)
        {
            return new DeviceInstance[0];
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
        private byte[] m_Buttons;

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
    /// An opened input device. Opening one looks the instance up among the attached devices; none
    /// is attached on this machine, so the constructor always refuses.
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
                return new JoystickState();
            }
        }
    }
}
