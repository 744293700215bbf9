/*
 * Declares a serializable clock-time record, enums naming why and with what result a stream
 * closes, and audio and predefined-profile quality interfaces built on IStreamQuality.
 */
using System;

namespace Syravex.VideoSolutions.Media.Common
{
    /// <summary>
    /// [Serializable] lets runtime serializers copy every public field of this struct.
    /// </summary>
    [Serializable]
    public struct ClockInfo
    {
        public Int64 ClientTime;
        public int ClientId;
        public Int64 ServerTime;
        public Int64 Difference;
    }

    #region Enums

    /// <summary>
    /// Members take implicit values from zero in order, so inserting one renumbers all later
    /// members.
    /// </summary>
    public enum CloseReasons
    {
        NormalClose,
        MediaGatewayBecameInactive,
        MediaGatewayDeleted,
        MediaGatewayMaximumNumberOfPassthroughChanged,
        MediaGatewayMaximumNumberOfTranscodedChanged,
        MaximumSiteBandwidthChanged,
        UserSessionWasTerminated,
        HigherPriorityUserBecauseOfMaxBandwidth,
        HigherPriorityUserBecauseOfMaxNumberOfSessions,
        MediaServicesShuttingDown,
        StreamConnectionTimedout,
        VideoLanCapacityThresholdExceeded
    }

    public enum CloseResults
    {
        Success,
        Error,
        StreamUnknown
    }

    #endregion

    public interface IPredefinedStreamQuality : IStreamQuality
    {
        PredefinedQualityProfiles QualityProfiles { get; }
    }

    public interface IAudioStreamQuality : IStreamQuality
    {
        AudioFormat Format { get; }
        int Channels { get; }
        int SamplesPerSecond { get; }
        int BitsPerSample { get; }
    }

    /// <summary>
    /// With no access modifier this interface is internal to its assembly.
    /// </summary>
    interface IInternalTest
    {
        int X { get; }
    }

}
