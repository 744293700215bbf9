/*
 * Reads a device's configuration capability list over RCP and exposes its video elements. From
 * these it derives the supported compression modes and frame sizes. The constructor sends the
 * request and parses the reply at once, so each instance reflects one round trip. Both static
 * helpers build a fresh instance, so every call queries the device again. The reply starts with a
 * 0xBABA tag, a version and a section count, and each section carries a type, a byte size and an
 * element count. Video elements are parsed into VideoElementList, while other sections are skipped
 * by their size.
 */
namespace Syravex.Vms.CameraAdaptors.Bosch.StreamConsumer.Rcp
{
    using System;
    using System.Collections.Generic;

    using Syravex.Vms.ServiceSDK.Common;
    using Syravex.Vms.ServiceSDK.Common.SdkHelpers;

    public class RcpGetConfigurationCapabilityList
    {
        /// <summary>
        /// Set before any parsing, so it is non-null after construction; it stays empty when the
        /// request fails or the tag does not match.
        /// </summary>
        public List<VideoElement> VideoElementList { get; private set; }

        public ReplyPayload Payload { get; private set; }
        public Section VideoSection { get; private set; }
        public Section AudioSection { get; private set; }
        public Section SerialSection { get; private set; }
        public Section IoSection { get; private set; }
        public Section CameraDataSection { get; private set; }

        /// <summary>
        /// Performs network I/O; a failed request does not throw here but leaves the lists and
        /// sections empty or null.
        /// </summary>
        public RcpGetConfigurationCapabilityList(HttpCommunicationHelper helper)
        {
            this.Get(this.GetConfigurationCapabilityList(helper));
        }

        /// <summary>
        /// Maps a mode to its bit in VideoElement.m_compression. Any mode other than H264, Mpeg4 or
        /// JPEG throws InvalidEnumArgumentException.
        /// </summary>
        private VideoElementCompression CompressionModeEnumToVideoElementCompression(
            CompressionModeEnum compressionMode)
        {
            switch (compressionMode)
            {
                case CompressionModeEnum.H264:
                    return VideoElementCompression.VIDEO_COMP_H264;
                case CompressionModeEnum.Mpeg4:
                    return VideoElementCompression.VIDEO_COMP_MPEG4;
                case CompressionModeEnum.JPEG:
                    return VideoElementCompression.VIDEO_COMP_JPEG;
                default:
                    throw new System.ComponentModel.InvalidEnumArgumentException(
                        string.Format("CompressionModeEnum {0}", compressionMode));
            }
        }

        private void Get(RcpPayload rcpPayload)
        {
            VideoElementList = new List<VideoElement>();

            // A null payload means the request failed; Payload and every Section property then
            // stay null.
            if (rcpPayload == null) return;
            rcpPayload.Reset();

            // get Payload
            Payload = new ReplyPayload();
            Payload.m_tag = rcpPayload.ReadUShortAdv();
            // On a tag mismatch, Payload holds only the tag, and version and section count stay
            // zero.
            if (Payload.m_tag != 0xBABA) return;

            // get protocol version
            Payload.m_version = rcpPayload.ReadUShortAdv();

            // get number of sections
            Payload.m_nbSection = rcpPayload.ReadUShortAdv();

            for (int i = 0; i < Payload.m_nbSection; i++)
            {
                // get type
                Section section = new Section();
                // Values outside SectionType still cast and fall to the default branch, which
                // skips them.
                section.m_type = (SectionType)rcpPayload.ReadUShortAdv();

                // get section block length
                section.m_size = rcpPayload.ReadUShortAdv();

                // get nb of elements
                section.m_nbElement = rcpPayload.ReadUShortAdv();


                switch (section.m_type)
                {
                    case SectionType.Video:
                        // record
                        this.VideoSection = section;

                        // build list
                        for (int j = 0; j < this.VideoSection.m_nbElement; j++)
                        {
                            // Each video element is five ushorts, 10 bytes. Reading is driven by
                            // m_nbElement, not by the section's m_size.
                            VideoElement videoElement = new VideoElement();
                            videoElement.m_type = (VideoElementType)rcpPayload.ReadUShortAdv();
                            videoElement.m_identifier = rcpPayload.ReadUShortAdv();
                            videoElement.m_compression = rcpPayload.ReadUShortAdv();
                            videoElement.m_inputNo = rcpPayload.ReadUShortAdv();
                            videoElement.m_resolution = rcpPayload.ReadUShortAdv();

                            this.VideoElementList.Add(videoElement);
                        }
                        // This return ends the whole parse, so sections placed after the video
                        // section are never read. Audio, Serial, Io and CameraData are set only if
                        // they come before it.
                        return;
                    case SectionType.Audio:
                        this.AudioSection = section;

                        // Reads m_size bytes into a throwaway buffer just to move past the section
                        // body.
                        rcpPayload.ReadByteArrayAdv(new byte[section.m_size], section.m_size);
                        break;
                    case SectionType.Serial:
                        this.SerialSection = section;

                        rcpPayload.ReadByteArrayAdv(new byte[section.m_size], section.m_size);
                        break;
                    case SectionType.Io:
                        this.IoSection = section;

                        rcpPayload.ReadByteArrayAdv(new byte[section.m_size], section.m_size);
                        break;
                    case SectionType.CameraData:
                        this.CameraDataSection = section;

                        rcpPayload.ReadByteArrayAdv(new byte[section.m_size], section.m_size);
                        break;
                    // Unknown section types are skipped the same way and are not recorded in any
                    // property.
                    default:                        
                        rcpPayload.ReadByteArrayAdv(new byte[section.m_size], section.m_size);
						break;
                }
            }
        }

        /// <summary>
        /// Returns null whenever SendRequest returns false. That covers transport failure and also
        /// replies containing "&lt;err&gt;", even though a response object exists for the latter.
        /// </summary>
        public RcpPayload GetConfigurationCapabilityList(HttpCommunicationHelper helper)
        {
            var request = new RcpRequest(RcpOpCodes.CapabilityList, RcpDirection.READ, RcpType.P_OCTET, 1);
            var http = new RcpHttpWrapper(helper);

            RcpResponse response;
            if (http.SendRequest(request, out response))
            {
                return response.Output;
            }
            return null;
        }

        /// <summary>
        /// Checks only encoder elements and adds each mode once, in the fixed order Mpeg4, H264,
        /// JPEG. Example: encoders with masks 0x06 and 0x0C give [Mpeg4, H264, JPEG]. The MPEG2 bit
        /// is ignored.
        /// </summary>
        public static List<CompressionModeEnum> GetSupportedCompression(HttpCommunicationHelper helper)
        {
            RcpGetConfigurationCapabilityList r = new RcpGetConfigurationCapabilityList(helper);

            List<CompressionModeEnum> supportedCompression = new List<CompressionModeEnum>();

            foreach (var videoElement in r.VideoElementList)
            {
                if (videoElement.m_type == RcpGetConfigurationCapabilityList.VideoElementType.VIDEO_ENCODER)
                {
                    if ((videoElement.m_compression & (ushort)RcpGetConfigurationCapabilityList.VideoElementCompression.VIDEO_COMP_MPEG4) != 0 && !supportedCompression.Contains(CompressionModeEnum.Mpeg4))
                    {
                        supportedCompression.Add(CompressionModeEnum.Mpeg4);
                    }

                    if ((videoElement.m_compression & (ushort)RcpGetConfigurationCapabilityList.VideoElementCompression.VIDEO_COMP_H264) != 0 && !supportedCompression.Contains(CompressionModeEnum.H264))
                    {
                        supportedCompression.Add(CompressionModeEnum.H264);
                    }

                    if ((videoElement.m_compression & (ushort)RcpGetConfigurationCapabilityList.VideoElementCompression.VIDEO_COMP_JPEG) != 0 && !supportedCompression.Contains(CompressionModeEnum.JPEG))
                    {
                        supportedCompression.Add(CompressionModeEnum.JPEG);
                    }
                }
            }

            return supportedCompression;
        }

        /// <summary>
        /// Collects frame sizes for encoder elements that support the requested compression. NTSC
        /// picks the 120/240/480-line variants, and any other standard picks 144/288/576.
        /// List.Contains, using ResolutionInfo's equality, keeps each size once in order of first
        /// appearance.
        /// </summary>
        public static ResolutionInfo[] GetSupportedResolution(HttpCommunicationHelper helper, CompressionModeEnum compressionMode, VideoInputStandardEnum standard, string strModelId)
        {
            RcpGetConfigurationCapabilityList r = new RcpGetConfigurationCapabilityList(helper);

            List<ResolutionInfo> retResolutionInfo = new List<ResolutionInfo>();

            foreach (var videoElement in r.VideoElementList)
            {
                // The && short-circuits, so the compression mapping, which can throw, runs only
                // for encoder elements; with no encoders an unmapped mode returns an empty array
                // instead of throwing.
                if (videoElement.m_type == RcpGetConfigurationCapabilityList.VideoElementType.VIDEO_ENCODER
                    && (videoElement.m_compression & (ushort)r.CompressionModeEnumToVideoElementCompression(compressionMode)) != 0)
                {
                    // For models where Utils.HasHDStream is true, the QCIF, CIF and 2CIF bits are
                    // ignored even when set.
                    if (!Utils.HasHDStream(strModelId))
                    {
                        if ((videoElement.m_resolution & (ushort)VideoElementResolution.VIDEO_RESO_QCIF) != 0)
                        {
                            ResolutionInfo ri = standard == VideoInputStandardEnum.Ntsc
                                                    ? new ResolutionInfo(176, 120)
                                                    : new ResolutionInfo(176, 144);
                            if (!retResolutionInfo.Contains(ri))
                            {
                                retResolutionInfo.Add(ri);
                            }
                        }

                        if ((videoElement.m_resolution & (ushort)VideoElementResolution.VIDEO_RESO_CIF) != 0)
                        {
                            ResolutionInfo ri = standard == VideoInputStandardEnum.Ntsc
                                                    ? new ResolutionInfo(352, 240)
                                                    : new ResolutionInfo(352, 288);
                            if (!retResolutionInfo.Contains(ri))
                            {
                                retResolutionInfo.Add(ri);
                            }
                        }

                        if ((videoElement.m_resolution & (ushort)VideoElementResolution.VIDEO_RESO_2CIF) != 0)
                        {
                            ResolutionInfo ri = standard == VideoInputStandardEnum.Ntsc
                                                    ? new ResolutionInfo(704, 240)
                                                    : new ResolutionInfo(704, 288);
                            if (!retResolutionInfo.Contains(ri))
                            {
                                retResolutionInfo.Add(ri);
                            }
                        }
                    }

                    // 4CIF is offered for every model: 704x480 for NTSC and 704x576 otherwise.
                    if ((videoElement.m_resolution & (ushort)VideoElementResolution.VIDEO_RESO_4CIF) != 0)
                    {
                        ResolutionInfo ri = standard == VideoInputStandardEnum.Ntsc
                                                ? new ResolutionInfo(704, 480)
                                                : new ResolutionInfo(704, 576);
                        if (!retResolutionInfo.Contains(ri))
                        {
                            retResolutionInfo.Add(ri);
                        }
                    }

                    // QVGA, VGA, HD720 and HD1080 have fixed sizes independent of the video
                    // standard. The CUSTOM bit produces no entry.
                    if ((videoElement.m_resolution & (ushort)VideoElementResolution.VIDEO_RESO_QVGA) != 0)
                    {
                        ResolutionInfo ri = new ResolutionInfo(320, 240);
                        if (!retResolutionInfo.Contains(ri))
                        {
                            retResolutionInfo.Add(ri);
                        }
                    }

                    if ((videoElement.m_resolution & (ushort)VideoElementResolution.VIDEO_RESO_VGA) != 0)
                    {
                        ResolutionInfo ri = new ResolutionInfo(640, 480);
                        if (!retResolutionInfo.Contains(ri))
                        {
                            retResolutionInfo.Add(ri);
                        }
                    }

                    if ((videoElement.m_resolution & (ushort)VideoElementResolution.VIDEO_RESO_HD720) != 0)
                    {
                        ResolutionInfo ri = new ResolutionInfo(1280, 720);
                        if (!retResolutionInfo.Contains(ri))
                        {
                            retResolutionInfo.Add(ri);
                        }
                    }

                    if ((videoElement.m_resolution & (ushort)VideoElementResolution.VIDEO_RESO_HD1080) != 0)
                    {
                        ResolutionInfo ri = new ResolutionInfo(1920, 1080);
                        if (!retResolutionInfo.Contains(ri))
                        {
                            retResolutionInfo.Add(ri);
                        }
                    }
                }
            }

            return retResolutionInfo.ToArray();
        }
        #region Nested type: ReplyPayload

        /// <summary>
        /// Holds the three header fields read first from the reply; only m_tag is checked.
        /// </summary>
        public class ReplyPayload
        {
            internal ushort m_tag;
            internal ushort m_version;
            internal ushort m_nbSection;
        }

        #endregion

        #region Nested type: Section

        /// <summary>
        /// Header of one reply section; m_size is used to skip non-video sections.
        /// </summary>
        public class Section
        {
            public SectionType m_type;
            public ushort m_size;
            public ushort m_nbElement;
        }

        #endregion

        #region Nested type: SectionType

        /// <summary>
        /// Values start at 1 and increase by one: Video 1 through CameraData 5.
        /// </summary>
        public enum SectionType
        {
            Video = 1,
            Audio,
            Serial,
            Io,
            CameraData,
        }

        #endregion

        #region Nested type: VideoElement

        /// <summary>
        /// m_compression and m_resolution are bit masks tested against VideoElementCompression and
        /// VideoElementResolution.
        /// </summary>
        public class VideoElement
        {
            internal VideoElementType m_type;
            internal ushort m_identifier;
            internal ushort m_compression;
            internal ushort m_inputNo;
            internal ushort m_resolution;
        }

        #endregion

        #region Nested type: VideoElementCompression

        /// <summary>
        /// These bits differ from RcpCoderList.ECodingCapabilities (MPEG4 is 0x02 here but 0x04
        /// there), so masks from the two replies cannot be mixed.
        /// </summary>
        public enum VideoElementCompression
        {
            VIDEO_COMP_MPEG2 = 0x01,
            VIDEO_COMP_MPEG4 = 0x02,
            VIDEO_COMP_H264 = 0x04,
            VIDEO_COMP_JPEG = 0x08,
        }

        #endregion

        #region Nested type: VideoElementResolution

        public enum VideoElementResolution
        {
            VIDEO_RESO_QCIF = 0x001,
            VIDEO_RESO_CIF = 0x002,
            VIDEO_RESO_2CIF = 0x004,
            VIDEO_RESO_4CIF = 0x008,
            VIDEO_RESO_CUSTOM = 0x010,
            VIDEO_RESO_QVGA = 0x020,
            VIDEO_RESO_VGA = 0x040,
            VIDEO_RESO_HD720 = 0x080,
            VIDEO_RESO_HD1080 = 0x100
        }

        #endregion

        #region Nested type: VideoElementType

        /// <summary>
        /// Only VIDEO_ENCODER elements are used by the static helpers; decoders are parsed but then
        /// skipped.
        /// </summary>
        public enum VideoElementType
        {
            VIDEO_ENCODER = 0x01,
            VIDEO_DECODER = 0x02,
        }

        #endregion
    }
}
