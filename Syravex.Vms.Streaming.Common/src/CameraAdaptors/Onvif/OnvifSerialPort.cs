namespace Syravex.Vms.CameraAdaptors.StreamConsumer.Common.OnvifEntities
{
    using System;
    using System.IO;
    using System.Net;
    using System.Security.Cryptography;
    using System.Text;
    using System.Xml;
    using Syravex.Vms.CameraAdaptors.StreamConsumer.Common;

    /// <summary>
    /// Base of an ONVIF device's serial-port consumer: each block of data for the port is sent with
    /// the device I/O service's SendReceiveSerialCommand (signed with a WS-Security username
    /// token), and the data the port answers is handed to the streaming host. The service's URI
    /// and the port's token come in the stream consumer info.
    /// </summary>
    public abstract class OnvifSerialPortStreamConsumer : SdkSerialPortStreamConsumer
    {
        /// <summary>The stream consumer info key of the device I/O service's URI.</summary>
        public const string DeviceIOServiceUriKey = "DeviceIOServiceUri";

        /// <summary>The stream consumer info key of the serial port's token.</summary>
        public const string SerialPortTokenKey = "SerialPortToken";

        private const string DeviceIONamespace = "http://www.onvif.org/ver10/deviceIO/wsdl";
        private const int TimeOutInMs = 1000;
        private volatile bool m_started;

        /// <summary>Ready to relay when the device I/O service is known.</summary>
        public override StreamConsumerErrorEnum Start()
        {
            if (string.IsNullOrEmpty(Info(DeviceIOServiceUriKey)))
            {
                Logger.LogError(AdaptorName, () => string.Format("[{0}] no device I/O service URI.", NextivaSerialPortStreamConsumer.IpAddress));
                return StreamConsumerErrorEnum.Failed;
            }
            m_started = true;
            return StreamConsumerErrorEnum.Ok;
        }

        /// <summary>Stops relaying.</summary>
        public override StreamConsumerErrorEnum Stop()
        {
            m_started = false;
            return StreamConsumerErrorEnum.Ok;
        }

        /// <summary>Sends the data to the port and hands its answer to the host; false when not started or the device refused.</summary>
        public override bool SendNextivaDataToSerialPort(byte[] data)
        {
            if (!m_started) return false;
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(Info(DeviceIOServiceUriKey));
                request.Method = "POST";
                request.ContentType = "application/soap+xml; charset=utf-8";
                byte[] body = Encoding.UTF8.GetBytes(Envelope(data));
                using (Stream stream = request.GetRequestStream()) stream.Write(body, 0, body.Length);
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    var reply = new XmlDocument();
                    reply.Load(response.GetResponseStream());
                    var names = new XmlNamespaceManager(reply.NameTable);
                    names.AddNamespace("tmd", DeviceIONamespace);
                    XmlNode answer = reply.SelectSingleNode("//tmd:SendReceiveSerialCommandResponse/tmd:SerialData/tmd:Binary", names);
                    if (answer != null && answer.InnerText.Length > 0)
                        NextivaSerialPortStreamConsumer.SendSerialPortDataToNextiva(System.Convert.FromBase64String(answer.InnerText));
                }
                return true;
            }
            catch (WebException e)
            {
                Logger.LogError(AdaptorName, () => string.Format("[{0}] SendReceiveSerialCommand failed: {1}", NextivaSerialPortStreamConsumer.IpAddress, e.Message));
                return false;
            }
        }

        private string Info(string key)
        {
            return NextivaSerialPortStreamConsumer.StreamConsumerInfo[key] as string;
        }

        private string Envelope(byte[] data)
        {
            var nonce = new byte[16];
            using (var random = RandomNumberGenerator.Create()) random.GetBytes(nonce);
            string created = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ");
            string digest;
            using (var sha1 = SHA1.Create())
            {
                byte[] text = Encoding.UTF8.GetBytes(created + NextivaSerialPortStreamConsumer.Password);
                var all = new byte[nonce.Length + text.Length];
                Buffer.BlockCopy(nonce, 0, all, 0, nonce.Length);
                Buffer.BlockCopy(text, 0, all, nonce.Length, text.Length);
                digest = System.Convert.ToBase64String(sha1.ComputeHash(all));
            }

            return "<s:Envelope xmlns:s=\"http://www.w3.org/2003/05/soap-envelope\" xmlns:tmd=\"" + DeviceIONamespace + "\">" +
                   "<s:Header><wsse:Security xmlns:wsse=\"http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd\" " +
                   "xmlns:wsu=\"http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd\"><wsse:UsernameToken>" +
                   "<wsse:Username>" + SecurityElement(NextivaSerialPortStreamConsumer.UserName) + "</wsse:Username>" +
                   "<wsse:Password Type=\"http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-username-token-profile-1.0#PasswordDigest\">" + digest + "</wsse:Password>" +
                   "<wsse:Nonce EncodingType=\"http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-soap-message-security-1.0#Base64Binary\">" + System.Convert.ToBase64String(nonce) + "</wsse:Nonce>" +
                   "<wsu:Created>" + created + "</wsu:Created></wsse:UsernameToken></wsse:Security></s:Header>" +
                   "<s:Body><tmd:SendReceiveSerialCommand><tmd:Token>" + SecurityElement(Info(SerialPortTokenKey)) + "</tmd:Token>" +
                   "<tmd:SerialData><tmd:Binary>" + System.Convert.ToBase64String(data) + "</tmd:Binary></tmd:SerialData>" +
                   "<tmd:TimeOut>PT" + TimeOutInMs / 1000 + "S</tmd:TimeOut></tmd:SendReceiveSerialCommand></s:Body></s:Envelope>";
        }

        private static string SecurityElement(string text)
        {
            return System.Security.SecurityElement.Escape(text ?? string.Empty);
        }
    }

    /// <summary>Base of an ONVIF device's serial-port stream controller (the adaptor names its consumer type).</summary>
    public abstract class OnvifSerialPortStreamController : SdkSerialPortStreamController
    {
    }
}
