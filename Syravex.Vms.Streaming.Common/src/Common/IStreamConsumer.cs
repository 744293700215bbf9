/*
 * Raises FrameReceived for each delivered frame and reports a peak inter-frame latency as uint.
 */
namespace Syravex.Vms.Streaming.Common
{
    public interface IStreamConsumer
    {
        event FrameReceivedDelegate FrameReceived;

        uint InterFramePeakLatency { get; }
    }
}
