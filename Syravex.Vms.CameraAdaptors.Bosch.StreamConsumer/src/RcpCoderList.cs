/*
 * Queries a device's coder list over RCP and returns the reply either as raw bytes or as fixed
 * 16-byte records. It also has helpers that render coding and resolution bit masks as text. Each
 * network method builds a CoderList read request for index 1 and sends it through RcpHttpWrapper.
 * It then reads the reply payload in an unbounded loop that ends only when a read throws.
 * GetEncoderListSupportingH264OrMpeg4 builds on GetExtended and keeps only the coder numbers whose
 * capability mask has one of four video coding bits.
 */
namespace Syravex.Vms.CameraAdaptors.Bosch.StreamConsumer.Rcp
{
    using System.Collections.Generic;
    using System.Text;
    using Syravex.Vms.ServiceSDK.Common.SdkHelpers;

    public class RcpCoderList
    {
        public static byte[] GetCompact(HttpCommunicationHelper helper)
        {
            var request = new RcpRequest(RcpOpCodes.CoderList, RcpDirection.READ, RcpType.P_OCTET, 1);
            var http = new RcpHttpWrapper(helper);

            RcpResponse response;
            // The send result is ignored; if no response was produced, response is null and the
            // first read below throws, so an empty array is returned.
            http.SendRequest(request, out response);

            List<byte> res = new List<byte>();

            try
            {
                // The loop has no exit condition; running past the end of the payload throws, and
                // that is how reading stops.
                while (true)
                {
                    res.Add(response.Output.ReadByteAdv());
                }
            }
            catch (System.Exception ex)
            {
                // This runs on every call, including after a complete read, because the loop only
                // ends by an exception.
                helper.Logger.LogError(helper.AdaptorName, () => string.Format("GetCompact: EXCEPTION {0}", ex));
            }

            return res.ToArray();
        }

        /// <summary>
        /// Tests nine bits in a fixed order and appends each set bit's name followed by ", ", so
        /// the text keeps a trailing separator. Example: 0x44 gives "MPEG4, H264, ". Zero gives an
        /// empty string, and bits not listed, such as 0x01, are ignored.
        /// </summary>
        public static string GetCoding(ushort coding)
        {
            StringBuilder res = new StringBuilder();

            if ((coding & (ushort)ECodingCapabilities.H263) != 0)
            {
                res.Append("H263, ");
            }

            if ((coding & (ushort)ECodingCapabilities.MPEG4) != 0)
            {
                res.Append("MPEG4, ");
            }

            if ((coding & (ushort)ECodingCapabilities.MPEG2) != 0)
            {
                res.Append("MPEG2, ");
            }

            if ((coding & (ushort)ECodingCapabilities.META_DATA) != 0)
            {
                res.Append("META_DATA, ");
            }

            if ((coding & (ushort)ECodingCapabilities.H263_1998) != 0)
            {
                res.Append("H263_1998, ");
            }

            if ((coding & (ushort)ECodingCapabilities.H264) != 0)
            {
                res.Append("H264, ");
            }

            if ((coding & (ushort)ECodingCapabilities.JPEG) != 0)
            {
                res.Append("JPEG, ");
            }

            if ((coding & (ushort)ECodingCapabilities.RECODED_MEDIA) != 0)
            {
                res.Append("RECODED_MEDIA, ");
            }

            if ((coding & (ushort)ECodingCapabilities.MPEG2_PRGSTR) != 0)
            {
                res.Append("MPEG2_PRGSTR, ");
            }

            return res.ToString();

        }

        /// <summary>
        /// Works like GetCoding for resolution bits. Example: 0x180 gives "HD720, HD1080, ", and 0
        /// gives an empty string.
        /// </summary>
        public static string GetResolution(ushort resolution)
        {
            StringBuilder res = new StringBuilder();

            if ((resolution & (ushort)EResolutionCapabilities._QCIF) != 0)
            {
                res.Append("QCIF, ");
            }

            if ((resolution & (ushort)EResolutionCapabilities._CIF) != 0)
            {
                res.Append("CIF, ");
            }

            if ((resolution & (ushort)EResolutionCapabilities._2CIF) != 0)
            {
                res.Append("2CIF, ");
            }

            if ((resolution & (ushort)EResolutionCapabilities._4CIF) != 0)
            {
                res.Append("4CIF, ");
            }

            if ((resolution & (ushort)EResolutionCapabilities._CUSTOM) != 0)
            {
                res.Append("CUSTOM, ");
            }

            if ((resolution & (ushort)EResolutionCapabilities._QVGA) != 0)
            {
                res.Append("QVGA, ");
            }

            if ((resolution & (ushort)EResolutionCapabilities._VGA) != 0)
            {
                res.Append("VGA, ");
            }

            if ((resolution & (ushort)EResolutionCapabilities._HD720) != 0)
            {
                res.Append("HD720, ");
            }

            if ((resolution & (ushort)EResolutionCapabilities._HD1080) != 0)
            {
                res.Append("HD1080, ");
            }

            return res.ToString();

        }

        public static CoderListExtended[] GetExtended(HttpCommunicationHelper helper)
        {
            var pload = new RcpPayload();
            // Unlike GetCompact, this read request carries a fixed three-byte payload, and the
            // reply is parsed as the record layout below.
            pload.WriteByteArray(new byte[] { 1, 0, 1 });
            var request = new RcpRequest(RcpOpCodes.CoderList, RcpDirection.READ, RcpType.P_OCTET, 1, pload);
            var http = new RcpHttpWrapper(helper);

            RcpResponse response;
            http.SendRequest(request, out response);

            List<CoderListExtended> res = new List<CoderListExtended>();

            try
            {
                while (true)
                {
                    // Each record is six ushorts plus one uint, 16 bytes in wire order. A record
                    // cut short by the end of data throws before Add, so it is never returned.
                    CoderListExtended coder = new CoderListExtended();
                    coder.m_codingNbr = response.Output.ReadUShortAdv();
                    coder.m_codingCapabilities = response.Output.ReadUShortAdv();
                    coder.m_codingCurrent = response.Output.ReadUShortAdv();
                    coder.m_resolutionCapabilities = response.Output.ReadUShortAdv();
                    coder.m_resolutionCurrent = response.Output.ReadUShortAdv();
                    coder.m_reservedUSHORT = response.Output.ReadUShortAdv();
                    coder.m_reservedUINT32 = response.Output.ReadUIntAdv();
                    res.Add(coder);
                }
            }
            catch (System.Exception ex)
            {
                // An error is logged only when fewer than two complete records were parsed; the
                // normal end of a longer list stays silent.
                if (res.Count < 2)
                {
                    helper.Logger.LogError(helper.AdaptorName, () => string.Format("GetExtended: EXCEPTION {0}", ex));
                }
            }

            return res.ToArray();
        }

        /// <summary>
        /// Returns coder numbers in reply order for coders whose capability mask has the H263,
        /// MPEG4, H264 or H263_1998 bit. Example: 0x24 passes, while 0x80 (JPEG only) is left out.
        /// </summary>
        public static int[] GetEncoderListSupportingH264OrMpeg4(HttpCommunicationHelper helper)
        {
            CoderListExtended[] coders = GetExtended(helper);
            List<int> res = new List<int>();

            foreach (CoderListExtended coder in coders)
            {
                if ((coder.m_codingCapabilities & (ushort)ECodingCapabilities.H263) != 0
                    || (coder.m_codingCapabilities & (ushort)ECodingCapabilities.MPEG4) != 0
                    || (coder.m_codingCapabilities & (ushort)ECodingCapabilities.H264) != 0
                    || (coder.m_codingCapabilities & (ushort)ECodingCapabilities.H263_1998) != 0)
                {
                    res.Add(coder.m_codingNbr);
                }
            }

            return res.ToArray();
        }

        /// <summary>
        /// Field order matches the read order in GetExtended; the two reserved fields are read only
        /// to advance past them.
        /// </summary>
        public class CoderListExtended
        {
            internal ushort m_codingNbr;
            internal ushort m_codingCapabilities;
            internal ushort m_codingCurrent;
            internal ushort m_resolutionCapabilities;
            internal ushort m_resolutionCurrent;
            internal ushort m_reservedUSHORT;
            internal uint m_reservedUINT32;
        }

        /// <summary>
        /// Bit values used with the capability masks; 0x01 and the bits between 0x100 and 0x2000
        /// have no name here, so GetCoding skips them.
        /// </summary>
        public enum ECodingCapabilities
        {
            H263 = 0x02,
            MPEG4 = 0x04,
            MPEG2 = 0x08,
            META_DATA = 0x10,
            H263_1998 = 0x20,
            H264 = 0x40,
            JPEG = 0x80,
            RECODED_MEDIA = 0x4000,
            MPEG2_PRGSTR = 0x08000,
        };

        /// <summary>
        /// Bit values for resolution masks; the same values appear in
        /// RcpGetConfigurationCapabilityList.VideoElementResolution.
        /// </summary>
        internal enum EResolutionCapabilities
        {
            _QCIF = 0x01,
            _CIF = 0x02,
            _2CIF = 0x04,
            _4CIF = 0x08,
            _CUSTOM = 0x10,
            _QVGA = 0x20,
            _VGA = 0x40,
            _HD720 = 0x80,
            _HD1080 = 0x100,

        };
    }
}
