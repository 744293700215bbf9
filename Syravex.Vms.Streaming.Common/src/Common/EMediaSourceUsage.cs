/*
 * Enumerates media source uses: recording, viewing, their dual variants, and live with
 * intelligence.
 */
namespace Syravex.Vms.Streaming.Common
{
    public enum EMediaSourceUsage
    {
        RecordingAndViewing = 0,
        Recording = 1,
        DualRecordingAndViewing = 2,
        DualRecording = 3,
        Viewing = 4,
        LiveAndIntelligence = 5,
    }
}
