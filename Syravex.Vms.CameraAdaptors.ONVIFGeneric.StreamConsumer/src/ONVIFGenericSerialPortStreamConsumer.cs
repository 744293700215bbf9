/*
 * Gives the shared ONVIF serial-port consumer a fixed adaptor name for generic cameras and changes
 * nothing else.
 */
using Syravex.Vms.CameraAdaptors.StreamConsumer.Common.OnvifEntities;

using Syravex.Vms.ServiceSDK.Common;

namespace Syravex.Vms.CameraAdaptors.ONVIFGeneric.StreamConsumer
{
    public class ONVIFGenericSerialPortStreamConsumer : OnvifSerialPortStreamConsumer
    {
        public override string AdaptorName {get {return "ONVIF-Generic";}}
    }
}
