/*
 * Describes one RCP call and serializes it into an rcp.xml query string. A call consists of an
 * opcode, a direction, a payload type, a numeric index, and an optional session id and payload.
 * Every constructor delegates to RcpRequestCtor. ToString encodes the payload according to the
 * payload type.
 */
namespace Syravex.Vms.CameraAdaptors.Bosch.StreamConsumer.Rcp
{
    public class RcpRequest : RcpCall
    {
        private RcpPayload m_payload;

        public RcpRequest(RcpOpCodes cmd, RcpDirection dir, RcpType type)
        {
            // Index and session id default to 0, and no payload is attached.
            RcpRequestCtor(cmd, dir, type, 0, null, 0);
        }

        public RcpRequest(RcpOpCodes cmd, RcpDirection dir, RcpType type, int idx)
        {
            RcpRequestCtor(cmd, dir, type, idx, null, 0);
        }

        public RcpRequest(RcpOpCodes cmd, RcpDirection dir, RcpType type, int idx, RcpPayload payload)
        {
            RcpRequestCtor(cmd, dir, type, idx, payload, 0);
        }

        public RcpRequest(RcpOpCodes cmd, RcpDirection dir, RcpType type, int idx, RcpPayload payload, int sessionid)
        {
            RcpRequestCtor(cmd, dir, type, idx, payload, sessionid);
        }

        /// <summary>
        /// This is public, so it can also reinitialize an existing request.
        /// </summary>
        public void RcpRequestCtor(RcpOpCodes cmd, RcpDirection dir, RcpType type, int idx, RcpPayload payload,
                                   int sessionid)
        {
            Command = cmd;
            Direction = dir;
            PayloadType = type;
            m_payload = payload;
            NumericDescriptor = idx;
            SessionId = sessionid;
        }

        /// <summary>
        /// Write-only; subclasses such as RcpBicom use it to attach a payload after the base
        /// constructor has run.
        /// </summary>
        public RcpPayload Payload
        {
            set { m_payload = value; }
        }

        public override string ToString()
        {
            var ret = new System.Text.StringBuilder("rcp.xml?");	// construct request string manually
            // Example: an opcode value of 0x1F is written as "command=0x001F".
            ret.AppendFormat("command=0x{0:X4}", (ushort)Command);

            // Type and direction are written using their enum member names.
            ret.AppendFormat("&type={0}", PayloadType);
            ret.AppendFormat("&direction={0}", Direction);
            ret.AppendFormat("&num={0}", NumericDescriptor);
            // The session parameter is left out when SessionId is 0.
            if (SessionId != 0)
            {
                ret.AppendFormat("&sessionid=0x{0:X8}", SessionId);
            }
            if (!string.IsNullOrEmpty(Idstring))
            {
                ret.AppendFormat("&idstring={0}", System.Uri.EscapeDataString(Idstring));
            }

            // No payload parameter is added when the payload is null or empty.
            if (m_payload != null && m_payload.Size > 0)
            {
                switch (PayloadType)
                {
                    case RcpType.P_OCTET:
                        // The octet text is appended without escaping, so it must already be hex
                        // digits, as RcpBicom produces.
                        ret.AppendFormat("&payload=0x{0}", m_payload.ReadString());
                        break;
                    case RcpType.P_UNICODE:
                        ret.AppendFormat("&payload={0}", System.Uri.EscapeDataString(m_payload.ReadUnicode()));
                        break;
                    case RcpType.P_STRING:
                        ret.AppendFormat("&payload={0}", System.Uri.EscapeDataString(m_payload.ReadString()));
                        break;
                    case RcpType.F_FLAG:
                    case RcpType.T_OCTET:
                        // Payload types not handled by this switch add no payload parameter.
                        ret.AppendFormat("&payload=0x{0:X2}", m_payload.ReadByte());
                        break;
                    case RcpType.T_WORD:
                        ret.AppendFormat("&payload=0x{0:X4}", m_payload.ReadUShort());
                        break;
                    case RcpType.T_DWORD:
                    case RcpType.T_INT:
                        ret.AppendFormat("&payload=0x{0:X8}", m_payload.ReadUInt());
                        break;
                }
            }
            return ret.ToString();
        }
    }
}
