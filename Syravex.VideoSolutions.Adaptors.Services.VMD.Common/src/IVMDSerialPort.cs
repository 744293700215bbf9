/*
 * Declares starting and stopping a listener configured by a Hashtable, plus a connect call.
 */
using System.Collections;

namespace Syravex.VideoSolutions.Adaptors.Services.VMD.Common
{
    public interface IVMDSerialPort
    {
        bool StartListening(Hashtable connectionInfo);

        void StopListening();

        bool Connect();
    }
}
