/*
 * Declares serial-link settings, all held as strings, and a SerialPortType enum of RS232 and RS422
 * that no member of this interface uses.
 */
namespace Syravex.VideoSolutions.Adaptors.Services.VMD.Common
{
    public enum SerialPortType
    {
        RS232,
        RS422
    }

    public interface ISerialPortConfiguration
    {
        string SerialPort_BitRate { get; set; }  
        string SerialPort_StopBits { get; set; }
        string SerialPort_DataBits { get; set; }
        string SerialPort_Parity { get; set; }
        string SerialPort_Handshake { get; set; }
        string SerialPortLineDriver { get; set; }
    }
}
