namespace Syravex.CommonFoundation.LogUtil
{
    /// <summary>
    /// The severity of a message handed to a message logger.
    /// </summary>
    public enum MessageSeverity
    {
        Trace = 0,
        Debug = 1,
        Information = 2,
        Info = Information,
        Audit = 3,
        Warning = 4,
        Error = 5,
    }

    /// <summary>
    /// Gives the text of a message; called only when the message is written.
    /// </summary>
    public delegate string MessageProviderDelegate();
}

namespace Syravex.CommonFoundation.LogUtil
{
    /// <summary>
    /// The video components' trace (the adaptor configuration names it as Trace).
    /// </summary>
    public static class VideoTrace
    {
    }
}
