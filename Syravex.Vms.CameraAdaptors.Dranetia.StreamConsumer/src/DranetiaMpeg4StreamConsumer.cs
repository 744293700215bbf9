using System;

using Syravex.Vms.CameraAdaptors.StreamConsumer.Common;
using Syravex.Vms.CameraAdaptors.StreamConsumer.Common.XmlConfig;
using Syravex.Vms.ServiceSDK.Common;
using Syravex.Vms.ServiceSDK.Common.Loggers;
using Syravex.CommonFoundation.LogUtil;
using Syravex.Vms.ServiceSDK.Common.SdkHelpers;
using Syravex.CommonFoundation.Dranetia;

namespace Syravex.Vms.CameraAdaptors.Dranetia.StreamConsumer
{
	/// <summary>
	/// Dranetia MPEG-4 stream consumer.
	/// </summary>
	public class DranetiaMpeg4StreamConsumer : VideoEncoderStreamConsumerHelperXml
	{
        #region Class Data

        private DranetiaCamera _camera;
        private string      _currentSessionId;

        #endregion

		#region Construction

		public DranetiaMpeg4StreamConsumer()
		{
			// These are static assignments, so every instance of this consumer shares one adaptor
			// name and one DranetiaHelper logger.
			Utils.AdaptorName = AdaptorName;
			DranetiaHelper.Logger = new LogProxy(Utils.LogMessageDelegate);
		}

		#endregion

		#region XmlConfigBaseSdkStreamConsumer Overridden Members

        /// <summary>
        /// Override of implemented method
        /// </summary>
		public sealed override string AdaptorName
		{
			get
			{
				return DranetiaConstants.MANUFACTURER_NAME;
			}
		}

		/// <summary>
		/// The 4cc.
		/// </summary>
		public override string FourCCCode
		{
			get
			{
				return FourCcConstants.VRM4;
			}
		}
		
		/// <summary>
		/// You must use the Compression Mode that Nextiva expects from this
		/// type of stream consumer (not the one reported by the device).  This
		/// method informs you of the stream consumer's content.  You cannot
		/// rely on the one reported by the device since different model families
		/// will have different ones, etc.
		/// </summary>
		public override CompressionModeEnum CompressionMode
		{
			get
			{
				return CompressionModeEnum.MPEG4;
			}
		}
		
		/// <summary>
		/// Gives the supported list of payload types.  See RFC 1890 for a valid
		/// list of supported payload types.
		/// </summary>
		protected override void ProvideSupportedRtpPayloadTypes()
		{
			// These RTP payload types fall in the dynamic range, where the camera negotiates the
			// meaning of each type.
			SupportedRtpPayloadTypes.Add(96);
			SupportedRtpPayloadTypes.Add(97);
			SupportedRtpPayloadTypes.Add(126);
			SupportedRtpPayloadTypes.Add(127);
		}

		/// <summary>
		/// Some devices require a keep alive after a fixed time.  This property informs us whether or
		/// not we should have a keep alive timer running.
		/// </summary>
		public override bool KeepAliveTimerEnabled
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// If the keep alive is enabled, then this is the frequency at which the timer sends a 
		/// value back up to the SDK.
		/// </summary>
		public override int KeepAliveTimerFrequencyInMs
		{
			get
			{
				// The constant is multiplied by 1000 here because the timer needs milliseconds.
				// The same constant, doubled, is the session lease passed to the camera.
				return DranetiaConstants.KEEPALIVE_TIMEOUT * 1000;
			}
		}

		/// <summary>
		/// This method is invoked at a fixed time interval (KeepAliveTimerFrequencyInMs)
		/// so that a keep alive can be sent to the device.
		/// </summary>
		public override void KeepAliveTimerElapsed()
		{
            // Runs on the keep-alive timer thread, so any failure is reported through
            // FireKeepAliveProblem instead of being thrown.
            try
            {
                // There is no session to refresh before StartRequestMedia succeeds or after
                // StopRequestMedia clears the id.
                if (_currentSessionId != null)
                    Camera.RefreshVideoStreamSession(_currentSessionId, DranetiaConstants.KEEPALIVE_TIMEOUT * 2);
			}
			catch (Exception ex)
			{
                Utils.LogException(Logger, "DranetiaMpeg4StreamConsumer::KeepAliveTimerElapsed", ex);
				FireKeepAliveProblem(ex);
			}
		}

        /// <summary>
		/// This method's purpose is to set the local parameters and initialize, if needed, the
		/// Adaptor Stream Consumer parameters.
		/// </summary>
		/// <returns>If successful true is returned, otherwise false.</returns>
		protected override bool SetParameters(out bool isMulticast)
		{
            // An out parameter must be assigned before the early return when no camera is
            // available.
            isMulticast = false;
		    if(Camera == null)
            {
                // Camera returns null when the camera could not be built. Returning false here
                // stops the consumer before any request uses it.
                Logger.LogError(AdaptorName, delegate() {return string.Format("[{0}] - DranetiaMpeg4StreamConsumer::SetParameters : DranetiaCamera object is null. Camera will not be accessible. This is problematic.", NextivaMediaStreamConsumer.IpAddress);});
                return false;
            }

		    // Multicast is chosen only when the configured transport exactly matches the MPEG-4
		    // multicast protocol string. Any other transport means unicast.
		    isMulticast = NextivaMediaStreamConsumer.Transport == DranetiaConstants.DranetiaMpeg4MulticastProtocol;
		    // The lambda below takes a local copy because C# does not allow an anonymous method to
		    // capture an out parameter.
		    bool multicast = isMulticast;
		    Logger.LogInfo(AdaptorName, delegate() { return string.Format("[{0}] - DranetiaMpeg4StreamConsumer::SetParameters : isMulticast = {1} for Transport \"{2}\"", Camera.IpAddress, multicast, NextivaMediaStreamConsumer.Transport); });
		    return true;
		}

		/// <summary>
		/// This method initializes any device implmentation stuff.
		/// </summary>
		/// <returns>If successful true is returned, otherwise false.</returns>
		public override bool InitializeMedia()
		{
			return true;
		}

		/// <summary>
		/// Makes a request to the device for video services.
		/// </summary>
		/// <returns>If successful true is returned, otherwise false.</returns>
		public override bool StartRequestMedia()
		{
            try 
            {
                Logger.LogInfo(AdaptorName, delegate()
                {
                    return string.Format("[{0}] - DranetiaMpeg4StreamConsumer::StartRequestVideo : EncoderID = {1}", Camera.IpAddress, NextivaMediaStreamConsumer.StreamConsumerInfo[StreamConsumerInfoConstants.EncoderId]);
                });

                // Encoder IDs in the consumer info are one higher than the index the camera takes.
                // For example, Encoder ID 1 is sent as 0.
                if (Camera.RequestVideoStream((int)NextivaMediaStreamConsumer.StreamConsumerInfo[StreamConsumerInfoConstants.EncoderId] - 1,
                            SdkIpHelper.FindBestNIC(NextivaMediaStreamConsumer.IpAddress),
                            RtpAndRtcpClientPorts[0],
                            IsTransportMulticast,
                            (uint)(DranetiaConstants.KEEPALIVE_TIMEOUT * 2),
                            ref _currentSessionId) != OperationStatus.Success)
                {
                    Logger.LogError(AdaptorName, delegate()
                    {
                        return string.Format("[{4}] - DranetiaMpeg4StreamConsumer::StartRequestVideo : Camera.RequestVideoStream failed for Encoder ID #{0}.\r\n\t Arguments : listenerIp = {1}, listenerPort = {2}, multicast = {3}",
                        NextivaMediaStreamConsumer.StreamConsumerInfo[StreamConsumerInfoConstants.EncoderId],
                        SdkIpHelper.FindBestNIC(NextivaMediaStreamConsumer.IpAddress),
                        RtpAndRtcpClientPorts[0],
                        IsTransportMulticast,
                        Camera.IpAddress);
                    });
                    return false;
                }

                // Requesting a stream only sets up the session, so it must be started as a
                // separate step. If this fails, the session id stays set.
                if (Camera.StartVideoStream(_currentSessionId) != OperationStatus.Success)
                {
                    Logger.LogError(AdaptorName, delegate()
                    {
                        return string.Format("[{0}] - DranetiaMpeg4StreamConsumer::StartRequestVideo : Camera.StartVideoStream failed for Encoder ID #{1}, sessionId = {2}", Camera.IpAddress,
                        NextivaMediaStreamConsumer.StreamConsumerInfo[StreamConsumerInfoConstants.EncoderId],
                        _currentSessionId);
                    });
                    return false;
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(Logger, "DranetiaMpeg4StreamConsumer::StartRequestVideo", ex);
                return false;
            }
			return true;
		}
		
		/// <summary>
		/// Makes a request to the device to stop video services.
		/// </summary>
		public override void StopRequestMedia()
		{
            Logger.LogInfo(AdaptorName, delegate()
            {
                return string.Format("[{0}] - DranetiaMpeg4StreamConsumer::StopRequestVideo : EncoderID = {1}, sessionId = {2}",
                Camera.IpAddress, NextivaMediaStreamConsumer.StreamConsumerInfo[StreamConsumerInfoConstants.EncoderId], _currentSessionId);
            });
            
            try
			{
				// If no stream was ever requested, _currentSessionId is still null here.
				if (Camera.StopVideoStream(_currentSessionId) != OperationStatus.Success)
				{
					Logger.LogError(AdaptorName, delegate(){ return string.Format("[{0}] - DranetiaMpeg4StreamConsumer::StopRequestVideo: Camera.StopVideoStream method invocation failed.", Camera.IpAddress); });
				}
                // The id is cleared even when the camera reports that stopping failed, so the
                // keep-alive stops refreshing the session either way.
                _currentSessionId = null;
			}
			catch (Exception ex)
			{
                Utils.LogException(Logger, "DranetiaMpeg4StreamConsumer::StopRequestVideo", ex);
			}
		}

        /// <summary>
        /// Lazy object initialization, method checks if camera not initalized (in construct), if not it initializes and returns the initialized camera
        /// </summary>
        private DranetiaCamera Camera
        {
            get
            {
                // The camera is built on first access and then reused for the life of this
                // consumer.
                if (_camera == null)
                {
                    DranetiaCameraInformation dranetiaCameraInfo = new DranetiaCameraInformation()
                    {
                        Server = (string)NextivaMediaStreamConsumer.StreamConsumerInfo[DranetiaConstants.DEVICE_SERVER_KEY],
                        MacAddress = (string)NextivaMediaStreamConsumer.StreamConsumerInfo[DranetiaConstants.MAC_ADDRESS_KEY],
                        IpAddress = NextivaMediaStreamConsumer.IpAddress,
                        HttpPort = NextivaMediaStreamConsumer.Port,
                        UserName = NextivaMediaStreamConsumer.UserName,
                        Password = NextivaMediaStreamConsumer.Password,
                        WebServicePort =
                            int.Parse((string)NextivaMediaStreamConsumer.StreamConsumerInfo[DranetiaConstants.WEB_SERVICE_PORT_KEY]),
                        SerialNumber = (string)NextivaMediaStreamConsumer.StreamConsumerInfo[DranetiaConstants.SERIAL_NUMBER_KEY],
                        Model = NextivaMediaStreamConsumer.Model
                    };

                    // Every consumer-info entry whose key contains one of the web service type
                    // tags is passed to the camera as a supported web service. The key is used as
                    // the name and the value as its address.
                    foreach (System.Collections.DictionaryEntry de in NextivaMediaStreamConsumer.StreamConsumerInfo)
                    {
                        if (((string) de.Key).Split(DranetiaConstants.DRANETIA_WEBSERVICE_TYPE_TAGS, StringSplitOptions.None).
                                Length > 1)
                            dranetiaCameraInfo.AddSupportedWebService((string) de.Key, (string) de.Value);
                    }

                    // The camera is written straight into _camera through the out parameter.
                    OperationStatus opStatus = DranetiaFactory.GetCamera(dranetiaCameraInfo, out _camera);

                    if (opStatus != OperationStatus.Success || _camera == null)
                    {
                        Logger.LogError(AdaptorName, delegate() { return string.Format("[{0}] - DranetiaMpeg4StreamConsumer::Camera::get : DranetiaFactory.GetCamera operation failed.", dranetiaCameraInfo.IpAddress); });
                        // Callers receive null on failure and must check for it.
                        return null;
                    }
                }

                return _camera;
            }
        }
		#endregion
	}
}
