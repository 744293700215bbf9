/*
 * Adds no members to RtspMediaStreamConsumerHelper; it only gives S5000 audio RTSP consumers an
 * abstract base type.
 */
using Syravex.Vms.CameraAdaptors.StreamConsumer.Common.SdkStreaming;

namespace Syravex.Vms.CameraAdaptors.S5000.StreamConsumer
{
    public abstract class S5000AudioRtspStreamConsumer : RtspMediaStreamConsumerHelper
    {

    }
}
