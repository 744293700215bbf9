/*
 * Read-only monitor details: id, label, GUID, associated speaker, and whether a decoder service
 * was found.
 */
namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    public interface IMonitorInfo
    {
        int    Id      { get; }
        string Label   { get; }
        System.Guid MonitorGuid { get; }
        string AssociatedSpeaker { get; }

        bool DecoderServiceFound { get; }
    }
}
