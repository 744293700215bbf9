using Syravex.VideoSolutions.Resources;

namespace Syravex.VideoSolutions.Business.Services.Common
{
    /// <summary>
    /// Sink for audit messages.
    /// </summary>
    public interface IAuditor
    {
        /// <summary>
        /// Writes Extended message into the audit log file
        /// </summary>
        /// <param name="msg">message to log information to audit</param>
        void Audit(ExtendedMessageInfo msg);
    }
}
