using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Reflection;

namespace Syravex.Video.Data.DataAccess.DataTransferObjects
{
    /// <summary>
    /// The mapped properties of a DTO type, read once from its <see cref="DTOFieldAttribute"/>s.
    /// </summary>
    public static class DTOSchema<T> where T : DTO
    {
        private static readonly IDictionary<string, DTOProperty<T>> s_properties = CreateProperties();

        /// <summary>
        /// The mapped properties by property name.
        /// </summary>
        public static IDictionary<string, DTOProperty<T>> Properties
        {
            get { return s_properties; }
        }

        /// <summary>
        /// The table the DTO is read from, or null when the type names none.
        /// </summary>
        public static string TableName
        {
            get { return DTOTypeSchema.Get(typeof(T)).TableName; }
        }

        private static IDictionary<string, DTOProperty<T>> CreateProperties()
        {
            Dictionary<string, DTOProperty<T>> properties = new Dictionary<string, DTOProperty<T>>();
            foreach (DTOField field in DTOTypeSchema.Get(typeof(T)).Fields)
            {
                properties.Add(field.Property.Name, new DTOProperty<T>(field));
            }
            return new ReadOnlyDictionary<string, DTOProperty<T>>(properties);
        }
    }

    /// <summary>
    /// One mapped property of the DTO type <typeparamref name="T"/>.
    /// </summary>
    public sealed class DTOProperty<T> where T : DTO
    {
        private readonly DTOField m_field;

        internal DTOProperty(DTOField field)
        {
            m_field = field;
        }

        /// <summary>The property name.</summary>
        public string Name
        {
            get { return m_field.Property.Name; }
        }

        /// <summary>The column it is read from.</summary>
        public string ColumnName
        {
            get { return m_field.ColumnName; }
        }
    }

    /// <summary>
    /// A property mapped to a column.
    /// </summary>
    internal sealed class DTOField
    {
        public DTOField(PropertyInfo property, DTOFieldAttribute attribute)
        {
            Property = property;
            ColumnName = attribute.ColumnName;
            IsKey = attribute.IsKey;
        }

        public PropertyInfo Property { get; private set; }

        public string ColumnName { get; private set; }

        public bool IsKey { get; private set; }

        /// <summary>
        /// Sets the property from a column value: DBNull gives null (the default for a value
        /// type), other values are converted to the property's type.
        /// </summary>
        public void SetValue(DTO dto, object value)
        {
            Type type = Property.PropertyType;
            Type underlying = Nullable.GetUnderlyingType(type) ?? type;

            if (value == null || value is DBNull)
            {
                value = type.IsValueType && underlying == type ? Activator.CreateInstance(type) : null;
            }
            else if (!underlying.IsInstanceOfType(value))
            {
                value = underlying.IsEnum
                    ? Enum.ToObject(underlying, value)
                    : Convert.ChangeType(value, underlying, CultureInfo.InvariantCulture);
            }

            Property.SetValue(dto, value, null);
        }
    }

    /// <summary>
    /// The mapping of one DTO type, built once per type.
    /// </summary>
    internal sealed class DTOTypeSchema
    {
        private static readonly Dictionary<Type, DTOTypeSchema> s_schemas = new Dictionary<Type, DTOTypeSchema>();

        private DTOTypeSchema(Type type)
        {
            List<DTOField> fields = new List<DTOField>();
            List<DTOField> keys = new List<DTOField>();

            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                DTOFieldAttribute attribute = (DTOFieldAttribute)Attribute.GetCustomAttribute(property, typeof(DTOFieldAttribute), true);
                if (attribute != null)
                {
                    DTOField field = new DTOField(property, attribute);
                    fields.Add(field);
                    if (field.IsKey)
                    {
                        keys.Add(field);
                    }
                }
            }

            DTOTableAttribute table = (DTOTableAttribute)Attribute.GetCustomAttribute(type, typeof(DTOTableAttribute), true);

            TableName = table != null ? table.TableName : null;
            Fields = fields.AsReadOnly();
            Keys = keys.Count > 0 ? keys.AsReadOnly() : Fields;
        }

        public string TableName { get; private set; }

        public IList<DTOField> Fields { get; private set; }

        /// <summary>The key fields, or every field when none is marked as key.</summary>
        public IList<DTOField> Keys { get; private set; }

        public static DTOTypeSchema Get(Type type)
        {
            lock (s_schemas)
            {
                DTOTypeSchema schema;
                if (!s_schemas.TryGetValue(type, out schema))
                {
                    schema = new DTOTypeSchema(type);
                    s_schemas.Add(type, schema);
                }
                return schema;
            }
        }
    }
}
