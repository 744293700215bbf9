/*
 * Declares a Trace method that takes a message, plus a read-only IsExtendedTracingEnabled flag.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
    public interface IExtendedTraceService
    {
        #region Methods
        void Trace(string message);
        bool IsExtendedTracingEnabled { get; }
        #endregion Methods
    }
}
