using System;

namespace Syravex.VideoSolutions
{
    /// <summary>
    /// The details of an error that a service reports along with its own message (such as a
    /// channel's error, <c>ChannelErrorInfo</c>).
    /// </summary>
    [Serializable]
    public class ErrorInfo
    {
    }
}
