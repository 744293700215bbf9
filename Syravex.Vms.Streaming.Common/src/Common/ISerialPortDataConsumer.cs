/*
 * Two-way serial channel: raises SerialDataReceived for incoming data and sends byte arrays
 * through SendData.
 */
namespace Syravex.Vms.Streaming.Common
{
    public interface ISerialPortDataConsumer
    {
        event SerialDataReceivedDelegate SerialDataReceived;

        void SendData(byte[] data);
    }
}
