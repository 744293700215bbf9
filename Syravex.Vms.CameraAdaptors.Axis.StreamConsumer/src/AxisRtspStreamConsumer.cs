/*
 * Base class for Axis RTSP video consumers. It keeps the compression mode and FourCC a subclass
 * passes in, and reads camera settings from StreamConsumerInfo, clamping them or falling back to
 * defaults, so that subclasses can place them in the RTSP URL. It also sets the RTSP command
 * timeout multiplier, picks multicast from the transport string, and exposes I-frame requests
 * through a delegate. The I-frame request first sends a header collection; once the device answers
 * 551, every later request on that instance sends a raw Renew-Stream header instead.
 */
using System;
using System.Linq;
using Syravex.Vms.CameraAdaptors.StreamConsumer.Common.SdkStreaming;
using Syravex.Vms.ServiceSDK.Common;
using Syravex.CommonFoundation.VideoCommon;
using Syravex.CommonFoundation.Rtsp;
using System.Security;
using System.Net;
namespace Syravex.Vms.CameraAdaptors.Axis.StreamConsumer
{
    public abstract class AxisRtspStreamConsumer : RtspMediaStreamConsumerHelper
    {
        /// <summary>
        /// Set once a 551 response is seen and never cleared, so later I-frame requests skip the
        /// header-collection attempt.
        /// </summary>
        private bool m_firmwareFlag = false;
        private CompressionModeEnum m_compressionModeEnum;
        private string m_fourCcConstants;

        protected AxisRtspStreamConsumer(CompressionModeEnum compressionMode, string fourCcConstants)
        {
            m_compressionModeEnum = compressionMode;
            m_fourCcConstants = fourCcConstants;
        }

        public override CompressionModeEnum CompressionMode
        {
            get
            {
                return m_compressionModeEnum;
            }
        }

        public override string FourCCCode
        {
            get
            {
                return m_fourCcConstants;
            }
        }

        public override IFrameDelegate RequestIFrameDelegate
        {
            get
            {
                // A new delegate is made on each read, bound to this instance's private
                // RequestIFrame.
                return new IFrameDelegate(RequestIFrame);
            }
        }

        protected override bool IncludeMulticastEndpointInSetupRequest
        {
            get
            {
                return false;
            }
        }

        protected override void ProvideSupportedRtpPayloadTypes()
        {
            // Do Not Make... I have none.
        }
        
        protected override bool SetMediaParameters(out bool isMulticast)
        {
            string parserTransport = NextivaMediaStreamConsumer.Transport;
            Logger.LogInfo(AdaptorName, delegate()
            {
                return string.Format("SetVideoPrameters: for {0} with transport {1}", LogIdentifier, parserTransport);
            });

            isMulticast = false;
            // Only these two exact transport strings mean multicast; every other value is unicast,
            // and the method always returns true.
            if ((parserTransport == "axisMpeg4\\rtp\\udp\\multicast") ||
                     (parserTransport == "axisH264\\rtp\\udp\\multicast"))
            {
                isMulticast = true;
            }

            return true;
        }

        protected override void InitializeRTSPClient(RtspClient client)
        {
            // Convert.ToInt32 turns a null entry into 0 and throws FormatException for a
            // non-numeric string.
            client.RtspCommandTimeoutMyltiplier = Convert.ToInt32(NextivaMediaStreamConsumer.StreamConsumerInfo[AxisConstants.RTSP_TIMEOUT_MULTIPLIER]);
        }

        #region virtual NVP access helper methods

        /*
         * Rotate & ImageSource must be handled in the Rtsp URL (unlike most other cameras).
         */
        protected string ImageSource
        {
            get
            {
                // Used when VideoInput is null or cannot be converted.
                string cameraSource = "0"; // Default for cameras with one input
                object source = NextivaMediaStreamConsumer.StreamConsumerInfo[StreamConsumerInfoConstants.VideoInput];
                if (null != source)
                {
                    try
                    {
                        // A string value is used unchanged. Any other value is unboxed as int and
                        // formatted with invariant culture, so a boxed 2 becomes "2".
                        string strSource = source as string; 
                        if(!(source is string))
                            strSource = ((int)source).ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
                        cameraSource = strSource; 
                    }
                    catch (Exception ex)
                    {
                        Logger.LogError(AdaptorName, delegate()
                        {
                            return "VideoInput in StreamConsumerInfo is not an integer. Parse error. \r\n " + ex;
                        });
                    }
                }

                return cameraSource;
            }
        }

        protected string ImageRotation
        {
            get
            {
                string rotation = null;
                if (NextivaMediaStreamConsumer.StreamConsumerInfo.ContainsKey(AxisConstants.ROTATION_KEY))
                    rotation = NextivaMediaStreamConsumer.StreamConsumerInfo[AxisConstants.ROTATION_KEY] as string;
                // A missing key or a non-string value both give "0".
                return rotation ?? "0";
            }
        }

        protected uint ImageBitRate
        {
            get
            {
                // Constant frame rate mode returns 0 without reading the bit rate.
                if (VideoRateControlMode.Equals(RateControlModeLitterals.ConstantFrameRate))
                {
                    return 0;
                }
                if (NextivaMediaStreamConsumer.StreamConsumerInfo.ContainsKey(StreamConsumerInfoConstants.BitRate))
                {
                    //it's a 32bit int
                    uint bitRate = (uint)NextivaMediaStreamConsumer.StreamConsumerInfo[StreamConsumerInfoConstants.BitRate];

                    // Capped at 65536, e.g. 100000 becomes 65536.
                    if (bitRate > 65536)
                        bitRate = 65536;

                    return bitRate;
                }

                Logger.LogWarning(AdaptorName, delegate()
                    {
                        return "Bit Rate information is not contained in PinInfo.";
                    });

                return 0;
            }
        }

        protected uint ImageCompressionLevel
        {
            get
            {
                if (NextivaMediaStreamConsumer.StreamConsumerInfo.ContainsKey(AxisConstants.COMPRESSION_KEY))
                {
                    uint compressionLevel = (uint)NextivaMediaStreamConsumer.StreamConsumerInfo[AxisConstants.COMPRESSION_KEY];
                    // Capped at 100, e.g. 150 becomes 100. Like the bit rate, the entry must be a
                    // boxed uint.
                    if (compressionLevel > 100)
                        compressionLevel = 100;

                    return compressionLevel;
                }

                Logger.LogWarning(AdaptorName, delegate()
                    {
                        return "Compression Level value is not contained in StreamConsumerInfo.";
                    });

                return 0;
            }
        }

        protected uint ImageKeyFrameInterval
        {
            get
            {
                if (NextivaMediaStreamConsumer.StreamConsumerInfo.ContainsKey(StreamConsumerInfoConstants.KeyFrameInterval))
                {
                    // Not clamped; the stored uint is returned as-is.
                    return (uint)NextivaMediaStreamConsumer.StreamConsumerInfo[StreamConsumerInfoConstants.KeyFrameInterval];
                }

                Logger.LogWarning(AdaptorName, delegate()
                    {
                        return "Key Frame Interval is not contained in StreamConsumerInfo.";
                    });

                return 0;
            }
        }

        protected string VideoRateControlMode
        {
            get
            {
                if (NextivaMediaStreamConsumer.StreamConsumerInfo.ContainsKey(AxisConstants.VIDEO_RATE_CONTROL_MODE_KEY))
                {
                    // A non-string entry throws InvalidCastException. A null or empty string falls
                    // through to the constant bit rate default below.
                    string mode = (string)NextivaMediaStreamConsumer.StreamConsumerInfo[AxisConstants.VIDEO_RATE_CONTROL_MODE_KEY];
                    if (!string.IsNullOrEmpty(mode))
                    {
                        return mode;
                    }
                }

                Logger.LogWarning(AdaptorName, delegate()
                    {
                        return "VideoRateControlMode was not contained in StreamConsumerInfo. Defaulting to Constant Bit Rate";
                    });

                return RateControlModeLitterals.ConstantBitRate;
            }

        }
        #endregion



        private bool RequestIFrame()
        {
            RtspResponse response;

            if (!m_firmwareFlag)
            {
                // First attempt, which sends the parameters as a header collection.
                WebHeaderCollection headers = new WebHeaderCollection()
                                                  {
                                                      {"Require", "com.axis.parameters-in-header"},
                                                      {"RenewStream", "yes"}
                                                  };
                if (!base.RequestIFrame(headers, string.Empty, out response, AggregateOperations.All))
                {
                    // The response is read even after a failed call. A 551 switches this instance
                    // to the raw-header form for good and retries at once.
                    if (response.StatusCode == 551)
                    {
                        m_firmwareFlag = true;
                        return base.RequestIFrame(null, "Renew-Stream: yes\r\n", out response, AggregateOperations.All);
                    }
                }

                // Any other outcome is judged only by the status code, and only 200 counts as
                // success.
                return response.StatusCode == 200;
            }

            // Reached after a 551 has been seen: the header collection is skipped and Renew-Stream
            // is sent as raw header text.
            return base.RequestIFrame(null, "Renew-Stream: yes\r\n", out response, AggregateOperations.All);
        }

    }
}
