using System;

namespace Syravex.MelroVex.Resources
{
    /// <summary>
    /// Marks a public interface whose properties are messages (texts with DefaultMessage,
    /// ResourceKey and LogLevel on each).
    /// </summary>
    [AttributeUsage(AttributeTargets.Interface, Inherited = false)]
    public sealed class MessageInterfaceAttribute : Attribute
    {
    }

    /// <summary>
    /// Names the localized text of a message property as "AssemblyName!Key".
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false)]
    public sealed class ResourceKeyAttribute : Attribute
    {
        private readonly string m_key;

        /// <summary>
        /// Sets the resource key, "AssemblyName!Key".
        /// </summary>
        public ResourceKeyAttribute(string key)
        {
            m_key = key;
        }

        /// <summary>The resource key as written.</summary>
        public string Key
        {
            get { return m_key; }
        }
    }

    /// <summary>
    /// The log level a message property is written at (e.g. "AUDIT").
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false)]
    public sealed class LogLevelAttribute : Attribute
    {
        private readonly string m_level;

        /// <summary>
        /// Sets the level's name.
        /// </summary>
        public LogLevelAttribute(string level)
        {
            m_level = level;
        }

        /// <summary>The level's name.</summary>
        public string Level
        {
            get { return m_level; }
        }
    }
}
