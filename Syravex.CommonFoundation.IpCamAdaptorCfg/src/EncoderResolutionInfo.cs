using System;
using System.Collections.Generic;
using System.Linq;
using Syravex.CommonFoundation.VideoCommon;

namespace Syravex.CommonFoundation.IpCamAdaptorCfg
{
    /// <summary>
    /// Contains encoder resolution information
    /// </summary>
    [Serializable]
    public class EncoderResolutionInfo
    {
        /// <summary>
        /// Defines the resolution of the encoder
        /// </summary>
        public Resolution Resolution { get; private set; }

        /// <summary>
        /// Defines the resolution ID of the resolution
        /// </summary>
        public ResolutionID ResolutionID { get; private set; }

        /// <summary>
        /// Contains all supported framerates at specific resolution. I.e. framerates supported while resolution is
        /// resolutionX and actual framerate is frameRateX.
        /// </summary>
        /// Can be left empty if framerate setting is not supported
        public float[] FrameRates { get; private set; }

        /// <summary>
        /// Maximum frame rate at this resolution
        /// </summary>
        public float MaxFps 
        { 
            get 
            { 
                // An empty FrameRates array gives negative infinity, and a null array throws.
                var max = float.NegativeInfinity;
                foreach(var rate in FrameRates)
                {
                    // Math.Max returns NaN if any rate is NaN.
                    max =  Math.Max(max, rate);
                }
                return max;
            } 
        }

        public EncoderResolutionInfo(Resolution resolution, ResolutionID resolutionId, float[] frameRates)
        {
            Resolution = resolution;
            ResolutionID = resolutionId;
            FrameRates = frameRates;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            var encoderResolutionInfo = obj as EncoderResolutionInfo;
            return encoderResolutionInfo != null && Equals(encoderResolutionInfo);
        }

        public bool Equals(EncoderResolutionInfo other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            var same = false;
            // A count-and-membership test ignores order but not multiplicity. {5,5,10} equals
            // {5,10,10}.
            var frameRates = new List<float>(FrameRates);
            var otherFrameRates = new List<float>(other.FrameRates);
            if (frameRates.Count == otherFrameRates.Count)
            {
                same = true;
                foreach (var frameRate in frameRates)
                {
                    if (!otherFrameRates.Contains(frameRate))
                    {
                        same = false;
                        break;
                    }
                }
            }

            // Resolution.Equals is called on the other object, so a null Resolution there throws.
            return other.Resolution.Equals(Resolution) &&
                   other.ResolutionID == ResolutionID &&
                   same;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Only the number of frame rates is hashed, since Equals ignores order and
                // multiplicity of the values and requires the counts to match.
                return (ResolutionID.GetHashCode()*397 ^ Resolution.GetHashCode())*397 ^ FrameRates.Length;
            }
        }
    }
}
