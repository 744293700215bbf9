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

        /// <summary>The property's name.</summary>
        public string Name { get; private set; }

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
