namespace Syravex.Vms.Streaming.Common
{
    using System;

    /// <summary>
    /// One frame delivered by a stream consumer (IStreamConsumer.FrameReceived).
    /// </summary>
    public class FrameReceivedEventArgs : EventArgs
    {
        /// <summary>
        /// A frame of the given type, received at the given time.
        /// </summary>
        public FrameReceivedEventArgs(byte[] data, EFrameType frameType, DateTime timestamp)
        {
            Data = data;
            FrameType = frameType;
            Timestamp = timestamp;
        }

        /// <summary>
        /// The frame's bytes (for H.264, Annex B NAL units with start codes).
        /// </summary>
        public byte[] Data { get; private set; }

        /// <summary>
        /// Whether the frame is a key frame.
        /// </summary>
        public EFrameType FrameType { get; private set; }

        /// <summary>
        /// When the frame was received (UTC).
        /// </summary>
        public DateTime Timestamp { get; private set; }
    }

    /// <summary>
    /// A block of data received from a serial port (ISerialPortDataConsumer.SerialDataReceived).
    /// </summary>
    public class SerialDataReceivedEventArgs : EventArgs
    {
        /// <summary>
        /// Args for the given bytes.
        /// </summary>
        public SerialDataReceivedEventArgs(byte[] data)
        {
            Data = data;
        }

        /// <summary>
        /// The bytes received.
        /// </summary>
        public byte[] Data { get; private set; }
    }

    /// <summary>
    /// Tells that a media source changed.
    /// </summary>
    public class MediaSourceChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Args for the given source.
        /// </summary>
        public MediaSourceChangedEventArgs(MediaSourceId mediaSourceId)
        {
            MediaSourceId = mediaSourceId;
        }

        /// <summary>
        /// The source that changed.
        /// </summary>
        public MediaSourceId MediaSourceId { get; private set; }
    }

    /// <summary>
    /// Tells that a stream's information changed.
    /// </summary>
    public class StreamInformationChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Args for the given stream.
        /// </summary>
        public StreamInformationChangedEventArgs(StreamId streamId)
        {
            StreamId = streamId;
        }

        /// <summary>
        /// The stream whose information changed.
        /// </summary>
        public StreamId StreamId { get; private set; }
    }

    /// <summary>
    /// The end of a stream reservation; a non-null Exception marks the reservation as failed.
    /// </summary>
    [Serializable]
    public class ReservationCompletedArgs : EventArgs
    {
        /// <summary>
        /// Args for the given stream's reservation; exception is null when it succeeded.
        /// </summary>
        public ReservationCompletedArgs(StreamId streamId, Exception exception)
        {
            StreamId = streamId;
            Exception = exception;
        }

        /// <summary>
        /// The stream that was reserved.
        /// </summary>
        public StreamId StreamId { get; private set; }

        /// <summary>
        /// Why the reservation failed, or null.
        /// </summary>
        public Exception Exception { get; private set; }
    }
}
