/*
 * Describes one encoder of a device: its id, the compression mode strings it accepts, the
 * resolutions it offers with their rate lists, and an optional cap on simultaneous connections.
 * The legacy constructor turns enum modes into description strings before delegating, and the
 * legacy SupportedCompressionModes getter turns the stored strings back, keeping only the four
 * legacy modes. Resolution lookups scan ResolutionInfoList on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Syravex.CommonFoundation.VideoCommon;

namespace Syravex.CommonFoundation.IpCamAdaptorCfg
{

    /// <summary>
    /// Defines an encoder</summary>
    /// <remarks>
    /// <para>Every compression mode in SupportedCompressionModes must be defined somewhere in AdaptorConfig.CompressionModeDefinition.</para>
    /// <para>MPEG4CompressionModeGroups isn't used by VmsCore and is optional.</para>
    /// </remarks>
    [Serializable]
    public class Encoder
    {
        /// <summary>
        /// ID of the Encoder.
        /// </summary>
        /// <remarks>
        /// Unique in one device
        /// </remarks>
        public uint Id { get; set; }
        /// <summary>
        /// Strings that match none of the four legacy descriptions are dropped before conversion,
        /// so a newer mode string never appears in this list. A null
        /// SupportedCompressionModesAsString makes this getter throw.
        /// </summary>
        [Obsolete("This is for using with VMS core prior to 7.6", false)]
        public List<VideoCompressionMode> SupportedCompressionModes { get { return SupportedCompressionModesAsString.Where(s => s.Equals(Helpers.ConvertVideoCompressionModeToString(VideoCompressionMode.PCM_9_6KBitsSec_Multicast)) || s.Equals(Helpers.ConvertVideoCompressionModeToString(VideoCompressionMode.PCM_9_6MSec)) || s.Equals(Helpers.ConvertVideoCompressionModeToString(VideoCompressionMode.MJPEG)) || s.Equals(Helpers.ConvertVideoCompressionModeToString(VideoCompressionMode.MPEG_4))).ToList().ConvertAll(Helpers.ConvertStringToVideoCompressionMode); }
        }
        /// <summary>
        /// List of compression modes this encoder supports
        /// </summary>
        public List<string> SupportedCompressionModesAsString
        {
            get; private set;
        }

        public List<EncoderResolutionInfo> ResolutionInfoList { get; private set; }
        public int? MaxSimultaneousConnections { get; private set; }

        [Obsolete("This is for using with VMS core prior to 7.6", false)]
        public Encoder(uint id, List<VideoCompressionMode> supportedCompressionModes, List<EncoderResolutionInfo> resolutionInfoList, int? maxSimultaneousConnections = null):
        this(id, supportedCompressionModes.ConvertAll(Helpers.ConvertVideoCompressionModeToString), resolutionInfoList, maxSimultaneousConnections)
        {
        }

        public Encoder(uint id, List<string> supportedCompressionModesAsString, List<EncoderResolutionInfo> resolutionInfoList, int? maxSimultaneousConnections = null)
        {
            Id = id;
            // Both lists are stored by reference, not copied. A null list is accepted here, but
            // GetResolutionInfo and SupportedCompressionModes then throw.
            SupportedCompressionModesAsString = supportedCompressionModesAsString;
            ResolutionInfoList = resolutionInfoList;
            MaxSimultaneousConnections = maxSimultaneousConnections;
        }

        public EncoderResolutionInfo GetResolutionInfo(ResolutionID resolutionId)
        {
            // Returns the first entry whose ResolutionID matches, or null when none does; the list
            // is copied to an array on each call.
            return Array.Find(ResolutionInfoList.ToArray(), resInfo => resInfo.ResolutionID == resolutionId);
        }

        public EncoderResolutionInfo GetLargestResolutionInfo()
        {
            // check for empty encoder definitions
            if (ResolutionInfoList == null || ResolutionInfoList.Count == 0)
                return null;
            // Starting from the first entry means ties keep the earliest one: widths 640, 1280,
            // 1280 pick the first 1280. Only Width is compared, so height plays no part in the
            // choice.
            EncoderResolutionInfo largestResolutionEncoder = ResolutionInfoList[0];
            foreach (var resInfo in ResolutionInfoList)
            {
                if (resInfo.Resolution.Width > largestResolutionEncoder.Resolution.Width)
                {
                    largestResolutionEncoder = resInfo;
                }
            }
            return largestResolutionEncoder;
        }
    }
}
