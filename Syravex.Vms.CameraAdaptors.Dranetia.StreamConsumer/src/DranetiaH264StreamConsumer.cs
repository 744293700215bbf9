/*
 * Streams H.264 video from a camera along one of two paths: through the RTSP helper base class, or
 * through direct camera calls that tell the camera where to send RTP. UseRtsp, which is true only
 * when the configuration flag is set and the transport is unicast, is checked at each entry point.
 * When it is true, the base class handles initialization, start, stop and keep-alive. Otherwise
 * StartRequestMedia either enables multicast on the encoder or opens a unicast session. That
 * session id lives in _currentSessionId, the keep-alive timer refreshes it, and StopRequestMedia
 * ends it. The camera object is built lazily from StreamConsumerInfo on first access and then
 * cached.
 */
using System;
using Syravex.CommonFoundation.LogUtil;
using Syravex.CommonFoundation.Dranetia;
using Syravex.Vms.CameraAdaptors.StreamConsumer.Common.XmlConfig;
using Syravex.Vms.ServiceSDK.Common;
using Syravex.Vms.ServiceSDK.Common.Loggers;
using Syravex.Vms.ServiceSDK.Common.SdkHelpers;

namespace Syravex.Vms.CameraAdaptors.Dranetia.StreamConsumer
{
	/// <summary>
	/// The Dranetia StreamConsumer class.
	/// </summary>
	public class DranetiaH264StreamConsumer : RtspVideoEncoderStreamConsumerHelperXml
	{
		#region Constructors

		/// <summary>
		/// The constructor
		/// </summary>
		public DranetiaH264StreamConsumer()
		{
			// Runs before any camera call, so helper logging is routed through this adaptor's log
			// delegate from the start.
			Utils.AdaptorName = AdaptorName;
			DranetiaHelper.Logger = new LogProxy(Utils.LogMessageDelegate);
			RtspKeepAliveMessageMode = Syravex.Vms.CameraAdaptors.StreamConsumer.Common.SdkStreaming.RtspKeepAliveMessage.Setup;
		}

		#endregion Constructors

		#region Public members

		/// <summary>
		/// Sealed, so the virtual read of this property in the constructor always returns the
		/// manufacturer name constant.
		/// </summary>
		public sealed override string AdaptorName { get { return DranetiaConstants.MANUFACTURER_NAME; } }

		public override string FourCCCode					{ get { return ServiceSDK.Common.FourCcConstants.V264; } }
		public override CompressionModeEnum CompressionMode { get { return CompressionModeEnum.H264; } }

		protected override void ProvideSupportedRtpPayloadTypes()
		{
			// On the direct path, the stream can arrive with dynamic RTP payload type 96 or 97. On
			// the RTSP path, nothing is added here.
			if (UseRtsp == false)
			{
				SupportedRtpPayloadTypes.Add(96);
				SupportedRtpPayloadTypes.Add(97);
			}
		}

		#endregion Public members

		#region Media playback

		/// <summary>
		/// Tells the base class that H.264 parameter sets arrive inside the RTP stream.
		/// </summary>
		protected override bool RtpMediaStreamContainsParameterSets
		{
			get { return true; }
		}

		protected override Uri RtspResourceUri
		{
			get
			{
				// Valid only on the RTSP path. Any other caller gets an InvalidOperationException.
				if (!UseRtsp)
				{
					throw new InvalidOperationException("This property should not be called since RTSP_CONTROLLED_MEDIA_STREAMS property is set to false in the XML.");
				}

				string absoluteUri;

				// StreamConsumerInfo holds a 1-based encoder id, while the camera calls take a
				// 0-based index, so EncoderId 1 is passed as 0. The same conversion appears in
				// every camera call in this class.
				if (Camera.GetRtspConnectionUrl((int)NextivaMediaStreamConsumer.StreamConsumerInfo[StreamConsumerInfoConstants.EncoderId] - 1,
												IsTransportMulticast,
												out absoluteUri)
				    != OperationStatus.OK)
				{
					Logger.LogError(AdaptorName, () => string.Format("[{0}] - {1}::{2} : Camera.GetRtspConnectionUrl method invocation failed for Encoder #{3}, multicast = {4}",
				                                                     Camera.IpAddress,
				                                                     "DranetiaH264StreamConsumer",
				                                                     "RtspResourceUri",
				                                                     (int)NextivaMediaStreamConsumer.StreamConsumerInfo[StreamConsumerInfoConstants.EncoderId],
				                                                     IsTransportMulticast));
				}

				return new Uri(absoluteUri);
			}
		}

		

		/// <summary>
		/// With multicast transport the timer is off, so KeepAliveTimerElapsed only ever runs for
		/// unicast streams, whether they use RTSP or a direct session.
		/// </summary>
		public override bool KeepAliveTimerEnabled
		{
			// If using unicast, multicast will not be kept alive.
			get { return !IsTransportMulticast; }
		}

		public override int KeepAliveTimerFrequencyInMs
		{
			get
			{
				if (!UseRtsp)
				{
					// Direct path: 30 s * 1000 = 30000 ms between refreshes.
					return DranetiaConstants.KEEPALIVE_TIMEOUT*1000;
				}
				return base.KeepAliveTimerFrequencyInMs;
			}
		}
		public override void KeepAliveTimerElapsed()
		{
			// On the RTSP path, the base class sends its own keep-alive, and no direct session
			// exists to refresh.
			if (UseRtsp)
			{
				base.KeepAliveTimerElapsed();
				return;
			}

			try
			{
				// The session id is null until StartRequestMedia obtains one and again after
				// StopRequestMedia, so no refresh is sent at those times.
				if (_currentSessionId != null)
				{
					// Renews the session for 60 s (30 * 2) every 30 s, so the session survives one
					// missed refresh.
					Camera.RefreshVideoStreamSession(_currentSessionId, DranetiaConstants.KEEPALIVE_TIMEOUT*2);
				}
			}
			catch (Exception ex)
			{
				Utils.LogException(Logger, "DranetiaH264StreamConsumer::KeepAliveTimerElapsed", ex);
				// Failures are reported to the base class rather than rethrown from the timer
				// callback.
				FireKeepAliveProblem(ex);
			}
		}
		#endregion Media playback

		#region Private members

		/// <summary>
		/// Camera object which performs the commands to the Dranetia camera
		/// </summary>
		private DranetiaCamera _camera;

		/// <summary>
		/// Config simple sentinel bit.
		/// </summary>
		private bool? _rtspControlledMediaStreams;

		/// <summary>
		/// The unique identifier returned by the Camera.RequestVideoStream(...) method invocation.
		/// </summary>
		private string _currentSessionId;

		#region Private Properties

		protected override bool SetMediaParameters(out bool isMulticast)
		{
			isMulticast = false;

			// Reading Camera here triggers lazy creation. If the factory fails, Camera is null and
			// media setup reports failure.
			if (Camera == null)
			{
				Logger.LogError(AdaptorName, () => string.Format("[{0}] - {1}::{2} : DranetiaCamera object is null. Camera will not be accessible. This is problematic.",
				                                                 NextivaMediaStreamConsumer.IpAddress,
																 "DranetiaH264StreamConsumer",
																 "SetParameters"));
				return false;
			}

			// Set the multicast flag
			isMulticast = NextivaMediaStreamConsumer.Transport == DranetiaConstants.DranetiaH264MulticastProtocol;
			// C# lambdas cannot capture an out parameter, so the value is copied into a local for
			// the log message.
			bool multicast = isMulticast;

			Logger.LogInfo(AdaptorName, () => string.Format("[{0}] - {1}::{2} : isMulticast = {3} for Transport \"{4}\"",
			                                                Camera.IpAddress,
			                                                "DranetiaH264StreamConsumer",
			                                                "SetParameters",
			                                                multicast,
			                                                NextivaMediaStreamConsumer.Transport));
			return true;
		}

		private DranetiaCamera Camera
		{
			get
			{
				if (_camera == null)
				{
					// The web-service port is parsed with int.Parse, so a missing or non-numeric
					// WSPort entry throws here instead of returning null.
					var dranetiaCameraInformation = new DranetiaCameraInformation
												 {
													 Server = (string)NextivaMediaStreamConsumer.StreamConsumerInfo[DranetiaConstants.DEVICE_SERVER_KEY],
													 MacAddress = (string)NextivaMediaStreamConsumer.StreamConsumerInfo[DranetiaConstants.MAC_ADDRESS_KEY],
													 IpAddress = NextivaMediaStreamConsumer.IpAddress,
													 HttpPort = NextivaMediaStreamConsumer.Port,
													 UserName = NextivaMediaStreamConsumer.UserName,
													 Password = NextivaMediaStreamConsumer.Password,
													 WebServicePort = int.Parse((string)NextivaMediaStreamConsumer.StreamConsumerInfo[DranetiaConstants.WEB_SERVICE_PORT_KEY]),
													 SerialNumber = (string)NextivaMediaStreamConsumer.StreamConsumerInfo[DranetiaConstants.SERIAL_NUMBER_KEY],
													 Model = NextivaMediaStreamConsumer.Model
												 };

					foreach (System.Collections.DictionaryEntry entry in NextivaMediaStreamConsumer.StreamConsumerInfo)
					{
						if (((string)entry.Key).Split(DranetiaConstants.DRANETIA_WEBSERVICE_TYPE_TAGS, StringSplitOptions.None).Length > 1)
						{
							dranetiaCameraInformation.AddSupportedWebService((string)entry.Key, (string)entry.Value);
						}
					}

					var status = DranetiaFactory.GetCamera(dranetiaCameraInformation, out _camera);

					// Returns null on failure. Because the cache test is only _camera == null,
					// creation is tried again on the next access whenever the factory left _camera
					// null.
					if (status != OperationStatus.OK || _camera == null)
					{
						Logger.LogError(AdaptorName,
										() => string.Format("[{0}] - {1}::{2} : {3} operation failed.",
															NextivaMediaStreamConsumer.IpAddress,
															"DranetiaH264StreamConsumer",
															"Camera::get",
															"DranetiaFactory.GetCamera"));
						return null;
					}
				}

				return _camera;
			}
		}

		/// <summary>
		/// True when using RTSP AND the transport is not set to multicast
		/// </summary>
		private bool UseRtsp
		{
			// A multicast transport always forces the direct path, even when the configuration
			// asks for RTSP.
			get { return RtspControlledMediaStreams && IsTransportMulticast == false; }
		}

		private bool RtspControlledMediaStreams
		{
			get
			{
				if (!_rtspControlledMediaStreams.HasValue)
				{
					// Read once and cached. The cast to bool? followed by == true turns a missing
					// or null entry into false, and a stored value that is not a boolean throws
					// InvalidCastException.
					_rtspControlledMediaStreams =
						(bool?)NextivaMediaStreamConsumer.StreamConsumerInfo[DranetiaConstants.RTSP_STREAMING_CONTROL_CONFIG_KEY] == true;
				}

				return _rtspControlledMediaStreams.Value;
			}
		}

		#endregion Private Properties

		public override bool InitializeMedia()
		{
			// The direct path needs no RTSP setup and reports success at once. Because of
			// short-circuiting, the base class is initialized only when UseRtsp is true.
			return !UseRtsp || base.InitializeMedia();
		}

		public override bool StartRequestMedia()
		{
			if (UseRtsp)
			{
				return base.StartRequestMedia();
			}

			try
			{
				Logger.LogInfo(AdaptorName, () => string.Format("[{0}] - {1}::{2} : EncoderID = {3}",
				                                                Camera.IpAddress,
				                                                "DranetiaH264StreamConsumer",
				                                                "StartRequestMedia",
				                                                (int)NextivaMediaStreamConsumer.StreamConsumerInfo[StreamConsumerInfoConstants.EncoderId]));

				// This branch is reached with multicast transport, or with unicast transport when
				// the RTSP flag is off.
				if (IsTransportMulticast)
				{
					// Turns on multicast output for the encoder. No session id is kept, so the
					// keep-alive timer has nothing to refresh for this stream.
					if (Camera.ToggleMulticastStreaming((int)NextivaMediaStreamConsumer.StreamConsumerInfo[StreamConsumerInfoConstants.EncoderId] - 1, true) != OperationStatus.OK)
					{
						Logger.LogError(AdaptorName, () => string.Format("[{0}] - {1}::{2} : Camera.ToggleMulticastStreaming method invocation failed. Multicast streaming will not start.",
						                                                 Camera.IpAddress,
						                                                 "DranetiaH264StreamConsumer",
						                                                 "StartRequestVideo"));
						return false;
					}
				}
				else
				{
					int currentViewerCount;
					if (Camera.GetCurrentNumberOfVideoStreamUsers((int)NextivaMediaStreamConsumer.StreamConsumerInfo[StreamConsumerInfoConstants.EncoderId] - 1, out currentViewerCount) != OperationStatus.OK)
					{
						Logger.LogError(AdaptorName, () => string.Format("[{0}] - {1}::{2} : Camera.GetCurrentNumberOfVideoStreamUsers failed for Encoder ID #{3}",
						                                                 Camera.IpAddress,
						                                                 "DranetiaH264StreamConsumer",
						                                                 "StartRequestMedia",
						                                                 (int)NextivaMediaStreamConsumer.StreamConsumerInfo[StreamConsumerInfoConstants.EncoderId]));
						return false;
					}
					// When the encoder is already at or above its viewer limit,
					// StopAllVideoStreams is called before a new session is requested.
					if (currentViewerCount >= Camera.GetMaxSimultaneousVideoStreamUsers((int)NextivaMediaStreamConsumer.StreamConsumerInfo[StreamConsumerInfoConstants.EncoderId] - 1))
					{
						Camera.StopAllVideoStreams();
					}
					// Asks the camera to send RTP to the first client port on the local interface
					// chosen for the camera's address. The session lasts 60 s unless refreshed,
					// and its id is returned through _currentSessionId. IsTransportMulticast is
					// false in this branch.
					if (Camera.RequestVideoStream((int)NextivaMediaStreamConsumer.StreamConsumerInfo[StreamConsumerInfoConstants.EncoderId] - 1,
												  ServiceSDK.Common.SdkHelpers.SdkIpHelper.FindBestNIC(NextivaMediaStreamConsumer.IpAddress),
												  RtpAndRtcpClientPorts[0],
												  IsTransportMulticast,
												  (uint)(DranetiaConstants.KEEPALIVE_TIMEOUT*2),
												  ref _currentSessionId) != OperationStatus.OK)
					{
						Logger.LogError(AdaptorName, () => string.Format("[{6}] - {0}::{1} : Camera.RequestVideoStream failed for Encoder ID #{2}.\r\n\t Arguments : listenerIp = {3}, listenerPort = {4}, multicast = {5}",
																		 "DranetiaH264StreamConsumer",
																		 "StartRequestMedia",
																		 (int)NextivaMediaStreamConsumer.StreamConsumerInfo[StreamConsumerInfoConstants.EncoderId],
																		 ServiceSDK.Common.SdkHelpers.SdkIpHelper.FindBestNIC(NextivaMediaStreamConsumer.IpAddress),
																		 RtpAndRtcpClientPorts[0],
																		 IsTransportMulticast,
																		 Camera.IpAddress));
						return false;
					}
					// Requesting a session does not start it; StartVideoStream must follow, using
					// the returned id.
					if (Camera.StartVideoStream(_currentSessionId) != OperationStatus.OK)
					{
						Logger.LogError(AdaptorName, () => string.Format("[{0}] - {1}::{2} : Camera.StartVideoStream failed for Encoder ID #{3}, sessionId = {4}",
						                                                 Camera.IpAddress,
						                                                 "DranetiaH264StreamConsumer",
						                                                 "StartRequestMedia",
						                                                 (int)NextivaMediaStreamConsumer.StreamConsumerInfo[StreamConsumerInfoConstants.EncoderId],
						                                                 _currentSessionId));
						return false;
					}
				}
			}
			catch (Exception ex)
			{
				Utils.LogException(Logger, "DranetiaH264StreamConsumer::StartRequestMedia", ex);
				return false;
			}

			return true;
		}
		public override void StopRequestMedia()
		{
			// RTSP teardown belongs to the base class.
			if (UseRtsp)
			{
				base.StopRequestMedia();
				return;
			}
			try
			{
				// Multicast is switched off on the encoder, and unicast stops its session by id.
				// In both cases, failures are only logged.
				if (IsTransportMulticast)
				{
					Logger.LogInfo(AdaptorName, () => string.Format("[{0}] - {1}::{2} : EncoderID = {3}",
					                                                Camera.IpAddress,
					                                                "DranetiaH264StreamConsumer",
					                                                "StopRequestVideo",
					                                                (int)NextivaMediaStreamConsumer.StreamConsumerInfo[StreamConsumerInfoConstants.EncoderId]));
					if (Camera.ToggleMulticastStreaming((int)NextivaMediaStreamConsumer.StreamConsumerInfo[StreamConsumerInfoConstants.EncoderId] - 1, false) != OperationStatus.OK)
					{
						Logger.LogError(AdaptorName, () => string.Format("[{0}] - {1}::{2} : Camera.ToggleMulticastStreaming method invocation failed. Multicast streaming will probably not stop.",
						                                                 Camera.IpAddress,
						                                                 "DranetiaH264StreamConsumer",
						                                                 "StopRequestVideo"));
					}
				}
				else
				{
					Logger.LogInfo(AdaptorName, () => string.Format("[{0}] - {1}::{2} : EncoderID = {3}, sessionId = {4}",
					                                                Camera.IpAddress,
					                                                "DranetiaH264StreamConsumer",
					                                                "StopRequestVideo",
					                                                (int)NextivaMediaStreamConsumer.StreamConsumerInfo[StreamConsumerInfoConstants.EncoderId],
					                                                _currentSessionId));
					if (Camera.StopVideoStream(_currentSessionId) != OperationStatus.OK)
					{
						Logger.LogError(AdaptorName, () => string.Format("[{0}] - {1}::{2}: Camera.StopVideoStream method invocation failed.",
						                                                 Camera.IpAddress,
						                                                 "DranetiaH264StreamConsumer",
						                                                 "StopRequestVideo"));
					}
				}

				// Cleared whether or not the stop call succeeded, so the keep-alive timer stops
				// refreshing this session.
				_currentSessionId = null;
			}
			catch (Exception ex)
			{
				Utils.LogException(Logger, "DranetiaH264StreamConsumer::StopRequestVideo", ex);
			}
		}
		#endregion Private members
	}
}
