/*
 * Defines the abstract shape of a device's adaptor configuration. Only brand and model are held
 * here, set once by the constructor. Every query is left to subclasses: encoder profiles,
 * transport protocols, multicast support, port ranges and the typed specific properties.
 * [Serializable] is not inherited, so a subclass that must be serialized needs the attribute
 * itself.
 */
using System;
using System.Collections.Generic;
using Syravex.CommonFoundation.VideoCommon;

namespace Syravex.CommonFoundation.IpCamAdaptorCfg
{
    /// <summary>
    /// A device's adaptor configuration: its brand and model, the encoders and compression modes
    /// it offers and its device-specific properties. AdaptorConfigImpl holds the behaviour common
    /// to all devices.
    /// </summary>
    [Serializable]
    public abstract class AdaptorConfig
    {
        /// <summary>Creates the configuration of the given device.</summary>
        protected AdaptorConfig(string brand, string model)
        {
            // The setters are private, so after construction only this class can change brand or
            // model; null values are stored as given.
            Brand = brand;
            Model = model;
        }

        /// <summary>The device's brand.</summary>
        public string Brand { get; private set; }

        /// <summary>The device's model.</summary>
        public string Model { get; private set; }

        /// <summary>The compression modes the given encoder supports; null when not given per encoder.</summary>
        protected abstract List<string> InternalGetSupportedCompressionModes(int encoderNb);

        /// <summary>
        /// With the error flag set, any call through this overload fails to compile. Subclasses
        /// must still override it, because it is abstract.
        /// </summary>
        [Obsolete("This is for using with VMS core prior to 7.6", true)]
        public abstract EncoderProfile GetEncoderProfile(string encoderID, VideoCompressionMode compressionMode, Resolution resolution, float frameRate);

        /// <summary>
        /// Obsolete without the error flag: calls still compile, with a warning, and the same holds
        /// for the next two members.
        /// </summary>
        [Obsolete]
        public abstract EncoderProfile GetEncoderProfile(params EncoderParams[] encoderParams);

        [Obsolete]
        public abstract EncoderProfile[] GetAllEncoderProfile(params EncoderParams[] encoderParams);

        [Obsolete]
        public abstract IList<Resolution> GetSupportedResolutions(EncoderProfile encoderProfile, string encoderID, VideoStandard standard);

        /// <summary>
        /// Same compile-error rule as the other flagged overloads; leaving out predicate passes an
        /// empty string.
        /// </summary>
        [Obsolete("This is for using with VMS core prior to 7.6", true)]
        public abstract string[] GetTransportProtocols(VideoCompressionMode compressionMode, string predicate = "");

        /// <summary>The device's protocol string for the given transport protocol.</summary>
        public abstract string GetTransportProtocol(TransportProtocol transportProtocol);

        /// <summary>
        /// A call with a VideoCompressionMode binds here and fails to compile; a string compression
        /// mode binds to the overload below instead.
        /// </summary>
        [Obsolete("This is for using with VMS core prior to 7.6", true)]
        public abstract bool? IsMulticastSupported(VideoCompressionMode compressionMode);

        /// <summary>Whether the compression mode supports multicast; null when not stated.</summary>
        public abstract bool? IsMulticastSupported(string compressionMode);

        /// <summary>The port ranges the given service uses.</summary>
        public abstract Range[] GetPortRanges(string serviceName);

        /// <summary>
        /// Each value type comes as a pair: a nullable form that takes only the name, and a form
        /// that also takes a defaultValue.
        /// </summary>
        public abstract int? GetSpecificPropertyAsInt(string name);
        public abstract int GetSpecificPropertyAsInt(string name, int defaultValue);
        public abstract bool? GetSpecificPropertyAsBool(string name);
        public abstract bool GetSpecificPropertyAsBool(string name, bool defaultValue);
        public abstract float? GetSpecificPropertyAsFloat(string name);
        public abstract float GetSpecificPropertyAsFloat(string name, float defaultValue);
        /// <summary>
        /// From here on, the reference-type getters take an optional defaultValue that is null when
        /// omitted.
        /// </summary>
        public abstract string GetSpecificPropertyAsString(string name, string defaultValue = null);
        public abstract Range GetSpecificPropertyAsRange(string name, Range defaultValue = null);
        /// <summary>
        /// A resolution is a pair of an optional ResolutionID and a Resolution; the nullable form
        /// wraps the whole pair.
        /// </summary>
        public abstract KeyValuePair<ResolutionID?, Resolution>? GetSpecificPropertyAsResolution(string name);
        public abstract KeyValuePair<ResolutionID?, Resolution> GetSpecificPropertyAsResolution(string name, KeyValuePair<ResolutionID?, Resolution> defaultValue);
        public abstract int[] GetSpecificPropertyAsIntArray(string name, int[] defaultValue = null);
        public abstract bool[] GetSpecificPropertyAsBoolArray(string name, bool[] defaultValue = null);
        public abstract float[] GetSpecificPropertyAsFloatArray(string name, float[] defaultValue = null);
        public abstract Range[] GetSpecificPropertyAsRangeArray(string name, Range[] defaultValue = null);
        public abstract string[] GetSpecificPropertyAsStringArray(string name, string[] defaultValue = null);
        public abstract KeyValuePair<ResolutionID?, Resolution>[] GetSpecificPropertyAsResolutionArray(string name, KeyValuePair<ResolutionID?, Resolution>[] defaultValue = null);

        /// <summary>
        /// The overload is chosen from the value's static type at compile time. Passing 3 binds to
        /// int and 3f to float. A double such as 3.0 binds to none, and a bare null is ambiguous
        /// among the reference-type overloads.
        /// </summary>
        public abstract void SetSpecificProperty(string name, int value);
        public abstract void SetSpecificProperty(string name, bool value);
        public abstract void SetSpecificProperty(string name, float value);
        public abstract void SetSpecificProperty(string name, string value);
        public abstract void SetSpecificProperty(string name, Range value);
        public abstract void SetSpecificProperty(string name, KeyValuePair<ResolutionID?, Resolution> value);
        public abstract void SetSpecificProperty(string name, int[] value);
        public abstract void SetSpecificProperty(string name, bool[] value);
        public abstract void SetSpecificProperty(string name, float[] value);
        public abstract void SetSpecificProperty(string name, string[] value);
        public abstract void SetSpecificProperty(string name, Range[] value);
        public abstract void SetSpecificProperty(string name, KeyValuePair<ResolutionID?, Resolution>[] value);
    }
}
