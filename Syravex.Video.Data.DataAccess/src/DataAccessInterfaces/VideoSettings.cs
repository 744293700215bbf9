using System;
using System.Collections.Generic;

namespace Syravex.Video.Data.DataAccessInterfaces
{
    /// <summary>
    /// A range of values a camera setting takes (brightness, quality, key frame interval...).
    /// </summary>
    [Serializable]
    public class RangeType
    {
        /// <summary>The value the camera starts with.</summary>
        public double Default { get; set; }

        /// <summary>The lowest value (above Max for a reversed scale).</summary>
        public double Min { get; set; }

        /// <summary>The highest value.</summary>
        public double Max { get; set; }

        /// <summary>The step between values (0 for any).</summary>
        public int Ticks { get; set; }
    }

    /// <summary>
    /// The values a setting may take out of a list (the bit rate control modes...), and its
    /// default one.
    /// </summary>
    [Serializable]
    public class EnumType<T>
    {
        private List<T> m_values = new List<T>();

        /// <summary>The values allowed.</summary>
        public List<T> Values
        {
            get { return m_values; }
            set { m_values = value; }
        }

        /// <summary>The default value.</summary>
        public T Default { get; set; }
    }

    /// <summary>The kinds of recording of a schedule.</summary>
    [Serializable]
    public enum RecordingBehaviour
    {
        /// <summary>Nothing is recorded.</summary>
        None = 0,
        /// <summary>Video is recorded all the time.</summary>
        Continuous = 1,
        /// <summary>Video is recorded around events.</summary>
        Event = 2,
        /// <summary>Video is recorded around motion.</summary>
        Motion = 3,
    }

    /// <summary>What a recorder sends to its ESM (archive).</summary>
    [Serializable]
    public enum ESMBehaviour
    {
        /// <summary>Nothing.</summary>
        None = 0,
        /// <summary>All the video.</summary>
        AllVideo = 1,
        /// <summary>Only the video around events.</summary>
        EventVideoOnly = 2,
    }

    /// <summary>The parts of a camera's settings that changed and are to be saved.</summary>
    [Serializable]
    public enum CameraVideoInfoModifiableFields
    {
        /// <summary>The video input settings.</summary>
        InputSettings,
        /// <summary>The live stream settings.</summary>
        LiveSettings,
        /// <summary>The recording settings.</summary>
        RecordingSettings,
        /// <summary>The edge storage settings.</summary>
        EdgeStorageSettings,
    }

    /// <summary>A schedule (coverage) of recording.</summary>
    [Serializable]
    public class Schedule
    {
        /// <summary>The schedule <paramref name="id"/>, named <paramref name="name"/>.</summary>
        public Schedule(int id, string name)
        {
            Id = id;
            Name = name;
        }

        /// <summary>The schedule's ID.</summary>
        public int Id { get; set; }

        /// <summary>The schedule's name.</summary>
        public string Name { get; set; }
    }

    /// <summary>A schedule a camera records on now.</summary>
    [Serializable]
    public class ActivitySchedule : Schedule
    {
        /// <summary>The schedule <paramref name="id"/>, named <paramref name="name"/>.</summary>
        public ActivitySchedule(int id, string name) : base(id, name)
        {
        }

        /// <summary>How the camera records on it.</summary>
        public RecordingBehaviour Behaviour { get; set; }
    }

    /// <summary>A value of a list (capture mode, compression...) by ID, with its name.</summary>
    [Serializable]
    public abstract class IdentifiedInformation
    {
        /// <summary>The value <paramref name="id"/>, named <paramref name="name"/> (may be null).</summary>
        protected IdentifiedInformation(int id, string name)
        {
            Id = id;
            Name = name;
        }

        /// <summary>The value's ID.</summary>
        public int Id { get; set; }

        /// <summary>The value's name.</summary>
        public string Name { get; set; }
    }

    /// <summary>A camera's capture mode.</summary>
    [Serializable]
    public class CaptureModeInformation : IdentifiedInformation
    {
        /// <summary>The capture mode <paramref name="id"/>.</summary>
        public CaptureModeInformation(int id, string name) : base(id, name)
        {
        }
    }

    /// <summary>A stream's compression.</summary>
    [Serializable]
    public class CompressionModeInformation : IdentifiedInformation
    {
        /// <summary>The compression <paramref name="id"/>.</summary>
        public CompressionModeInformation(int id, string name) : base(id, name)
        {
        }
    }

    /// <summary>A stream's bit rate control mode.</summary>
    [Serializable]
    public class BitRateControlModeInformation : IdentifiedInformation
    {
        /// <summary>The mode <paramref name="id"/>.</summary>
        public BitRateControlModeInformation(int id, string name) : base(id, name)
        {
        }

        /// <summary>The mode's code (CBR, VBR...).</summary>
        public string Code
        {
            get { return Name; }
        }
    }

    /// <summary>A stream's resolution.</summary>
    [Serializable]
    public class ResolutionInformation : IdentifiedInformation
    {
        /// <summary>The resolution <paramref name="id"/>, of that code and size (0 when unknown).</summary>
        public ResolutionInformation(int id, string code, int width, int height) : base(id, code)
        {
            Width = width;
            Height = height;
        }

        /// <summary>The resolution's code (CIF, 4CIF, 720p...).</summary>
        public string Code
        {
            get { return Name; }
        }

        /// <summary>The width in pixels.</summary>
        public int Width { get; set; }

        /// <summary>The height in pixels.</summary>
        public int Height { get; set; }
    }

    /// <summary>The encoder of a camera a stream comes from.</summary>
    [Serializable]
    public class EncoderInformation
    {
        /// <summary>The encoder number <paramref name="index"/>, known by that number.</summary>
        public EncoderInformation(int index)
            : this(index, index)
        {
        }

        /// <summary>The encoder number <paramref name="index"/>, known by <paramref name="id"/> (-1 until the camera gives one).</summary>
        public EncoderInformation(int id, int index)
        {
            Id = id;
            Index = index;
        }

        /// <summary>The encoder's number.</summary>
        public int Index { get; set; }

        /// <summary>The ID the profiles know the encoder by.</summary>
        public int Id { get; set; }
    }

    /// <summary>How a stream is encoded; a value not set is null.</summary>
    [Serializable]
    public class StreamConfiguration
    {
        /// <summary>The compression.</summary>
        public CompressionModeInformation CompressionMode { get; set; }

        /// <summary>The resolution.</summary>
        public ResolutionInformation Resolution { get; set; }

        /// <summary>The frame rate (frames per second).</summary>
        public float? FrameRate { get; set; }

        /// <summary>The bit rate control mode.</summary>
        public BitRateControlModeInformation BitRateControl { get; set; }

        /// <summary>The bit rate (bits per second).</summary>
        public long? BitRate { get; set; }

        /// <summary>The compression quality.</summary>
        public int? CompressionQuality { get; set; }

        /// <summary>The lowest quantizer.</summary>
        public double? CompressionQuantizerMin { get; set; }

        /// <summary>The highest quantizer.</summary>
        public double? CompressionQuantizerMax { get; set; }

        /// <summary>The key frame interval.</summary>
        public int? KeyFrameInterval { get; set; }
    }

    /// <summary>A named set of stream settings cameras share.</summary>
    [Serializable]
    public class VideoProfile
    {
        private StreamConfiguration m_streamConfiguration = new StreamConfiguration();

        /// <summary>The profile's ID (0 or less until saved).</summary>
        public int Id { get; set; }

        /// <summary>The profile's name.</summary>
        public string Name { get; set; }

        /// <summary>The stream settings.</summary>
        public StreamConfiguration StreamConfiguration
        {
            get { return m_streamConfiguration; }
            set { m_streamConfiguration = value; }
        }
    }

    /// <summary>A camera flavor a video or camera profile was made with.</summary>
    [Serializable]
    public class VideoProfileFlavor
    {
        /// <summary>The camera model.</summary>
        public int ModelId { get; set; }

        /// <summary>The flavor of the model.</summary>
        public int FlavorId { get; set; }
    }

    /// <summary>A stream of a camera: its encoder, its settings and the video profile it follows.</summary>
    [Serializable]
    public class StreamInfo
    {
        /// <summary>The encoder it comes from.</summary>
        public EncoderInformation Encoder { get; set; }

        /// <summary>The settings set on the camera.</summary>
        public StreamConfiguration ConfiguredValues { get; set; }

        /// <summary>The video profile it follows, if any.</summary>
        public VideoProfile VideoProfile { get; set; }
    }

    /// <summary>How a camera records on one schedule.</summary>
    [Serializable]
    public class RecordingInfo
    {
        /// <summary>The schedule.</summary>
        public Schedule Schedule { get; set; }

        /// <summary>The kind of recording.</summary>
        public RecordingBehaviour Behaviour { get; set; }

        /// <summary>What the recorder sends to its ESM.</summary>
        public ESMBehaviour ESM { get; set; }

        /// <summary>The stream recorded all the time.</summary>
        public StreamInfo ContinuousVideoSettings { get; set; }

        /// <summary>The stream recorded around events.</summary>
        public StreamInfo EventVideoSettings { get; set; }

        /// <summary>Seconds recorded before an event.</summary>
        public int Pre { get; set; }

        /// <summary>Seconds recorded after an event.</summary>
        public int Post { get; set; }

        /// <summary>True when audio is recorded.</summary>
        public bool IsAudio { get; set; }

        /// <summary>True when motion raises events.</summary>
        public bool FlagEvent { get; set; }

        /// <summary>True when the analytics raise events.</summary>
        public bool FlagAnalytics { get; set; }

        /// <summary>True when the event stream's quality is used around motion.</summary>
        public bool UseAlternateQualityForMotion { get; set; }
    }

    /// <summary>The copying of a camera's recording settings by schedule ID.</summary>
    public static class RecordingInfoExtensions
    {
        /// <summary>A deep copy: the settings of each schedule are copies too.</summary>
        public static Dictionary<int, RecordingInfo> Clone(this Dictionary<int, RecordingInfo> recordingInfo)
        {
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
            {
                formatter.Serialize(stream, recordingInfo);
                stream.Position = 0;
                return (Dictionary<int, RecordingInfo>)formatter.Deserialize(stream);
            }
        }
    }

    /// <summary>A video input's settings.</summary>
    [Serializable]
    public class InputConfiguration
    {
        /// <summary>The capture mode.</summary>
        public CaptureModeInformation CaptureMode { get; set; }

        /// <summary>The brightness.</summary>
        public int? Brightness { get; set; }

        /// <summary>The contrast.</summary>
        public int? Contrast { get; set; }

        /// <summary>The hue.</summary>
        public int? Hue { get; set; }

        /// <summary>The saturation.</summary>
        public int? Saturation { get; set; }
    }

    /// <summary>How a camera keeps video on its own storage while its recorder is unreachable.</summary>
    [Serializable]
    public class EdgeStorageInfo
    {
        /// <summary>True when the gaps are filled from the camera's storage.</summary>
        public bool GapFill { get; set; }

        /// <summary>True when the video before a gap is taken from the camera's storage.</summary>
        public bool Pre { get; set; }

        /// <summary>True when the video after a gap is taken from the camera's storage.</summary>
        public bool Post { get; set; }
    }

    /// <summary>A camera profile: input, live and recording settings applied to cameras.</summary>
    [Serializable]
    public class CameraProfile
    {
        /// <summary>The profile's ID (0 or less until saved).</summary>
        public int Id { get; set; }

        /// <summary>The profile's name.</summary>
        public string Name { get; set; }

        /// <summary>The model the profile was made from, if any.</summary>
        public int? SampleModelInfoID { get; set; }

        /// <summary>The flavor the profile was made from, if any.</summary>
        public int? SampleFlavorInfoID { get; set; }

        /// <summary>True when only the values the profile sets are applied.</summary>
        public bool TakeOnlyProfiledValues { get; set; }

        /// <summary>True when the profile sets the live stream.</summary>
        public bool ProfileLiveSettings { get; set; }

        /// <summary>True when the profile sets the recordings.</summary>
        public bool ProfileRecordingSettings { get; set; }

        /// <summary>The video input settings.</summary>
        public InputConfiguration InputSettings { get; set; }

        /// <summary>The live stream.</summary>
        public StreamInfo LiveStreamInfo { get; set; }

        /// <summary>The recording settings by schedule.</summary>
        public Dictionary<int, RecordingInfo> RecordingInfo { get; set; }
    }

    /// <summary>A camera's video settings: input, live stream, recordings by schedule, edge storage.</summary>
    [Serializable]
    public class CameraVideoInfo
    {
        private List<CameraVideoInfoModifiableFields> m_modifiedFields = new List<CameraVideoInfoModifiableFields>();

        /// <summary>The camera's ID.</summary>
        public int ID { get; set; }

        /// <summary>The camera's name.</summary>
        public string Name { get; set; }

        /// <summary>The camera's IP address.</summary>
        public string IpAddress { get; set; }

        /// <summary>The camera's model.</summary>
        public int Model { get; set; }

        /// <summary>The flavor of the model.</summary>
        public int Flavor { get; set; }

        /// <summary>The index of the device's video input the camera is.</summary>
        public int VideoInputIndex { get; set; }

        /// <summary>True when the camera has audio.</summary>
        public bool AudioExists { get; set; }

        /// <summary>True when the site has an ESM.</summary>
        public bool ESMExists { get; set; }

        /// <summary>True when the live stream is one of the recorded streams.</summary>
        public bool LiveSameAs { get; set; }

        /// <summary>The camera profile applied, if any.</summary>
        public CameraProfile CameraProfile { get; set; }

        /// <summary>The video input settings.</summary>
        public InputConfiguration VideoInputValues { get; set; }

        /// <summary>The live stream.</summary>
        public StreamInfo LiveStreamInfo { get; set; }

        /// <summary>The recording settings by schedule.</summary>
        public Dictionary<int, RecordingInfo> RecordingInfo { get; set; }

        /// <summary>The edge storage settings (null when off).</summary>
        public EdgeStorageInfo EdgeStorageInfo { get; set; }

        /// <summary>The parts changed since the settings were read.</summary>
        public List<CameraVideoInfoModifiableFields> ModifiedFields
        {
            get { return m_modifiedFields; }
            set { m_modifiedFields = value; }
        }

        /// <summary>
        /// Marks as changed the parts that differ from <paramref name="original"/> (the settings as
        /// read).
        /// </summary>
        public void SetModifiedFields(CameraVideoInfo original)
        {
            Mark(CameraVideoInfoModifiableFields.InputSettings, !SameInput(VideoInputValues, original.VideoInputValues));
            Mark(CameraVideoInfoModifiableFields.LiveSettings, !SameStream(LiveStreamInfo, original.LiveStreamInfo) || LiveSameAs != original.LiveSameAs);
            bool recordings = (RecordingInfo == null) != (original.RecordingInfo == null);
            if (!recordings && RecordingInfo != null)
            {
                recordings = RecordingInfo.Count != original.RecordingInfo.Count;
                foreach (KeyValuePair<int, RecordingInfo> item in RecordingInfo)
                {
                    RecordingInfo other;
                    if (recordings || !original.RecordingInfo.TryGetValue(item.Key, out other) || !SameRecording(item.Value, other))
                    {
                        recordings = true;
                        break;
                    }
                }
            }
            Mark(CameraVideoInfoModifiableFields.RecordingSettings, recordings);
            bool edge = (EdgeStorageInfo == null) != (original.EdgeStorageInfo == null)
                || (EdgeStorageInfo != null && (EdgeStorageInfo.GapFill != original.EdgeStorageInfo.GapFill
                    || EdgeStorageInfo.Pre != original.EdgeStorageInfo.Pre || EdgeStorageInfo.Post != original.EdgeStorageInfo.Post));
            Mark(CameraVideoInfoModifiableFields.EdgeStorageSettings, edge);
        }

        private void Mark(CameraVideoInfoModifiableFields field, bool changed)
        {
            if (changed && !m_modifiedFields.Contains(field))
            {
                m_modifiedFields.Add(field);
            }
        }

        private static bool SameInput(InputConfiguration a, InputConfiguration b)
        {
            if (a == null || b == null)
            {
                return a == b;
            }
            return IdOf(a.CaptureMode) == IdOf(b.CaptureMode) && a.Brightness == b.Brightness && a.Contrast == b.Contrast
                && a.Hue == b.Hue && a.Saturation == b.Saturation;
        }

        private static bool SameStream(StreamInfo a, StreamInfo b)
        {
            if (a == null || b == null)
            {
                return a == b;
            }
            if ((a.Encoder == null ? -1 : a.Encoder.Index) != (b.Encoder == null ? -1 : b.Encoder.Index)
                || (a.VideoProfile == null ? 0 : a.VideoProfile.Id) != (b.VideoProfile == null ? 0 : b.VideoProfile.Id))
            {
                return false;
            }
            StreamConfiguration x = a.ConfiguredValues, y = b.ConfiguredValues;
            if (x == null || y == null)
            {
                return x == y;
            }
            return IdOf(x.CompressionMode) == IdOf(y.CompressionMode) && IdOf(x.Resolution) == IdOf(y.Resolution)
                && IdOf(x.BitRateControl) == IdOf(y.BitRateControl) && x.FrameRate == y.FrameRate && x.BitRate == y.BitRate
                && x.CompressionQuality == y.CompressionQuality && x.CompressionQuantizerMin == y.CompressionQuantizerMin
                && x.CompressionQuantizerMax == y.CompressionQuantizerMax && x.KeyFrameInterval == y.KeyFrameInterval;
        }

        private static bool SameRecording(RecordingInfo a, RecordingInfo b)
        {
            if (a == null || b == null)
            {
                return a == b;
            }
            return a.Behaviour == b.Behaviour && a.ESM == b.ESM && a.Pre == b.Pre && a.Post == b.Post && a.IsAudio == b.IsAudio
                && a.FlagEvent == b.FlagEvent && a.FlagAnalytics == b.FlagAnalytics && a.UseAlternateQualityForMotion == b.UseAlternateQualityForMotion
                && SameStream(a.ContinuousVideoSettings, b.ContinuousVideoSettings) && SameStream(a.EventVideoSettings, b.EventVideoSettings);
        }

        private static int IdOf(IdentifiedInformation value)
        {
            return value == null ? -1 : value.Id;
        }
    }
}
