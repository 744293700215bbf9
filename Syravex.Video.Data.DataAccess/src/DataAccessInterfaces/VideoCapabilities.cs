using System;
using System.Collections.Generic;

namespace Syravex.Video.Data.DataAccessInterfaces
{
    /// <summary>What one compression of an encoder supports.</summary>
    [Serializable]
    public class CompressionInfo
    {
        /// <summary>The frame rates each resolution (by ID) supports.</summary>
        private Dictionary<int, List<float>> m_resolutionFrameRates = new Dictionary<int, List<float>>();

        /// <summary>The frame rates each resolution (by ID) supports.</summary>
        public Dictionary<int, List<float>> ResolutionFrameRates { get { return m_resolutionFrameRates; } set { m_resolutionFrameRates = value; } }
    }

    /// <summary>The quality settings a compression supports.</summary>
    [Serializable]
    public class CompressionQualityInfo
    {
        /// <summary>The quality range (null when not supported).</summary>
        public RangeType CompressionQuality { get; set; }

        /// <summary>The lowest quantizer range (null when not supported).</summary>
        public RangeType CompressionQuantizerMin { get; set; }

        /// <summary>The highest quantizer range (null when not supported).</summary>
        public RangeType CompressionQuantizerMax { get; set; }
    }

    /// <summary>The settings a compression supports on a flavor.</summary>
    [Serializable]
    public class CompressionDef
    {
        /// <summary>The quality settings (null when none).</summary>
        public CompressionQualityInfo CompressionQuality { get; set; }

        /// <summary>The key frame interval range (null when not supported).</summary>
        public RangeType KeyFrameInterval { get; set; }

        /// <summary>The bit rate control modes (null when not supported).</summary>
        public EnumType<int> BitRateControlMode { get; set; }
    }

    /// <summary>An encoder of a capture mode: its compressions and its defaults.</summary>
    [Serializable]
    public class EncoderInfo
    {
        /// <summary>The compressions, by compression ID.</summary>
        private Dictionary<int, CompressionInfo> m_compressions = new Dictionary<int, CompressionInfo>();

        /// <summary>The compressions, by compression ID.</summary>
        public Dictionary<int, CompressionInfo> Compressions { get { return m_compressions; } set { m_compressions = value; } }

        /// <summary>The encoder's number.</summary>
        public int Number { get; set; }

        /// <summary>The default compression.</summary>
        public int DefaultCompression { get; set; }

        /// <summary>The default resolution.</summary>
        public int DefaultResolution { get; set; }

        /// <summary>The default frame rate.</summary>
        public float DefaultFrameRate { get; set; }

        /// <summary>The default bit rate control mode (-1 for none).</summary>
        public int DefaultBitRateControlMode { get; set; }

        /// <summary>The default quality.</summary>
        public int DefaultCompressionQuality { get; set; }

        /// <summary>The default lowest quantizer.</summary>
        public double DefaultCompressionQuantizerMin { get; set; }

        /// <summary>The default highest quantizer.</summary>
        public double DefaultCompressionQuantizerMax { get; set; }

        /// <summary>The default key frame interval.</summary>
        public int? DefaultKeyFrameInterval { get; set; }
    }

    /// <summary>A capture mode of a flavor and its encoders.</summary>
    [Serializable]
    public class CaptureModeInfo
    {
        /// <summary>The encoders, by number.</summary>
        private Dictionary<int, EncoderInfo> m_encoders = new Dictionary<int, EncoderInfo>();

        /// <summary>The encoders, by number.</summary>
        public Dictionary<int, EncoderInfo> Encoders { get { return m_encoders; } set { m_encoders = value; } }

        /// <summary>The capture mode's ID.</summary>
        public int Id { get; set; }

        /// <summary>The capture mode's name.</summary>
        public string Name { get; set; }

        /// <summary>The name shown.</summary>
        public string DisplayName { get; set; }

        /// <summary>True for the flavor's default capture mode.</summary>
        public bool IsDefault { get; set; }

        /// <summary>The encoder the live stream uses.</summary>
        public int PreferredLiveEncoder { get; set; }

        /// <summary>The encoder the recordings use.</summary>
        public int PreferredRecordedEncoder { get; set; }
    }

    /// <summary>A flavor of a camera model: what its video inputs support.</summary>
    [Serializable]
    public class FlavorInfo
    {
        /// <summary>The capture modes, by ID.</summary>
        private Dictionary<int, CaptureModeInfo> m_captureModes = new Dictionary<int, CaptureModeInfo>();

        /// <summary>The capture modes, by ID.</summary>
        public Dictionary<int, CaptureModeInfo> CaptureModes { get { return m_captureModes; } set { m_captureModes = value; } }

        /// <summary>The capture modes (IDs) of each video input.</summary>
        private Dictionary<int, List<int>> m_capturesModesPerInput = new Dictionary<int, List<int>>();

        /// <summary>The capture modes (IDs) of each video input.</summary>
        public Dictionary<int, List<int>> CapturesModesPerInput { get { return m_capturesModesPerInput; } set { m_capturesModesPerInput = value; } }

        /// <summary>The settings of each compression (by ID).</summary>
        private Dictionary<int, CompressionDef> m_compressionDefinitions = new Dictionary<int, CompressionDef>();

        /// <summary>The settings of each compression (by ID).</summary>
        public Dictionary<int, CompressionDef> CompressionDefinitions { get { return m_compressionDefinitions; } set { m_compressionDefinitions = value; } }

        /// <summary>The flavor's name.</summary>
        public string Name { get; set; }

        /// <summary>The default capture mode.</summary>
        public int DefaultCaptureMode { get; set; }

        /// <summary>The number of video inputs.</summary>
        public int NumberOfInputs { get; set; }

        /// <summary>True when the resolution changes without a restart.</summary>
        public bool AllowsDynamicResolutionChange { get; set; }

        /// <summary>True when the camera can store video itself.</summary>
        public bool AllowsEdgeStorage { get; set; }

        /// <summary>True when the camera runs analytics.</summary>
        public bool AllowsAnalytics { get; set; }

        /// <summary>True when motion detection and analytics run together.</summary>
        public bool AllowsMotionAndAnalytics { get; set; }

        /// <summary>The brightness range.</summary>
        public RangeType Brightness { get; set; }

        /// <summary>The contrast range.</summary>
        public RangeType Contrast { get; set; }

        /// <summary>The hue range.</summary>
        public RangeType Hue { get; set; }

        /// <summary>The saturation range.</summary>
        public RangeType Saturation { get; set; }
    }

    /// <summary>A camera model and its flavors.</summary>
    [Serializable]
    public class ModelInfo
    {
        /// <summary>The flavors, by ID.</summary>
        private Dictionary<int, FlavorInfo> m_flavors = new Dictionary<int, FlavorInfo>();

        /// <summary>The flavors, by ID.</summary>
        public Dictionary<int, FlavorInfo> Flavors { get { return m_flavors; } set { m_flavors = value; } }

        /// <summary>The model's name.</summary>
        public string ModelName { get; set; }

        /// <summary>The model's maker.</summary>
        public string Manufacturer { get; set; }
    }

    /// <summary>A compression as the settings list it.</summary>
    [Serializable]
    public class CompressionModeInfo
    {
        /// <summary>The compression's ID.</summary>
        public int Id { get; set; }

        /// <summary>The compression's name.</summary>
        public string Name { get; set; }

        /// <summary>True for the encoder's default.</summary>
        public bool IsDefault { get; set; }
    }

    /// <summary>A resolution as the settings list it.</summary>
    [Serializable]
    public class ResolutionInfo
    {
        /// <summary>The resolution's ID.</summary>
        public int Id { get; set; }

        /// <summary>The resolution's code (CIF, 4CIF, 720p, Custom...).</summary>
        public string Code { get; set; }

        /// <summary>The resolution's name.</summary>
        public string Name { get; set; }

        /// <summary>The width in pixels.</summary>
        public int Width { get; set; }

        /// <summary>The height in pixels.</summary>
        public int Height { get; set; }

        /// <summary>Where it is listed.</summary>
        public int DisplayOrder { get; set; }

        /// <summary>True for the encoder's default.</summary>
        public bool IsDefault { get; set; }
    }

    /// <summary>A frame rate as the settings list it.</summary>
    [Serializable]
    public class FrameRateInfo
    {
        /// <summary>The frame rate.</summary>
        public float FrameRate { get; set; }

        /// <summary>True for the encoder's default.</summary>
        public bool IsDefault { get; set; }
    }

    /// <summary>A bit rate control mode as the settings list it.</summary>
    [Serializable]
    public class BitRateControlInfo
    {
        /// <summary>The mode's ID.</summary>
        public int Id { get; set; }

        /// <summary>The mode's name.</summary>
        public string Name { get; set; }

        /// <summary>True for the encoder's default.</summary>
        public bool IsDefault { get; set; }
    }

    /// <summary>The compressions, resolutions and bit rate control modes the system knows.</summary>
    [Serializable]
    public class VideoSettingsConstants
    {
        /// <summary>The compressions, by ID.</summary>
        private Dictionary<int, CompressionModeInfo> m_allCompressionModes = new Dictionary<int, CompressionModeInfo>();

        /// <summary>The compressions, by ID.</summary>
        public Dictionary<int, CompressionModeInfo> AllCompressionModes { get { return m_allCompressionModes; } set { m_allCompressionModes = value; } }

        /// <summary>The resolutions, by ID.</summary>
        private Dictionary<int, ResolutionInfo> m_allResolutions = new Dictionary<int, ResolutionInfo>();

        /// <summary>The resolutions, by ID.</summary>
        public Dictionary<int, ResolutionInfo> AllResolutions { get { return m_allResolutions; } set { m_allResolutions = value; } }

        /// <summary>The bit rate control modes, by ID.</summary>
        private Dictionary<int, BitRateControlInfo> m_bitRateControls = new Dictionary<int, BitRateControlInfo>();

        /// <summary>The bit rate control modes, by ID.</summary>
        public Dictionary<int, BitRateControlInfo> BitRateControls { get { return m_bitRateControls; } set { m_bitRateControls = value; } }
    }
}
