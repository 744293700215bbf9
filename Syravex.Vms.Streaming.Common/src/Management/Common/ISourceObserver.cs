/*
 * Receives encoder-source notifications: configuration updates, removal, requests to stop its
 * streams and live-same-as-recording changes, where the live encoder id is nullable.
 */
#region Using directives

using System;
using Syravex.Vms.DeviceManagement.Common;
using Syravex.Vms.Streaming.Common;

#endregion

namespace Syravex.Vms.Streaming.Management.Common
{
    public interface ISourceObserver
    {
        void UpdateStreamingConfiguration(Guid encoderId, StreamingConfig streamingConfig);
        void StopStreamsUsingSource(Guid encoderId);
        void SourceRemoved(Guid encoderIdRemoved);
        void LiveSameAsRecordingChanged(Guid encoderId, Guid? liveEncoderId);

        /// <summary>
        /// Each start or stop request gets a Completed or a Failed callback, carrying the source id
        /// and the transaction id of that request.
        /// </summary>
        void StartMulticastCompleted(MediaSourceId sourceId, uint transactionId, object additionalStreamInformation);
        void StartMulticastFailed(MediaSourceId sourceId, uint transactionId, Exception ex);
        void StopMulticastCompleted(MediaSourceId sourceId, uint transactionId, EDeviceOperationResult result);
        void StopMulticastFailed(MediaSourceId sourceId, uint transactionId, Exception ex);
    }
}
