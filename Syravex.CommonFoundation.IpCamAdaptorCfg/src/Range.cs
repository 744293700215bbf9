/*
 * Extends the common video range with an optional default value, so the default also counts in
 * equality, hashing and the text form.
 */
using System;
using Syravex.CommonFoundation.VideoCommon;

namespace Syravex.CommonFoundation.IpCamAdaptorCfg
{
    [Serializable]
    public class Range : VideoCommon.Range, IEquatable<Range>
    {
        public float? DefaultValue { get; set; }

        public Range(float min, float max, float incr, float? defaultValue = null)
            : base(min, max, incr)
        {
            DefaultValue = defaultValue;
        }

        public bool Equals(Range other)
        {
            return base.Equals(other) &&
                   other.DefaultValue == DefaultValue;
        }

        /// <summary>
        /// Any argument that is not this subclass becomes null through the cast before the typed
        /// comparison.
        /// </summary>
        public override bool Equals(VideoCommon.Range other)
        {
            return Equals(other as Range);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as Range);
        }

        public override int GetHashCode()
        {
            // The base hash is multiplied by 397, then XORed with the default's hash, or with 0
            // when there is no default.
            return base.GetHashCode() * 397 ^ (DefaultValue.HasValue ? DefaultValue.GetHashCode() : 0);
        }

        public override string ToString()
        {
            // A missing default prints as "null", e.g. "default=null".
            return string.Format("min={0} max={1} incr={2} default={3}",
                Min, Max, Incr, DefaultValue.HasValue ? Convert.ToString(DefaultValue.Value) : "null");
        }
    }
}
