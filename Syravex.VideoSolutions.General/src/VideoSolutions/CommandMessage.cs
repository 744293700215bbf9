using System;
using System.Text;

namespace Syravex.VideoSolutions
{
    /// <summary>
    /// The outcome a return command reports.
    /// </summary>
    public enum ReturnCommand
    {
        /// <summary>The command succeeded.</summary>
        Succeeded,
        /// <summary>The command failed.</summary>
        Failed,
    }

    /// <summary>
    /// A command passed between processes as bytes: its id and its arguments.
    /// </summary>
    public abstract class CommandMessage
    {
        /// <summary>
        /// A command of the id given, with its arguments.
        /// </summary>
        protected CommandMessage(string id, string[] args)
        {
            if (args == null) throw new ArgumentNullException("args");
            Id = id;
            Args = args;
        }

        /// <summary>The id of the command.</summary>
        public string Id { get; }

        /// <summary>The arguments of the command.</summary>
        public string[] Args { get; }

        /// <summary>
        /// The bytes of a command: UTF-8 text, the id and then each argument on a line of its own.
        /// </summary>
        public static byte[] BuildCommand(string id, string[] args)
        {
            StringBuilder text = new StringBuilder(id);
            foreach (string arg in args)
                text.Append('\n').Append(arg);
            return Encoding.UTF8.GetBytes(text.ToString());
        }
    }
}
