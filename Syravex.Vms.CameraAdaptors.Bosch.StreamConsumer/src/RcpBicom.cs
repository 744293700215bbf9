/*
 * Builds a write request for the Bicom opcode whose octet payload is hex text: the command as
 * eight digits, the direction as two, and optionally a value as four.
 */
namespace Syravex.Vms.CameraAdaptors.Bosch.StreamConsumer.Rcp
{
    public class RcpBicom : RcpRequest
    {
        public RcpBicom(RcpBicomOpCodes cmd, RcpBicomDirection dir)
            : base(RcpOpCodes.Bicom, RcpDirection.WRITE, RcpType.P_OCTET)
        {
            var pload = new RcpPayload();
            pload.WriteString(string.Format("{0:X8}{1:X2}", (int)cmd, (byte)dir));
            Payload = pload;
        }

        public RcpBicom(RcpBicomOpCodes cmd, RcpBicomDirection dir, int value)
            : base(RcpOpCodes.Bicom, RcpDirection.WRITE, RcpType.P_OCTET)
        {
            var pload = new RcpPayload();
            // Example: cmd 0x1, dir 2 and value 300 give "0000000102012C"; X4 is a minimum width,
            // so values above 0xFFFF print more digits.
            pload.WriteString(string.Format("{0:X8}{1:X2}{2:X4}", (int)cmd, (byte)dir, value));
            Payload = pload;
        }
    }
}
