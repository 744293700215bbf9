/*
 * Defines one event for a stream that is freed but not stopped, published on the topic path in its
 * attribute.
 */
using System;
using Syravex.VideoSolutions.Services.Common;

namespace Syravex.Vms.Streaming.Common
{
    [EventInterface]
    public interface IStreamEvents
    {
        [Topic(Path = @"/Syravex/Vms/Streaming/OnStreamFreedButNotStopped")]
        void OnStreamFreedButNotStopped(Guid sourceDeviceGuid, Guid encoderGuid, StreamId streamId);
    }
}
