/*
 * Declares logging at a System.Diagnostics TraceLevel, with separate general and client message
 * methods. It also declares opening, deleting and zipping log files, and SaveDxdiag.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
    #region Using Directives

    using System.Diagnostics;

    #endregion Using Directives

    public interface ILoggerService
    {
        void LogMessage(string message, TraceLevel level );
        void LogClientMessage(string message, TraceLevel level);
        void OpenReviewLogFile();
        void OpenPlayerLogFile();
        void OpenPlayerDiagLogFile();
        void DeleteLogFiles();
        void ZipLogFiles();
        void SaveDxdiag();
    }
}
