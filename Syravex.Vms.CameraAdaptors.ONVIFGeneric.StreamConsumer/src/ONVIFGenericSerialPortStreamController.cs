/*
 * Tells the shared ONVIF serial-port controller which consumer type to use. It returns the generic
 * consumer, whose only change is a fixed adaptor name.
 */
using System;
using Syravex.Vms.CameraAdaptors.StreamConsumer.Common;
using Syravex.Vms.CameraAdaptors.StreamConsumer.Common.OnvifEntities;

using Syravex.Vms.ServiceSDK.Common;

namespace Syravex.Vms.CameraAdaptors.ONVIFGeneric.StreamConsumer
{
    public class ONVIFGenericSerialPortStreamController : OnvifSerialPortStreamController
    {
        protected override Type GetSerialPortStreamConsumerType()
        {
            return typeof(ONVIFGenericSerialPortStreamConsumer);
        }
    }
}
