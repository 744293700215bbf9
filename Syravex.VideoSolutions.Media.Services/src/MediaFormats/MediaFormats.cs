/*
 * Immutable descriptions of media stream formats. An abstract base holds the codec Guid, bitrate,
 * average time per frame and text/XML descriptions, and the audio and video subclasses add their
 * own fields. Every property has a private setter assigned once in the constructor, so an instance
 * cannot change after creation.
 */
namespace Syravex.VideoSolutions.Media.Services.MediaFormats
{
  #region Using Directives

  using System;

  using Syravex.CommonFoundation.MediaCommon;
  using Syravex.VideoSolutions.Media.Services.Common;
  using Syravex.Vms.Streaming.Common;

  #endregion

  internal class MediaFormatAudio : MediaFormat, IMediaFormatAudio
  {
    #region IMediaFormatAudio Members
    public uint BitsPerSample { get; private set; }
    public uint SamplesPerSec { get; private set; }
    public UInt16 Tag { get; private set; }
    #endregion

    /// <summary>
    /// The argument order differs from MediaFormatVideo: here text and xml come right after
    /// avgTimePerFrame.
    /// </summary>
    public MediaFormatAudio(Guid codec, UInt32 bitrate, UInt32 avgTimePerFrame, String text, String xml, UInt32 bitsPerSample, UInt32 samplesPerSec, UInt16 tag)
      : base(codec, bitrate, avgTimePerFrame, text, xml)
    {
      BitsPerSample = bitsPerSample;
      SamplesPerSec = samplesPerSec;
      Tag = tag;
    }
  }

  public abstract class MediaFormat : IMediaFormat
  {
    #region IMediaFormat Members
    public Guid Codec { get; private set; }
    public UInt32 Bitrate { get; private set; }
    public UInt32 AvgTimePerFrame { get; private set; }
    public String Text { get; private set; }
    public String XML { get; private set; }
    #endregion

    protected MediaFormat(Guid codec, UInt32 bitrate, UInt32 avgTimePerFrame, String text, String xml)
    {
      Codec = codec;
      Bitrate = bitrate;
      AvgTimePerFrame = avgTimePerFrame;
      Text = text;
      XML = xml;
    }
  }

  public class MediaFormatVideo : MediaFormat, IMediaFormatVideo
  {
    #region IMediaFormatVideo Members
    public UInt32 Width { get; private set; }
    public UInt32 Height { get; private set; }
    public ECompression Compression { get; private set; }
    public UInt32 CompressionCode { get; private set; }
    #endregion

    public MediaFormatVideo(Guid codec, UInt32 bitrate, UInt32 avgTimePerFrame, UInt32 width, UInt32 height, String text, String xml, UInt32 videoCompressionCode)
      : base(codec, bitrate, avgTimePerFrame, text, xml)
    {
      Width = width;
      Height = height;
      CompressionCode = videoCompressionCode;
      // Compression is derived from the raw FourCC code at construction, and both values are kept,
      // so callers can use either the enum or the original code.
      Compression = Syravex.Vms.Streaming.Common.Convert.FourCCToECompression(videoCompressionCode);
    }
  }
}
