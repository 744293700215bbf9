using System;

using Syravex.VideoSolutions.Diagnostics.ExceptionHandling;
using Syravex.VideoSolutions.Helpers;

namespace Syravex.VideoSolutions
{
  /// <summary>
  /// Represents functionality for the return command.
  /// </summary>
  public class ReturnCommandMessage : CommandMessage
  {
    internal const string ReturnCommandMessageId = "ReturnCommandMessage";
    private readonly bool m_result;

    /// <summary>
    /// Creates a new return command.
    /// </summary>
    /// <param name="args">The paramters of the return command.</param>
    /// <exception cref="ArgumentException">Thrown when the args parameter does not hold exactly one item, or the data is invalid for a return command.</exception>
    public ReturnCommandMessage(string[] args) : base(ReturnCommandMessageId, args)
    {
      // Exactly one argument is required, and it must parse as a bool; anything else is an
      // ArgumentException.
      if (args.Length != 1) throw new ArgumentException("Thre must have one argument in the argument list for a valid return command.", "args");

      try { this.m_result = bool.Parse(args[0]); }
      catch (Exception e) { throw new ArgumentException("Tha argument list contains invalid data.", "args", e); }
    }
    /// <summary>
    /// Gets the return command.
    /// </summary>
    public ReturnCommand Result
    {
      get { return (this.m_result) ? ReturnCommand.Succeeded : ReturnCommand.Failed; }
    }

    /// <summary>
    /// Builds a byte array representing the return command.
    /// </summary>
    /// <param name="cmd">The return command.</param>
    /// <returns>Returns a byte array representing the return command.</returns>
    public static byte[] GetCommandData(ReturnCommand cmd)
    {
      // Every value other than Succeeded is sent as "False".
      bool isSuccess = (cmd == ReturnCommand.Succeeded) ? true : false;

      // The single argument is bool.ToString(), "True" or "False", which bool.Parse in the
      // constructor reads back.
      return CommandMessage.BuildCommand(ReturnCommandMessage.ReturnCommandMessageId, new string[] { isSuccess.ToString() });
    }
  }
}
