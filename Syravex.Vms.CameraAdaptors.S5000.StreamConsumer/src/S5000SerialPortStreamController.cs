/*
 * Lets the base serial-port controller create the serial-port consumer by returning its type.
 */
using System;
using Syravex.Vms.CameraAdaptors.StreamConsumer.Common;

namespace Syravex.Vms.CameraAdaptors.S5000.StreamConsumer
{
    public class S5000SerialPortStreamController : SdkSerialPortStreamController
    {
        protected override Type GetSerialPortStreamConsumerType()
        {
            return typeof(S5000SerialPortStreamConsumer);
        }

    }
}
