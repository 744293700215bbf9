/*
 * Backs the AdaptorConfig contract with answers that do not depend on the device. The legacy
 * encoder-profile, resolution, transport and port queries return null or empty results. Multicast
 * support is read from an optional table given to the constructor. Device-specific settings live
 * in one name-keyed dictionary of boxed values: every SetSpecificProperty overload writes into it,
 * and every GetSpecificPropertyAs overload reads back through the generic GetSpecificProperty,
 * which gives a value only when the stored object is a T. The overloads that take a default value
 * are built on the nullable ones, so the same type rule applies to both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Syravex.CommonFoundation.VideoCommon;

namespace Syravex.CommonFoundation.IpCamAdaptorCfg
{
    using Syravex.CommonFoundation.LogUtil;
    using Trace = Syravex.CommonFoundation.LogUtil.VideoTrace;
    using System.Xml.Serialization;

    /// <summary>
    /// Implementation of the AdaptorConfig abstract class.
    /// Provides all implementations that are common to all devices, abstract implementation allows for just
    /// implementing the virtual methods where behavior differs per device.
    /// </summary>
    [Serializable]
    internal class AdaptorConfigImpl 
        : AdaptorConfig
    {

        /// <summary>
        /// Maps a compression mode string to its multicast flag. It stays null when the
        /// two-argument constructor is used, which IsMulticastSupported treats as having no answer
        /// for any mode.
        /// </summary>
        private readonly Dictionary<string, bool> multicastSupportPerCompression;
        /// <summary>
        /// Values of every type share one set of names, so setting a name again replaces the old
        /// value even when the type differs. For example, SetSpecificProperty("x", 5) followed by
        /// SetSpecificProperty("x", "5") leaves only the string. Names are compared with the
        /// default case-sensitive string comparer.
        /// </summary>
        private readonly Dictionary<string, object> specificProperties = new Dictionary<string, object>();


        /// <summary>
        /// Constructor for a config with all default properties the driver provides
        /// </summary>
        /// <param name="brand">Name of the device the config is created for</param>
        /// <param name="model">Model of the device</param>
        public AdaptorConfigImpl(string brand, string model)
            : base(brand, model)
        {
        }

        /// <summary>
        /// Constructor that sets whether given compression mode supports multicast or not
        /// </summary>
        /// <param name="brand">Name of the device the config is created for</param>
        /// <param name="model">Model of the device</param>
        /// <param name="multicastSupportPerCompression">Compression modes and whether they support multicast</param>
        public AdaptorConfigImpl(string brand, string model, Dictionary<string, bool> multicastSupportPerCompression)
            : base(brand, model)
        {
            // The caller's dictionary is kept by reference, not copied, so later changes the
            // caller makes to it show up in IsMulticastSupported.
            this.multicastSupportPerCompression = multicastSupportPerCompression;
        }

        /// <summary>
        /// Returns null, not an empty list, for every encoder number, so callers of this base
        /// implementation must handle a missing list.
        /// </summary>
        protected override List<string> InternalGetSupportedCompressionModes(int encoderNb)
        {
            return null;
        }

        /// <summary>
        /// The Obsolete attribute has error set to true, so code that binds to this member fails to
        /// compile; the body only returns null.
        /// </summary>
        [Obsolete("This is for using with VMS core prior to 7.6", true)]
        public override EncoderProfile GetEncoderProfile(string encoderID, VideoCompressionMode compressionMode, Resolution resolution,
                                                       float frameRate)
        {
            return null;
        }

        /// <summary>
        /// Obsolete - do not use (method supported only for backwards compatibility)
        /// </summary>
        /// <param name="encoderParams">Encoder ID, compression, resolution and fps</param>
        /// <returns>The first profile that supports remaining parameters</returns>
        [Obsolete]
        public override EncoderProfile GetEncoderProfile(params EncoderParams[] encoderParams)
        {
            // Returns null for any parameters, including none, so no profile is ever matched by
            // this implementation.
            return null;
        }
        
        /// <summary>
        /// Returns null rather than an empty array, so callers that iterate the result need a null
        /// check.
        /// </summary>
        [Obsolete]
        public override EncoderProfile[] GetAllEncoderProfile(params EncoderParams[] encoderParams)
        {
            return null;
        }

        /// <summary>
        /// Obsolete - support in case only this virtual method is overriden
        /// </summary>
        /// <param name="encoderProfile">Predicate for the GetSupportedResolutions</param>
        /// <param name="encoderID">Encoder to get supported resolutions from</param>
        /// <param name="standard">Video standard (if PAL resolutions exist, should return them)</param>
        /// <returns>As the other overload</returns>
        [Obsolete]
        public override IList<Resolution> GetSupportedResolutions(EncoderProfile encoderProfile, string encoderID, VideoStandard standard)
        {
            // Builds a new empty list on each call, so a caller that adds to it changes nothing
            // held by this config.
            return new List<Resolution>();
        }

        [Obsolete("This is for using with VMS core prior to 7.6", true)]
        public override string[] GetTransportProtocols(VideoCompressionMode compressionMode, string predicate = "")
        {
            // The compression mode and predicate are ignored, and a new empty array is returned.
            return new string[0];
        }
        /// <summary>
        /// Obsolete - support in case only this virtual method is overriden
        /// </summary>
        /// <param name="transportProtocol">Protocol</param>
        /// <returns>As the obsolete overload</returns>
        public override string GetTransportProtocol(TransportProtocol transportProtocol)
        {
            // Returns null for every protocol value, so callers get no text form from this
            // implementation.
            return null;
        }

        [Obsolete("This is for using with VMS core prior to 7.6", true)]
        public override bool? IsMulticastSupported(VideoCompressionMode compressionMode)
        {
            // Turns the enum into its description string through Helpers and asks the string
            // overload, so both overloads read the same table.
            return IsMulticastSupported(Helpers.ConvertVideoCompressionModeToString(compressionMode));
        }

        /// <summary>
        /// Reads the multicast table given to the constructor; null when there is none or the mode
        /// is not in it.
        /// </summary>
        public override bool? IsMulticastSupported(string compressionMode)
        {
            // A null table and a mode that is absent from it both give null, so callers cannot
            // tell "no table" from "unknown mode". The lookup uses whatever comparer the caller's
            // dictionary was built with.
            bool supported;
            if (multicastSupportPerCompression != null && multicastSupportPerCompression.TryGetValue(compressionMode, out supported))
                return supported;
            return null;
        }

        public override Range[] GetPortRanges(string serviceName)
        {
            // Returns an empty array for every service name, so there are no port ranges by
            // default.
            return new Range[0];
        }

        public override int? GetSpecificPropertyAsInt(string name)
        {
            // No conversion is attempted: a value stored as 5f or as "5" yields null here, because
            // the boxed object is not an int.
            int value;
            if (GetSpecificProperty(name, out value))
                return value;
            return null;
        }

        public override int GetSpecificPropertyAsInt(string name, int defaultValue)
        {
            // Falls back to defaultValue only when the nullable overload returns null, so a stored
            // 0 comes back as 0 and is not replaced by the default.
            var nullable = GetSpecificPropertyAsInt(name);
            return (nullable != null) ? (nullable.GetValueOrDefault()) : defaultValue;
        }

        public override bool? GetSpecificPropertyAsBool(string name)
        {
            bool value;
            if (GetSpecificProperty(name, out value))
                return value;
            return null;
        }

        public override bool GetSpecificPropertyAsBool(string name, bool defaultValue)
        {
            var nullable = GetSpecificPropertyAsBool(name);
            return (nullable != null) ? (nullable.GetValueOrDefault()) : defaultValue;
        }

        public override float? GetSpecificPropertyAsFloat(string name)
        {
            // An int stored under the name is not widened: SetSpecificProperty("fps", 15) followed
            // by this call returns null.
            float value;
            if (GetSpecificProperty(name, out value))
                return value;
            return null;
        }

        public override float GetSpecificPropertyAsFloat(string name, float defaultValue)
        {
            var nullable = GetSpecificPropertyAsFloat(name);
            return (nullable != null) ? (nullable.GetValueOrDefault()) : defaultValue;
        }

        public override string GetSpecificPropertyAsString(string name, string defaultValue = null)
        {
            // A stored null string fails the is test, because null is never "is string", so
            // defaultValue is returned instead of the null that was set.
            string value;
            if (GetSpecificProperty(name, out value))
                return value;
            return defaultValue;
        }

        public override Range GetSpecificPropertyAsRange(string name, Range defaultValue = null)
        {
            Range value;
            if (GetSpecificProperty(name, out value))
                return value;
            return defaultValue;
        }

        public override KeyValuePair<ResolutionID?, Resolution>? GetSpecificPropertyAsResolution(string name)
        {
            // The pair is stored boxed, and the type test passes only for exactly
            // KeyValuePair<ResolutionID?, Resolution>. A pair whose key type is ResolutionID, not
            // nullable, is reported as absent.
            KeyValuePair<ResolutionID?, Resolution> value;
            if (GetSpecificProperty(name, out value))
                return value;
            return null;
        }

        public override KeyValuePair<ResolutionID?, Resolution> GetSpecificPropertyAsResolution(string name, KeyValuePair<ResolutionID?, Resolution> defaultValue)
        {
            // GetValueOrDefault is only reached when a value exists, so it returns the stored pair
            // and never an empty pair.
            var nullable = GetSpecificPropertyAsResolution(name);
            return (nullable != null) ? nullable.GetValueOrDefault() : defaultValue;
        }

        public override int[] GetSpecificPropertyAsIntArray(string name, int[] defaultValue = null)
        {
            // Returns the stored array itself, not a copy, so writing to its elements changes what
            // later reads of the same name return.
            int[] value;
            if (GetSpecificProperty(name, out value))
                return value;
            return defaultValue;
        }

        public override bool[] GetSpecificPropertyAsBoolArray(string name, bool[] defaultValue = null)
        {
            bool[] value;
            if (GetSpecificProperty(name, out value))
                return value;
            return defaultValue;
        }

        public override float[] GetSpecificPropertyAsFloatArray(string name, float[] defaultValue = null)
        {
            float[] value;
            if (GetSpecificProperty(name, out value))
                return value;
            return defaultValue;
        }

        public override Range[] GetSpecificPropertyAsRangeArray(string name, Range[] defaultValue = null)
        {
            Range[] value;
            if (GetSpecificProperty(name, out value))
                return value;
            return defaultValue;
        }

        public override string[] GetSpecificPropertyAsStringArray(string name, string[] defaultValue = null)
        {
            string[] value;
            if (GetSpecificProperty(name, out value))
                return value;
            return defaultValue;
        }

        public override KeyValuePair<ResolutionID?, Resolution>[] GetSpecificPropertyAsResolutionArray(string name, KeyValuePair<ResolutionID?, Resolution>[] defaultValue = null)
        {
            KeyValuePair<ResolutionID?, Resolution>[] value;
            if (GetSpecificProperty(name, out value))
                return value;
            return defaultValue;
        }

        public override void SetSpecificProperty(string name, int value)
        {
            // Each setter stores the value under name and replaces any earlier entry. A null name
            // throws ArgumentNullException from the dictionary indexer.
            specificProperties[name] = value;
        }

        public override void SetSpecificProperty(string name, bool value)
        {
            specificProperties[name] = value;
        }

        public override void SetSpecificProperty(string name, float value)
        {
            specificProperties[name] = value;
        }

        public override void SetSpecificProperty(string name, string value)
        {
            // A null string is stored, but the getters treat it as absent and return their
            // default.
            specificProperties[name] = value;
        }

        public override void SetSpecificProperty(string name, Range value)
        {
            specificProperties[name] = value;
        }

        public override void SetSpecificProperty(string name, KeyValuePair<ResolutionID?, Resolution> value)
        {
            specificProperties[name] = value;
        }

        public override void SetSpecificProperty(string name, int[] value)
        {
            // The array reference is kept as given, so later changes the caller makes to its
            // elements are seen by the matching getter.
            specificProperties[name] = value;
        }

        public override void SetSpecificProperty(string name, bool[] value)
        {
            specificProperties[name] = value;
        }

        public override void SetSpecificProperty(string name, float[] value)
        {
            specificProperties[name] = value;
        }

        public override void SetSpecificProperty(string name, string[] value)
        {
            specificProperties[name] = value;
        }

        public override void SetSpecificProperty(string name, Range[] value)
        {
            specificProperties[name] = value;
        }

        public override void SetSpecificProperty(string name, KeyValuePair<ResolutionID?, Resolution>[] value)
        {
            specificProperties[name] = value;
        }


        /// <summary>
        /// Shared by every typed getter. It returns true only when the name exists and the stored
        /// object passes the is T test; otherwise value is default(T) and false is returned, which
        /// each caller turns into null or its own default.
        /// </summary>
        private bool GetSpecificProperty<T>(string name, out T value)
        {
            object pValue;
            if (specificProperties.TryGetValue(name, out pValue) && pValue is T)
            {
                value = (T)pValue;
                return true;
            }
            value = default(T);
            return false;
        }
    }
}
