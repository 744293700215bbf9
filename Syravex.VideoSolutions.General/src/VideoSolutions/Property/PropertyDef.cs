using System;
using System.Collections;

namespace Syravex.VideoSolutions.Property
{
    /// <summary>What a property of a bag may hold: its range, or the entries it is chosen from.</summary>
    [Serializable]
    public class PropertyDef
    {
        /// <summary>A definition of the property of that name.</summary>
        public PropertyDef(string name)
        {
            Name = name;
        }

        /// <summary>
        /// A definition of the property of that name, with how it is shown: its type (and the
        /// type's full name), title, description, whether it is read-only, its default value as
        /// text, whether it is shown, and its category.
        /// </summary>
        public PropertyDef(string typeName, string name, string displayName, Type type, string description,
            bool readOnly, string defaultValue, bool browsable, string category)
            : this(name)
        {
            TypeName = typeName;
            DisplayName = displayName;
            Type = type;
            Description = description;
            ReadOnly = readOnly;
            DefaultValue = defaultValue;
            Browsable = browsable;
            Category = category;
        }

        /// <summary>The property's name.</summary>
        public string Name { get; private set; }

        /// <summary>The full name of the value's type.</summary>
        public string TypeName { get; private set; }

        /// <summary>The title it is shown under.</summary>
        public string DisplayName { get; private set; }

        /// <summary>The value's type.</summary>
        public Type Type { get; private set; }

        /// <summary>What it is.</summary>
        public string Description { get; private set; }

        /// <summary>True when it is shown but not changed.</summary>
        public bool ReadOnly { get; private set; }

        /// <summary>The default value, as text.</summary>
        public string DefaultValue { get; private set; }

        /// <summary>True when it is shown.</summary>
        public bool Browsable { get; private set; }

        /// <summary>The category it is shown in.</summary>
        public string Category { get; private set; }

        /// <summary>The least value, as text, or null.</summary>
        public string MinValue { get; set; }

        /// <summary>True when the value is one of <see cref="EnumEntries"/>.</summary>
        public bool Enumerable { get; set; }

        /// <summary>The <see cref="EnumEntry"/>s the value is chosen from.</summary>
        public ArrayList EnumEntries { get; set; } = new ArrayList();
    }

    /// <summary>One value a property may be given, with the text it is shown as.</summary>
    [Serializable]
    public class EnumEntry
    {
        /// <summary>An entry.</summary>
        public EnumEntry(string name, string value)
        {
            Name = name;
            Value = value;
        }

        /// <summary>The text shown.</summary>
        public string Name { get; private set; }

        /// <summary>The value stored.</summary>
        public string Value { get; private set; }
    }
}
