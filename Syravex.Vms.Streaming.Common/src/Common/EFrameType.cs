/*
 * Classifies video frames as I, P or B, with Unknown as the fallback.
 */
namespace Syravex.Vms.Streaming.Common
{
    public enum EFrameType
    {
        IFrame = 0,
        PFrame = 1,
        BFrame = 2,
        Unknown = 3,
    }
}
