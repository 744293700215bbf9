using System;
using System.Collections.Generic;

namespace Syravex.Vms.CameraAdaptorsSDK
{
    /// <summary>
    /// The kind of a property of a device entity, by name; two kinds of the same name are equal.
    /// </summary>
    [Serializable]
    public sealed class PropertyType : IEquatable<PropertyType>
    {
        /// <summary>The kind named <paramref name="name"/>.</summary>
        public PropertyType(string name)
        {
            Name = name;
        }

        /// <summary>The kind's name.</summary>
        public string Name { get; private set; }

        /// <inheritdoc/>
        public bool Equals(PropertyType other)
        {
            return other != null && other.Name == Name;
        }

        /// <inheritdoc/>
        public override bool Equals(object obj)
        {
            return Equals(obj as PropertyType);
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            return Name.GetHashCode();
        }

        /// <inheritdoc/>
        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// A property of a device entity: its kind and value.
    /// </summary>
    [Serializable]
    public abstract class Property
    {
        /// <summary>A property of the kind <paramref name="type"/>.</summary>
        protected Property(PropertyType type)
        {
            Type = type;
        }

        /// <summary>The property's kind.</summary>
        public PropertyType Type { get; private set; }

        /// <summary>The property's value, as a <typeparamref name="T"/>.</summary>
        public T GetValue<T>()
        {
            return (T)Value;
        }

        /// <summary>The property's value.</summary>
        public abstract object Value { get; }
    }

    /// <summary>
    /// A property whose value is a <typeparamref name="T"/>.
    /// </summary>
    [Serializable]
    public class Property<T> : Property
    {
        private readonly T m_value;

        /// <summary>The property of kind <paramref name="type"/> holding <paramref name="value"/>.</summary>
        public Property(PropertyType type, T value)
            : base(type)
        {
            m_value = value;
        }

        /// <inheritdoc/>
        public override object Value
        {
            get { return m_value; }
        }
    }

    /// <summary>
    /// What a property of a device entity may hold: its least value and, for a property with a
    /// set of values, those values.
    /// </summary>
    [Serializable]
    public class PropertyDefinition
    {
        /// <summary>The property's kind.</summary>
        public PropertyType Type { get; set; }

        /// <summary>The least value; null when there is none.</summary>
        public object MinValue { get; set; }

        /// <summary>The values the property may hold; empty when any value may be held.</summary>
        public List<object> AllowedValues { get; set; } = new List<object>();
    }

    /// <summary>
    /// A part of a device that has properties.
    /// </summary>
    public interface IEntity
    {
        /// <summary>What each of the entity's properties may hold.</summary>
        Dictionary<PropertyType, PropertyDefinition> GetPropertyDefinitions();
    }

    /// <summary>
    /// A PTZ capability of a device, by name; two capabilities of the same name are equal.
    /// </summary>
    [Serializable]
    public sealed class PtzCapability : IEquatable<PtzCapability>
    {
        /// <summary>The capability named <paramref name="name"/>.</summary>
        public PtzCapability(string name)
        {
            Name = name;
        }

        /// <summary>The capability's name.</summary>
        public string Name { get; private set; }

        /// <inheritdoc/>
        public bool Equals(PtzCapability other)
        {
            return other != null && other.Name == Name;
        }

        /// <inheritdoc/>
        public override bool Equals(object obj)
        {
            return Equals(obj as PtzCapability);
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            return Name.GetHashCode();
        }
    }
}

namespace Syravex.Vms.CameraAdaptorsSDK.Video
{
    using System.Collections.Generic;

    /// <summary>A video encoder of a video input.</summary>
    public interface IVideoEncoder : IEntity
    {
    }

    /// <summary>A video input of a device, with its encoders.</summary>
    public interface IVideoInput : IEntity
    {
        /// <summary>The input's encoders.</summary>
        IEnumerable<IVideoEncoder> Encoders { get; }
    }
}

namespace Syravex.Vms.CameraAdaptorsSDK.InputOutput
{
    /// <summary>An input relay (dry contact) of a device.</summary>
    public interface IInputRelay : IEntity
    {
    }

    /// <summary>An output relay of a device.</summary>
    public interface IOutputRelay : IEntity
    {
    }

    /// <summary>A serial port of a device.</summary>
    public interface ISerialPort : IEntity
    {
    }
}

namespace Syravex.Vms.CameraAdaptorsSDK.Device
{
    using System.Collections.Generic;
    using Syravex.Vms.CameraAdaptorsSDK.InputOutput;
    using Syravex.Vms.CameraAdaptorsSDK.Video;

    /// <summary>What a device says of itself.</summary>
    public interface IDeviceDetails
    {
        /// <summary>Its maker.</summary>
        string Manufacturer { get; }
        /// <summary>The brand it is sold under.</summary>
        string Brand { get; }
        /// <summary>Its model.</summary>
        string Model { get; }
        /// <summary>Its network card's MAC address.</summary>
        string MacAddress { get; }
        /// <summary>Its firmware version.</summary>
        string FirmwareVersion { get; }
    }

    /// <summary>A device an adaptor drives: its details and its inputs and outputs.</summary>
    public interface IDevice : IEntity
    {
        /// <summary>What the device says of itself.</summary>
        IDeviceDetails Details { get; }
        /// <summary>Its video inputs.</summary>
        IEnumerable<IVideoInput> VideoInputs { get; }
        /// <summary>Its input relays.</summary>
        IEnumerable<IInputRelay> InputRelays { get; }
        /// <summary>Its output relays.</summary>
        IEnumerable<IOutputRelay> OutputRelays { get; }
        /// <summary>Its serial ports.</summary>
        IEnumerable<ISerialPort> SerialPorts { get; }
    }
}
