/*
 * Callback signature that receives a stream id, its controller and an exception.
 */
namespace Syravex.Vms.Streaming.Common
{
    using System;

    public delegate void CreateCompletedDelegate(StreamId streamId, IStreamController streamController, Exception exception);
}
