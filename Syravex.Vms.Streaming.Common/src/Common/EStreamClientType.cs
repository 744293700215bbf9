/*
 * Enumerates stream client kinds, from recorders and viewers to serial-port and metadata
 * consumers.
 */
namespace Syravex.Vms.Streaming.Common
{
    public enum EStreamClientType
    {
        Recorder = 0,
        Viewer = 1,
        VirtualMatrix = 2,
        SerialPort = 3,
        MetadataConsumer = 4,
        DirectshowFilterViewer = 5,
    }
}
