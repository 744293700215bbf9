/*
 * Streams H.264 video from Arecont cameras by extending the RTSP consumer base with
 * camera-specific HTTP setup and RTCP keep-alive. For unicast, InitializeMedia first runs the base
 * RTSP setup and then tells the camera its RTSP port, and SetMediaParameters sends the sensor
 * window over HTTP. Multicast skips the HTTP setup and the base start request.
 * StartKeepAliveTimer, KeepAliveTimerElapsed and StopKeepAliveTimer share one RTCP keep-alive
 * client under a single lock. Key frames are requested through a delegate that sends
 * set?keyframe=true, tagged with the adaptor id.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using Syravex.CommonFoundation.Rtsp;
using Syravex.CommonFoundation.VideoCommon;
using Syravex.Vms.CameraAdaptors.StreamConsumer.Common;
using Syravex.Vms.CameraAdaptors.StreamConsumer.Common.SdkStreaming;
using Syravex.Vms.CameraAdaptors.StreamConsumer.Common.XmlConfig;
using Syravex.Vms.CameraAdaptors.StreamConsumer.Common.Rtp;
using Syravex.Vms.CameraAdaptors.StreamConsumer.Common.Rtp.Util;
using Syravex.Vms.Streaming.Common;
using Syravex.Vms.ServiceSDK.Common;
using Syravex.Vms.ServiceSDK.Common.Loggers;
using Syravex.Vms.ServiceSDK.Common.SdkHelpers;
using Syravex.VideoSolutions.Diagnostics.ExceptionHandling;

namespace Syravex.Vms.CameraAdaptors.Arecont.StreamConsumer
{
    public class ArecontH264StreamConsumer : RtspVideoEncoderStreamConsumerHelperXml
    {
        /// <summary>
        /// RTCP keep-alive client, null while not running; it is created in StartKeepAliveTimer,
        /// cleared in StopKeepAliveTimer and only touched under m_keepAliveLock.
        /// </summary>
        private SdkRtcpClientKeepAlive m_keepAlive;
        /// <summary>
        /// Set after the first ComHelper access so the timeouts are forced only once; later reads
        /// return the base helper unchanged.
        /// </summary>
        private bool m_comHelperInitialized;

        #region properties
        public override string AdaptorName
        {
            get { return "Arecont"; }
        }

        private HttpCommunicationHelper ComHelper
        {
            get
            {
                if (!m_comHelperInitialized)
                {
                    /*
                     * Long timeout was originally introduced for Arecont SDK, but the goal of being able to perform SDK change on Arecont without negativley affecting the camera
                     * turned out not to work and should also not be required anymore. For that reason we set it to a very small value (Timeout) and force it to be the same as ReadWrite timeout.
                     */ 
                    base.ComHelper.TimeoutInMs = base.ComHelper.ReadWriteTimeoutInMs = 2000;
                    m_comHelperInitialized = true;
                }
                return base.ComHelper;
            }
        }

        public override IFrameDelegate RequestIFrameDelegate
        {
            // Hands the base class the RequestIFrame method so it can ask the camera for a key
            // frame whenever needed.
            get { return RequestIFrame; }
        }


        public override CompressionModeEnum CompressionMode
        {
            get { return CompressionModeEnum.Interlace; }
        }

        public override string FourCCCode
        {
            get { return FourCcConstants.V264; }
        }
        #endregion
        #region RTSP communication

        protected override void ProvideSupportedRtpPayloadTypes()
        {
            //are declared statically as 96 and 97 in the Arecont Firmware. Negotation can not be done.
            SupportedRtpPayloadTypes.Add(96);
            SupportedRtpPayloadTypes.Add(97);
        }

        protected override bool RtpMediaStreamContainsParameterSets
        {
            // Tells the base that SPS/PPS are not carried in the RTP stream itself.
            get { return false; }
        }

        public override bool InitializeMedia()
        {
            //for multicast, there is no need to communicate with the camera over HTTP
            if (IsTransportMulticast)
                return true;

            // HTTP port setup runs only after base RTSP initialization succeeds; if the base
            // fails, false is returned and no HTTP request is sent.
            if (base.InitializeMedia()) //RTSP specific initialization
            {
                var port = RtspClient.Config.ServerRtspRequestUri.IsDefaultPort ? 554 : RtspClient.Config.ServerRtspRequestUri.Port;
                return ComHelper.SendRequest(string.Format("set?rtspport={0}", port));
            }
            return false;
        }

        public override bool StartRequestMedia()
        {
            // Short-circuits for multicast, so the base start request is not sent.
            return IsTransportMulticast || base.StartRequestMedia();
        }

        protected override bool SetMediaParameters(out bool isMulticast)
        {
            // Exact, case-sensitive match on the transport string decides multicast.
            isMulticast = NextivaMediaStreamConsumer.Transport == "Arecont\\rtp\\udp\\multicast";

            // Enabled in both modes, before the multicast branch.
            IsListenSocketBufferingEnabled = true;

            if(!isMulticast)
            {
                string sensorMode;
                // Start as the image size; ComputeSensorProperties may change them through ref and
                // also yields the left and top offsets.
                int roiWidth = ImageWidth;
                int roiHeight = ImageHeight;
                int left, top;
                var resolutionInfo = NextivaStreamConsumer.StreamConsumerInfo["ResolutionInfo"] as Resolution;

                ArecontCommonUtils.ComputeSensorProperties(Logger, NextivaMediaStreamConsumer.Model, AdaptorConfig, resolutionInfo, out sensorMode, ref roiWidth, ref roiHeight, out left, out top);

                // && stops at the first failed request, so later values are not sent, and earlier
                // ones already applied stay on the camera.
                return (ComHelper.SendRequest(string.Format("set?sensorleft={0}", left)) &&
                    ComHelper.SendRequest(string.Format("set?sensortop={0}", top)) &&
                    ComHelper.SendRequest(string.Format("set?sensorwidth={0}", roiWidth))
                    && ComHelper.SendRequest(string.Format("set?sensorheight={0}", roiHeight)));
            }
            return true;
        }

        protected override Uri RtspResourceUri
        {
            get
            {
                //Arecont implementation overrides the RTSP request line stored in local XML configuration file with one delivered by Session
                string rtspUri = ((string)NextivaStreamConsumer.StreamConsumerInfo[StreamConsumerInfoConstants.RtspUri]);
               
                // Resolves the session-provided string against the base URI; an absolute string
                // replaces the base entirely.
                return new Uri(BaseRtspResourceUri, rtspUri);
                
            }
        }

        #endregion

        #region Keep alive
        public override void StartKeepAliveTimer()
        {
            // Base timer starts first; the RTCP client is then created under the lock.
            base.StartKeepAliveTimer();

            lock (m_keepAliveLock)
            {
                // Repeated calls reuse the existing client instead of opening a second socket.
                if (m_keepAlive == null)
                {
                    int serverRtcpPort; //the port in which the server side traffic is sent to
                    int clientRtcpPort;//the port in which the client side traffic is listening on

                    m_keepAlive = new SdkRtcpClientKeepAlive(Logger, AdaptorName, NextivaMediaStreamConsumer.IpAddress);

                    if (m_isMulticast)
                    {
                        // Multicast RTCP uses the destination RTP port plus one on both sides,
                        // e.g. RTP 5000 gives RTCP 5001.
                        serverRtcpPort = clientRtcpPort = NextivaMediaStreamConsumer.Destination.Port.Value + 1;
                    }
                    else //Unicast mode
                    {
                        // Index 1 of each negotiated port pair is the RTCP port.
                        serverRtcpPort = RtspServerPorts[1];
                        clientRtcpPort = RtpAndRtcpClientPorts[1];
                    }

                    // A failed bind is only logged; m_keepAlive stays assigned, so ticks still use
                    // it and Start does not retry until Stop clears it.
                    if (!m_keepAlive.CreateBindAndConnect(serverRtcpPort, clientRtcpPort, m_isMulticast, NextivaMediaStreamConsumer.Destination.IpAddress.ToString()))
                    {
                        Logger.LogError(AdaptorName, () => string.Format("Failed to start RTCP keep alive for {0} on rtcp port server:{1} client:{2} isMulticast:{3} multicast IP:{4}", NextivaMediaStreamConsumer.IpAddress, serverRtcpPort,clientRtcpPort, m_isMulticast, NextivaMediaStreamConsumer.Destination.IpAddress));
                    }
                }
            }
        }

        public override void StopKeepAliveTimer()
        {
            base.StopKeepAliveTimer();

            lock (m_keepAliveLock)
            {
                if (m_keepAlive != null)
                {
                    // Closes with the stream's SSRC, then clears the field so the next Start
                    // creates a new client.
                    m_keepAlive.Close(SynchronizationSourceIdentifier);
                    m_keepAlive = null;
                }
            }
        }

        public override bool KeepAliveTimerEnabled
        {
            // Keep-alive ticks are off for multicast transport.
            get { return !IsTransportMulticast; }
        }

        public override int KeepAliveTimerFrequencyInMs
        {
            get
            {
                // One RTCP feedback packet every 5 seconds.
                return 5000;
            }

        }

        /// <summary>
        /// Exceptions are reported through FireKeepAliveProblem instead of escaping to the timer.
        /// </summary>
        public override void KeepAliveTimerElapsed()
        {
            try
            {
                lock (m_keepAliveLock)
                {
                    if (m_keepAlive != null)
                    {
                        m_keepAlive.KeepAliveByRtcpFeedback(SynchronizationSourceIdentifier);
                    }
                }
            }
            catch (Exception exception)
            {
                FireKeepAliveProblem(exception);
            }
        }

        /// <summary>
        /// Serializes Start, Stop and timer ticks so the client is never replaced mid-use.
        /// </summary>
        private readonly object m_keepAliveLock = new object();
        #endregion //keep alive

        #region GetDescribeParametersFromDevice

        /// <summary>
        /// Fetches stream.sdp over HTTP, parses it and extracts the video SPS, PPS and payload-type
        /// to clock-rate map; a non-null result from ExtractParametersFromSdp counts as success.
        /// </summary>
        private bool GetDescribeParametersFromDevice(out string strSequParameterSet, out string strPicParameterSet, out Dictionary<Int32, Int32> payloadTypesClockRatePairs)
        {
            string strResponse;

            Logger.LogDebug(AdaptorName, () => "Begin GetSequencePictureParameterSet");


            // The bool result is ignored; whatever response came back is logged and parsed.
            ComHelper.SendRequest("stream.sdp", out strResponse);
            Logger.LogDebug(AdaptorName, () => String.Format("GetSequencePictureParameterSet: response ={0}", strResponse));
            ParserSDP parser = ParserSDP.Parse(strResponse);
            if (parser != null && ExtractParametersFromSdp(parser: parser, pinType: PinTypeEnum.Video,
                                            strSequParameterSet: out strSequParameterSet,
                                            strPicParameterSet: out strPicParameterSet,
                                            payloadTypesClockRatePairs: out payloadTypesClockRatePairs) != null)
                return true;

            // Failure path resets every out value: null map and empty strings, including when the
            // parser returned null.
            payloadTypesClockRatePairs = null;
            strSequParameterSet = String.Empty;
            strPicParameterSet = String.Empty;
            return false;
        }

        #endregion

        #region Video request
        private bool RequestIFrame()
        {
            string response;
            Logger.LogInfo(AdaptorName, () => string.Format("RequestIFrameFromStreamConsumer for {0}", LogIdentifier));

            // The key-frame request must carry the adaptor's unique id.
            var keyFrameRequest = ArecontCommonUtils.GetRequestWithUniqueId(AdaptorId, "set?keyframe=true", AdaptorConfig);

            // Success needs both a sent request and a body without the case-sensitive substring
            // "Error".
            if (ComHelper.SendRequest(keyFrameRequest, out response) && !response.Contains("Error"))
            {
                Logger.LogInfo(AdaptorName, () => string.Format("RequestIFrameFromStreamConsumer successfull for {0}", LogIdentifier));
                return true;
            }

            Logger.LogWarning(AdaptorName, () => string.Format("RequestIFrameFromStreamConsumer failed for {0}, this could be because the firmware is too old", LogIdentifier));
            return false;
        }
        #endregion

        #region misc
        /// <summary>
        /// Reads the adaptor id from the consumer info; any exception from the lookup or the int
        /// unboxing is published and 0 is returned.
        /// </summary>
        private int AdaptorId
        {
            get
            {
                try
                {
                    //the url need to contain the device adaptor unique id: this is passed by session manager as consumer property
                   return (int) NextivaMediaStreamConsumer.StreamConsumerInfo["ArecontAdaptorID"];
                }
                catch (Exception exception)
                {
                    exception.PublishNow();
                }
                return 0;              
            }
        }
        #endregion
    }
}
