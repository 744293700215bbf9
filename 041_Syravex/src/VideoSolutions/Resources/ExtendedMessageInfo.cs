using System;

namespace Syravex.VideoSolutions.Resources
{
    /// <summary>
    /// A formatted message handed to an auditor to be written into the audit log.
    /// </summary>
    [Serializable]
    public class ExtendedMessageInfo
    {
    }
}
