using System;
using Syravex.VideoSolutions.Property;
using c = Syravex.Vms.CameraAdaptorsSDK;

namespace Syravex.Vms.DeviceManagement.Adaptors.Helpers.PropertyConverters
{
    /// <summary>
    /// Converts a property from one side (the camera toolkit or the platform) to the other.
    /// </summary>
    internal class PropertyConverter<TFrom, TTo>
    {
        /// <summary>The conversion.</summary>
        public Func<TFrom, TTo> Convert { get; set; }
    }

    /// <summary>
    /// Converts what a toolkit property may hold to the platform's definition of the property.
    /// </summary>
    internal abstract class PropertyDefinitionConverter
    {
        /// <summary>The platform's definition of the property <paramref name="definition"/> describes.</summary>
        public abstract PropertyDef Convert(c.PropertyDefinition definition);
    }

    /// <summary>
    /// Converts the definition of a toolkit property holding <typeparamref name="T1"/> values to
    /// the platform property <see cref="PropertyDefId"/> holding <typeparamref name="T2"/> values:
    /// its least value and its allowed values go through the value conversion.
    /// </summary>
    internal class PropertyDefinitionConverter<T1, T2> : PropertyDefinitionConverter
    {
        private readonly Func<T1, T2> m_convertValue;
        private readonly PropertyDefId m_nextivaProperty;

        /// <summary>A converter to <paramref name="nextivaProperty"/> with the value conversion <paramref name="convertValue"/>.</summary>
        public PropertyDefinitionConverter(Func<T1, T2> convertValue, PropertyDefId nextivaProperty)
        {
            m_convertValue = convertValue;
            m_nextivaProperty = nextivaProperty;
        }

        /// <inheritdoc/>
        public override PropertyDef Convert(c.PropertyDefinition definition)
        {
            PropertyDef def = new PropertyDef(m_nextivaProperty);
            if (definition.MinValue != null)
            {
                def.MinValue = System.Convert.ToString(m_convertValue((T1)definition.MinValue));
            }
            def.Enumerable = definition.AllowedValues.Count > 0;
            foreach (object allowed in definition.AllowedValues)
            {
                string value = System.Convert.ToString(m_convertValue((T1)allowed));
                def.EnumEntries.Add(new EnumEntry(value, value));
            }
            return def;
        }
    }
}
