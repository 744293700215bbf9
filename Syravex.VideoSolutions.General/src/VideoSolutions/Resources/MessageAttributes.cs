using System;

namespace Syravex.VideoSolutions.Resources
{
    /// <summary>
    /// Marks an interface whose properties are messages of this assembly.
    /// </summary>
    [AttributeUsage(AttributeTargets.Interface, Inherited = false)]
    public sealed class MessageInterfaceInternalAttribute : Attribute
    {
    }

    /// <summary>
    /// The text a message property gives when no localised text is found for it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Method, Inherited = false)]
    public sealed class DefaultMessageAttribute : Attribute
    {
        private readonly string m_message;

        /// <summary>
        /// Sets the default text (a composite format string).
        /// </summary>
        public DefaultMessageAttribute(string message)
        {
            if (message == null) throw new ArgumentNullException("message");
            m_message = message;
        }

        /// <summary>The default text.</summary>
        public string Message { get { return m_message; } }
    }

    /// <summary>
    /// A message whose text is a composite format string, filled with <see cref="Format"/>.
    /// </summary>
    [Serializable]
    public class MessageString
    {
        private readonly string m_message;

        /// <summary>
        /// Wraps the message text.
        /// </summary>
        protected internal MessageString(string message)
        {
            if (string.IsNullOrEmpty(message)) throw new ArgumentException("The message argument cannot be empty.", "message");
            m_message = message;
        }

        /// <summary>The text as written, with its placeholders unfilled.</summary>
        public string Message
        {
            get { return m_message; }
        }

        /// <summary>The text with its placeholders filled from <paramref name="args"/>.</summary>
        public string Format(params object[] args)
        {
            return string.Format(m_message, args);
        }

        /// <summary>The text as written, where a message without placeholders is passed as a string.</summary>
        public static implicit operator string(MessageString message)
        {
            return message == null ? null : message.m_message;
        }

        /// <summary>The text as written.</summary>
        public override string ToString()
        {
            return m_message;
        }
    }
}
