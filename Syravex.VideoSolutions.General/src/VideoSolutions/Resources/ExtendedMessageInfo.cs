using System;

namespace Syravex.VideoSolutions.Resources
{
    /// <summary>
    /// A formatted message handed to an auditor to be written into the audit log.
    /// </summary>
    [Serializable]
    public class ExtendedMessageInfo
    {
        /// <summary>The message <paramref name="message"/>.</summary>
        public ExtendedMessageInfo(string message)
        {
            Message = message;
        }

        /// <summary>The message's text.</summary>
        public string Message { get; private set; }

        /// <summary>The formatted text as a message.</summary>
        public static implicit operator ExtendedMessageInfo(string message)
        {
            return message == null ? null : new ExtendedMessageInfo(message);
        }

        /// <summary>A message without placeholders, as written.</summary>
        public static implicit operator ExtendedMessageInfo(MessageString message)
        {
            return message == null ? null : new ExtendedMessageInfo(message.Message);
        }

        /// <summary>The message's text.</summary>
        public override string ToString()
        {
            return Message;
        }
    }
}
