using System;
using System.Collections.Generic;
using System.Text;
using Syravex.CommonFoundation.VideoCommon;

namespace Syravex.CommonFoundation.IpCamAdaptorCfg
{
    /// <summary>
    /// Encoder setup (has been called encoder definition prior to version 7.6) defines what encoder is configured, resolution, compression, framerate and other settings.
    /// </summary>
    [Serializable]
    public class EncoderProfile
    {
        /// <summary>
        /// Setup identifier
        /// </summary>
        public string Id { get; private set; }

        /// <summary>
        /// Index of the profile: -1 means unavailable
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// Dictionary of encoders (contains encoder <>resolution mapping.
        /// </summary>
        public Dictionary<uint, Encoder> Encoders { get; private set; }

        /// <summary>
        /// The dictionary is kept by reference. A null dictionary makes ContainEncoderIds throw.
        /// </summary>
        public EncoderProfile(string id, Dictionary<uint, Encoder> encoders)
        {
            Id = id;
            Encoders = encoders;
        }

        /// <summary>
        /// True only if the profile has at least one encoder and every requested ID is present.
        /// </summary>
        public bool ContainEncoderIds(params uint[] encodersIds)
        {
            var same = true;
            // With no IDs requested, the result is true only when Encoders is not empty.
            if (Encoders.Count > 0)
            {
                foreach (var encoderId in encodersIds)
                {
                    if (!Encoders.ContainsKey(encoderId))
                    {
                        same = false;
                        break;
                    }
                }
            }
            else
            {
                same = false;
            }
            return same;
        }
    }
}
