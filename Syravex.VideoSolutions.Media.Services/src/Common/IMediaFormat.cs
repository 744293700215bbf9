namespace Syravex.VideoSolutions.Media.Services.Common
{
  #region Using Directives

  using System;

  using Syravex.CommonFoundation.MediaCommon;

  #endregion

  /// <summary>
  /// The format of a media stream: its codec, bitrate and frame time, with a text and an XML
  /// description.
  /// </summary>
  public interface IMediaFormat
  {
    Guid Codec { get; }
    UInt32 Bitrate { get; }
    /// <summary>Time of one frame, 100 ns units.</summary>
    UInt32 AvgTimePerFrame { get; }
    String Text { get; }
    String XML { get; }
  }

  /// <summary>
  /// The format of an audio stream.
  /// </summary>
  public interface IMediaFormatAudio : IMediaFormat
  {
    uint BitsPerSample { get; }
    uint SamplesPerSec { get; }
    /// <summary>The wave format tag.</summary>
    UInt16 Tag { get; }
  }

  /// <summary>
  /// The format of a video stream: its size and compression (as the FourCC code and as its
  /// ECompression value).
  /// </summary>
  public interface IMediaFormatVideo : IMediaFormat
  {
    UInt32 Width { get; }
    UInt32 Height { get; }
    ECompression Compression { get; }
    UInt32 CompressionCode { get; }
  }
}
