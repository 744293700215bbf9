/*
 * Read-only view of a camera: id, label, LruId and LruPort, recorder and live encoder GUIDs,
 * associated microphone, and video input id.
 */
using System;

namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    public interface ICameraInfo
    {
        int Id { get; }
        int LruId { get; }
        int LruPort { get; }
        string Label { get; }
        Guid RecorderEncoderGuid { get; }
        Guid LiveEncoderGuid { get; }
        int AssociatedMicrophoneId { get; }
        string AssociatedMicrophoneGuid { get; }
        string VideoInputUniqueId { get; }
    }
}
