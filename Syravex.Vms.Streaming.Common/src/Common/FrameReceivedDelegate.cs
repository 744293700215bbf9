/*
 * Handler signature for frame events; IStreamConsumer.FrameReceived is declared with this type.
 */
namespace Syravex.Vms.Streaming.Common
{
    public delegate void FrameReceivedDelegate(FrameReceivedEventArgs args);
}
