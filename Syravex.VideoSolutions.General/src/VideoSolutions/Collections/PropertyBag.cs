using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;

namespace Syravex.VideoSolutions.Collections
{
    /// <summary>
    /// Named values (a value may itself be a bag) that remembers which names changed since
    /// <see cref="ResetDirtyProperties"/>. A missing name reads as null.
    /// </summary>
    [Serializable]
    public partial class PropertyBag : Hashtable
    {
        [NonSerialized]
        private Hashtable m_dirtyProperties = new Hashtable();

        private Hashtable m_descriptions;

        /// <summary>The bag an editor is working on, if any.</summary>
        public static PropertyBag EditorBag { get; set; }

        /// <summary>An empty bag.</summary>
        public PropertyBag()
        {
        }

        /// <summary>Serialization constructor.</summary>
        protected PropertyBag(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>The names changed since the last <see cref="ResetDirtyProperties"/>.</summary>
        public ICollection DirtyProperties
        {
            get { return Dirty.Keys; }
        }

        private Hashtable Dirty
        {
            get { return m_dirtyProperties ?? (m_dirtyProperties = new Hashtable()); }
        }

        /// <summary>Forgets which names changed.</summary>
        public void ResetDirtyProperties()
        {
            Dirty.Clear();
        }

        /// <summary>Adds a name that is not in the bag yet; marks it changed.</summary>
        public override void Add(object key, object value)
        {
            base.Add(key, value);
            Dirty[key] = true;
        }

        /// <summary>The value of a name (null when missing); setting marks it changed.</summary>
        public override object this[object key]
        {
            get { return base[key]; }
            set
            {
                base[key] = value;
                Dirty[key] = true;
            }
        }

        /// <summary>Removes a name; marks it changed when it was there.</summary>
        public override void Remove(object key)
        {
            if (ContainsKey(key)) Dirty[key] = true;
            base.Remove(key);
        }

        /// <summary>
        /// Sets a diagnostic value (a count, a time, a state) under <paramref name="name"/>, with the
        /// text that explains it; <see cref="Dump"/> shows the text beside the value.
        /// </summary>
        public void SetDiagnosticValue(string name, object value, string description)
        {
            this[name] = value;
            if (m_descriptions == null) m_descriptions = new Hashtable();
            m_descriptions[name] = description;
        }

        /// <summary>The entry of <paramref name="key"/>, or null when the name is missing.</summary>
        public PropertyEntry GetPropertyEntry(string key)
        {
            return ContainsKey(key) ? new PropertyEntry(this, key) : null;
        }

        /// <summary>
        /// A deep copy made by serializing the bag (so values must be serializable); nested bags are
        /// copied too, so editing the copy leaves this bag alone. The changed names are kept.
        /// </summary>
        public override object Clone()
        {
            BinaryFormatter formatter = new BinaryFormatter();
            using (MemoryStream stream = new MemoryStream())
            {
                formatter.Serialize(stream, this);
                stream.Position = 0;
                PropertyBag clone = (PropertyBag)formatter.Deserialize(stream);
                clone.m_dirtyProperties = new Hashtable(Dirty);
                clone.m_descriptions = m_descriptions == null ? null : new Hashtable(m_descriptions);
                return clone;
            }
        }

        /// <summary>
        /// Copies every value of <paramref name="source"/> into <paramref name="target"/>; where both
        /// hold a bag under the same name, the two bags are merged the same way. Returns the merged
        /// bag (a copy of <paramref name="source"/> when <paramref name="target"/> is null).
        /// </summary>
        public static PropertyBag FullMerge(PropertyBag target, PropertyBag source)
        {
            if (source == null) return target;
            if (target == null) return (PropertyBag)source.Clone();

            foreach (DictionaryEntry entry in source)
            {
                PropertyBag targetNested = target[entry.Key] as PropertyBag;
                PropertyBag sourceNested = entry.Value as PropertyBag;
                if (targetNested != null && sourceNested != null)
                    FullMerge(targetNested, sourceNested);
                else
                    target[entry.Key] = sourceNested != null ? sourceNested.Clone() : entry.Value;
            }
            return target;
        }

        /// <summary>
        /// Writes one "name = value" line per name, sorted by name; a nested bag's lines follow its
        /// name, indented two more spaces.
        /// </summary>
        public void Dump(StringBuilder output, string indent)
        {
            List<string> names = new List<string>();
            Dictionary<string, object> byName = new Dictionary<string, object>();
            foreach (DictionaryEntry entry in this)
            {
                string name = Convert.ToString(entry.Key);
                names.Add(name);
                byName[name] = entry.Value;
            }
            names.Sort(StringComparer.Ordinal);

            foreach (string name in names)
            {
                PropertyBag nested = byName[name] as PropertyBag;
                if (nested != null)
                {
                    output.Append(indent).Append(name).AppendLine(":");
                    nested.Dump(output, indent + "  ");
                }
                else
                {
                    object value = byName[name];
                    output.Append(indent).Append(name).Append(" = ").Append(value == null ? "null" : value.ToString());
                    string description = m_descriptions == null ? null : m_descriptions[name] as string;
                    if (!string.IsNullOrEmpty(description)) output.Append("  (").Append(description).Append(")");
                    output.AppendLine();
                }
            }
        }
    }

    /// <summary>
    /// One name of a <see cref="PropertyBag"/>; its value reads and writes the bag.
    /// </summary>
    public class PropertyEntry
    {
        private readonly PropertyBag m_bag;
        private readonly string m_key;

        internal PropertyEntry(PropertyBag bag, string key)
        {
            m_bag = bag;
            m_key = key;
        }

        /// <summary>The name.</summary>
        public string Key { get { return m_key; } }

        /// <summary>The value in the bag.</summary>
        public object Value
        {
            get { return m_bag[m_key]; }
            set { m_bag[m_key] = value; }
        }
    }
}
