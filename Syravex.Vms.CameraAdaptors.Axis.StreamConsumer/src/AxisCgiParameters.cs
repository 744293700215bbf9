using System;

namespace Syravex.Vms.CameraAdaptors.Axis.StreamConsumer
{
	/// <summary>
	/// Names of CGI requests and configuration parameters; "{0}" marks the place for a channel,
	/// source or group index or value, filled in with String.Format.
	/// </summary>
	public sealed class AxisCgiParameters
	{
		#region General Commands
		/// <summary>
		/// The group name fills {0}, giving for example "...action=list&amp;group=Network".
		/// </summary>
		public static readonly string ADMIN_CGI_SETTING = "axis-cgi/admin/param.cgi?action=list&group={0}";
		/// <summary>
		/// Same list request through the operator path, for accounts without admin rights.
		/// </summary>
		public static readonly string CGI_SETTING = "axis-cgi/operator/param.cgi?action=list&group={0}";
		/// <summary>
		/// {0} takes a chain of groups; each is written with CGI_SETTING_GROUP and a trailing
		/// comma.
		/// </summary>
		public static readonly string ADMIN_CGI_SETTING_MULTI = "axis-cgi/admin/param.cgi?action=list&group={0}";
		/// <summary>
		/// Each formatted group ends in a comma, so a joined list also ends in a trailing comma.
		/// </summary>
		public static readonly string CGI_SETTING_GROUP = "{0},";
		public static readonly string CGI_LISTDEFINITIONS_ALL = "axis-cgi/param.cgi?action=listdefinitions&listformat=xmlschema";
		/// <summary>
		/// The group name must be appended straight after the trailing "group=".
		/// </summary>
		public static readonly string CGI_LISTDEFINITIONS_GROUP = "axis-cgi/param.cgi?action=listdefinitions&listformat=xmlschema&group=";
		/// <summary>
		/// {0} takes the whole chain of "&amp;name=value" pairs for a single update request.
		/// </summary>
		public static readonly string ADMIN_UPDATE_CGI_SETTING_MULTI = "axis-cgi/admin/param.cgi?action=update{0}";
		/// <summary>
		/// Name and value are placed as given, so a value holding "&amp;" or spaces must be
		/// URL-encoded first.
		/// </summary>
		public static readonly string ADMIN_UPDATE_CGI_SETTING = "axis-cgi/admin/param.cgi?action=update&{0}={1}";
		/// <summary>
		/// Goes through the operator path although the name reads admin.
		/// </summary>
		public static readonly string ADMIN_REMOVE_CGI_SETTING = "axis-cgi/operator/param.cgi?action=remove&{0}";
		public static readonly string ADMIN_CGI_GETDATE = "axis-cgi/admin/date.cgi?action=get";
		public static readonly string ADMIN_REBOOT = "axis-cgi/admin/restart.cgi";
		/// <summary>
		/// The six fields fill year through second in order and are written as formatted, with no
		/// padding added.
		/// </summary>
		public static readonly string ADMIN_CGI_SETDATE = "axis-cgi/admin/date.cgi?action=set&year={0}&month={1}&day={2}&hour={3}&minute={4}&second={5}";
		public static readonly string ADMIN_CGI_GETUPTIME = "axis-cgi/admin/uptime.cgi?action=get";
		/// <summary>
		/// The "+" signs are part of the command as sent and must not be encoded.
		/// </summary>
		public static readonly string ADMIN_CGI_FLASH = "axis-cgi/admin/flash?-t+flash+-m+HTTP_POST";
		/// <summary>
		/// {0} receives the value for the autoiris setting.
		/// </summary>
		public static readonly string PZT_CGI_GETAUTOIRIS = "axis-cgi/com/ptz.cgi?autoiris={0}";
		public static readonly string PZT_CGI_GETAUTOFOCUS = "axis-cgi/com/ptz.cgi?autofocus={0}";
		/// <summary>
		/// The password fills {0} directly, so it must be URL-encoded before formatting.
		/// </summary>
		public static readonly string PWD_CGI_SETPWDROOT = "axis-cgi/pwdroot/pwdroot.cgi?action=update&user=root&pwd={0}";

		/// <summary>
		/// Fixed to image source I0, so it only reads the capture modes of the first source.
		/// </summary>
		public static readonly string CGI_GET_CAPTUREMODE_XML = "axis-cgi/param.cgi?action=listdefinitions&listformat=xmlschema&group=ImageSource.I0.Sensor.CaptureMode";

		/// <summary>
		/// Lists recorded tours with schemaversion=1 fixed in the request.
		/// </summary>
		public static readonly string CGI_GET_RECORDEDTOUR_XML = "axis-cgi/recordedtour/list.cgi?schemaversion=1";
		#endregion

		#region General Parameters
		/// <summary>
		/// Description of the Http Api version.
		/// Exists since version 2.3
		/// </summary>
		public static readonly string HttpApiVersion = "Properties.API.HTTP.Version";
		/// <summary>
		/// The capture mode of the sensor.
		/// First digit is the index of the channel.
		/// </summary>
		public static readonly string CaptureMode = "ImageSource.I{0}.Sensor.CaptureMode";
		/// <summary>
		/// Value between 1 and 100 (due to firmware version 2.10, otherwise between 0 and 100)
		/// 
		/// On some cameras the max value is different (i.e. on Axis 241Q it is only 90).
		/// First digit is the index of the channel.
		/// </summary>
		public static readonly string Brightness = "ImageSource.I{0}.Sensor.Brightness";
        /// <summary>
        /// encoder image brightness
        /// </summary>
        public static readonly string BrightnessEncoder = "ImageSource.I{0}.Video.Brightness";
		/// <summary>
		/// Value between -100 (easily overexposed) and 100 (very good details)
		/// First digit is the index of the channel.
		/// </summary>
		public static readonly string Contrast = "ImageSource.I{0}.Sensor.Contrast";

        //
        // axis supported resolutions 
        //
        public static readonly string SupportedResolutions = "Properties.Image.Resolution";

        //
        // axis supported modes
        //
        public static readonly string SupportedCompressionModes = "Properties.Image.Format";
		
		/// <summary>
		/// First digit is the index of the channel, the second is the index of the view area 0 is the view area of the first channnel. Second digit can be ignored. 
		/// </summary>
		public static readonly string Resolution = "Image.I{0}.Appearance.Resolution";
		/// <summary>
		/// Value between 1 and 30
		/// First digit is the index of the channel and the second is the index of the substream.
		/// 
		/// The attribute system.error=4 indicates that the framerate is too high for the given conditions.
		/// </summary>
		public static readonly string Fps = "Image.I{0}.Stream.FPS";
		#endregion

		#region Specific Requests
		/// <summary>
		/// Description of the serial number of the device.
		/// Exists since version 2.3
		/// </summary>
		public static readonly string SerialNumber = "Properties.System.SerialNumber";

		// device specific
		/// <summary>
		/// Axis product model (no.)
		/// </summary>
		public static readonly string Model = "Brand.ProdNbr";

		/// <summary>
		/// Axis product type
		/// </summary>
		public static readonly string ProdType = "Brand.ProdType";
		/// <summary>
		/// Axis product name
		/// </summary>
		public static readonly string ProductName = "Brand.ProdFullName";

		/// <summary>
		/// Axis product short name
		/// </summary>
		public static readonly string ProductType = "Brand.ProdShortName";
		
		/// <summary>
		/// Axis product software version
		/// </summary>
		public static readonly string ProductVersion = "Properties.Firmware.Version";

		/// <summary>
		/// Axis manufacturer name
		/// </summary>
		public static readonly string Manufacturer = "Brand.Brand";

		/// <summary>
		/// Video standard of camera
		/// </summary>
		public static readonly string VideoStandard = "ImageSource.I{0}.Video.DetectedType";

		/// <summary>
		/// Determines if the senor should be optimized for square pixels instead of sensor characteristics
		/// </summary>
		public static readonly string SquarePixelEnabled = "Image.I{0}.Appearance.SquarePixelEnabled";
		
		/// <summary>
		/// Value between 1 (only I-Frames) and 255 (I-Frame followed by 254 P-Frames)
		/// First digit is the index of the channel.
		/// </summary>
		public static readonly string KeyFrameInterval = "Image.I{0}.MPEG.PCount";
		/// <summary>
		/// First digit is the index of the channel.
		/// </summary>
		public static readonly string ConfigHeaderInterval = "Image.I{0}.MPEG.ConfigHeaderInterval";
		/// <summary>
		/// Indicates if the device offers pan, tilt or/and zoom
		/// </summary>
		public static readonly string PtzPropertiesGroup = "Properties.PTZ";
		/// <summary>
		/// Indicates presence of pan, tilt or/and zoom
		/// </summary>
		public static readonly string PtzSupport = "Properties.PTZ.PTZ";

		/// <summary>
		/// Indicates presence of pan, tilt or/and digital zoom
		/// </summary>
		public static readonly string DigitalPtzSupport = "Properties.PTZ.DigitalPTZ";
		
		/// <summary>
		/// Value is 1 up to the maximum number of channels.
		/// 
		/// Exists since version 2.0
		/// </summary>
        public static readonly string SourceCount = "ImageSource.NbrOfSources";
		/// <summary>
		/// Exists since version 2.10 
		/// </summary>
		public static readonly string ViewAreaCount = "Properties.Image.NbrOfViews";
		/// <summary>
		/// Exists since version 2.10
		/// </summary>
		public static readonly string ViewAreaEnabled = "Image.I{0}.Enabled";
        
		/// <summary>
		/// Indicates if the device has open focus and zoom capabilities.
		/// </summary>
		public static readonly string OpticsSetupPropertiesGroup = "Properties.ImageSource.OpticsSetup";
		/// <summary>
		/// Indicates the presence of focus on the device
		/// </summary>
		public static readonly string FocusSupport = "Properties.ImageSource.OpticsSetup.Focus";
		/// <summary>
		/// Indicates the presence of zoom on the device
		/// </summary>
		public static readonly string ZoomSupport = "Properties.ImageSource.OpticsSetup.Zoom";
		
		/// <summary>
		/// Yes or No to display the date overlay
		/// </summary>
		public static readonly string OverlayDateEnabled = "Image.I{0}.Text.DateEnabled";
		/// <summary>
		/// Yes or No to display the time overlay
		/// </summary>
		public static readonly string OverlayTimeEnabled = "Image.I{0}.Text.ClockEnabled";
		/// <summary>
		/// Yes or No to display a text overlay
		/// </summary>
		public static readonly string OverlayTextEnabled = "Image.I{0}.Text.TextEnabled";
		
		/// <summary>
		/// The maximum number of simultaneous viewers is the maximum number of HTTP clients
		/// that can be served from a single channel simultaneously. More than this number
		/// of clients will be rejected.
		/// </summary>
		public static readonly string MaxSimultaneousViewers = "Image.MaxViewers";

		/// <summary>
		/// Possible values are 0 and 1, the default value is 0.
		/// First digit is the index of the channel.
        /// 
        /// When the automatic exposure time is exceeded one of the following will happen;
        /// 0   The image will become dark or grey.
        /// 1   The image will be overexposed, or noise.
        /// 
		/// </summary>
		public static readonly string ExposurePriority = "ImageSource.I{0}.Sensor.ExposurePriority";
		/// <summary>
		/// Possible values are 1 ms, 2 ms and 4 ms, the default value is 4 ms.
		/// First digit is the index of the channel.
		/// 
		/// Exists since firmware version 2.6
		/// </summary>
		public static readonly string MaxExposureTime = "ImageSource.I{0}.Sensor.MaxExposureTime";
		/// <summary>
		/// Possible values are Low, Normal and High, the default value is Low.
		/// First digit is the index of the channel.
		/// 
		/// Exists since firmware version 2.6
		/// </summary>
		public static readonly string GainThreshold = "ImageSource.I{0}.Sensor.GainThreshold";
		/// <summary>
		/// Possible values are 0 to 360.
		/// First digit is the index of the channel.
		/// 
		/// Exists since firmware version 2.9
		/// </summary>
		public static readonly string Exposure = "ImageSource.I{0}.Sensor.Exposure";
		#endregion

		#region Specific Requests (Audio)
		/// <summary>
		/// Indicates if the device offers audio codecs
		/// </summary>
        public static readonly string AudioProperties = "Properties.Audio";
		/// <summary>
		/// Indicates presence of audio
		/// </summary>
        public static readonly string AudioSupport = "Properties.Audio.Audio";
		/// <summary>
		/// Indicates if port type of audio is
		/// </summary>
        public static readonly string AudioInputTypeSupport = "Properties.Audio.InputType";
		/// <summary>
		/// Value between 0 and 1
		/// 0 (not available on device), 1 (available)
		/// </summary>
        public static readonly string AudioSourceHasInput = "Properties.Audio.Source.A{0}.Input";
        /// <summary>
        /// The group name without an index, for listing every audio source at once.
        /// </summary>
        public static readonly string AudioSourceGroup = "AudioSource";
		
		/// <summary>
		/// true or false to enable color mode
		/// </summary>
        public static readonly string ColorEnabled = "Image.I{0}.Appearance.ColorEnabled";
		#endregion

		#region Network Settings
		/// <summary>
		/// Network parameter names, used unformatted except for the indexed RTP entries.
		/// </summary>
		public class Network
		{
			/// <summary>
			/// The device IP address 001.002.003.004
			/// </summary>
			public static readonly string IPAddress = "Network.IPAddress";
			/// <summary>
			/// The device Subnet Mask 255.255.255.000
			/// </summary>
			public static readonly string SubnetMask = "Network.SubnetMask";
			/// <summary>
			/// The device Gateway 001.002.003.004
			/// </summary>
			public static readonly string Gateway = "Network.DefaultRouter";
			/// <summary>
			/// Value is "dhcp" or "none".
			/// </summary>
			public static readonly string DhcpEnabled = "Network.BootProto";

			/// <summary>
			/// The R{0} index selects one multicast group; MulticastGroupCount gives how many
			/// exist.
			/// </summary>
			public class Rtp
			{
				/// <summary>
				/// Maximum number of RTP multicast streams
				/// </summary>
				public static readonly string MulticastGroupCount = "Network.RTP.NbrOfRTPGroups";
				/// <summary>
				/// Video multicast IP address when multicast unicast=0.0.0.0
				/// plural first digit is the index of the number of multicast streams
				/// second digit is the index of the channel. Second digit can
				/// be ignored.
				/// </summary>
				public static readonly string VideoMulticastAddr = "Network.RTP.R{0}.VideoAddress";
				/// <summary>
				/// Video multicast RTP destination port when multicast unicast=0
				/// plural first digit is the index of the number of multicast streams
				/// second digit is the index of the channel. Second digit can
				/// be ignored.
				/// </summary>
				public static readonly string VideoMulticastPort = "Network.RTP.R{0}.VideoPort";
				/// <summary>
				/// Audio multicast IP address when multicast unicast=0.0.0.0
				/// </summary>
				public static readonly string AudioMulticastAddr = "Network.RTP.R{0}.AudioAddress";
				/// <summary>
				/// Audio multicast RTP destination port when multicast unicast=0
				/// </summary>
				public static readonly string AudioMulticastPort = "Network.RTP.R{0}.AudioPort";
				/// <summary>
				/// Multicast Time To Live (hop-count). Only used if multicast enabled. 
				/// TTLs are typically doubled in steps.
				/// Value between 1 and 255
				/// </summary>
				public static readonly string MulticastTTL = "Network.RTP.R{0}.TTL";

				/*Changes to StartPort and/or EndPort will only affect newly established RTP sessions. Therefore, any ongoing sessions will not be affected by any change made to these parameters. A complete list of ongoing RTP sessions can be found within the stream_stats.html file.*/
				/// <summary>
				/// RFC 1890 states the start port should be an even number
				/// </summary>
				public static readonly string StartPort = "Network.RTP.StartPort";
				/// <summary>
				/// RFC 1890 states the end port should be an odd number
				/// </summary>
				public static readonly string EndPort = "Network.RTP.EndPort";
			}
			// RTSP Server also known as the RTSP Entity Manager or RTSP EM
			public class Rtsp
			{
				/// <summary>
				/// A positive parameter value of this parameter indicates that the EM will obey the clients transport settings.
				/// Yes/No; If this parameter is set to No the EM will reject the client’s SDPs and propose its own.
				/// 
				/// Exists since firmware version 2.9
				/// </summary>
				public static readonly string UseClientSettings = "Network.RTSP.AllowClientTransportSettings";
			}
		}
		#endregion

		#region PTZ and Zoom and digital Zoom
		/// <summary>
		/// PTZ parameter names; V{0} and I{0} take the index of the camera or source.
		/// </summary>
		public class Ptz
		{
			/// <summary>
			/// true or false to enable PTZ features on the configured camera.
			/// Exists on V3 of Axis cameras.
			/// </summary>
			public static readonly string PtzEnabled = "PTZ.ImageSource.I{0}.PTZEnabled";
			/// <summary>
			/// When the ptz is locked for services you cannot move the render region any longer, but still can zoom in or out.
			/// Exists on V3 of Axis cameras.
			/// </summary>
			public static readonly string PtzLocked = "PTZ.Various.V{0}.Locked";
			/// <summary>
			/// Count of serial ports available for PTZ drivers.
			/// </summary>
			public static readonly string PtzNbrOfSerPorts = "PTZ.NbrOfSerPorts";
			/// <summary>
			/// Count of cameras attached for PTZ control.
			/// </summary>
			public static readonly string PtzNbrOfCameras = "PTZ.NbrOfCameras";
			/// <summary>
			/// {0} is the driver number inserted straight into the name, for example
			/// "Driver1Status".
			/// </summary>
			public static readonly string PtzDriverStatus = "PTZ.PTZDriverStatuses.Driver{0}Status";
			/// <summary>
			/// {0} is the serial port number inserted straight into the name, for example
			/// "Ser1Status".
			/// </summary>
			public static readonly string PtzSerDriverStatus = "PTZ.SerDriverStatuses.Ser{0}Status";
			/// <summary>
			/// Returns to the last overview tour. default is true, when the camera is not active for a certain time.
			/// Exists on V3 of Axis cameras.
			/// </summary>
			public static readonly string ReturnToOverview = "PTZ.Various.V{0}.ReturnToOverview";
			/// <summary>
			/// Indicates support of recorded guard tours
			/// </summary>
			public static readonly string PtzSupportGuardTour = "Properties.GuardTour.RecordedTour";
			/// <summary>
			/// Maximum number of recorded tours
			/// </summary>
			public static readonly string MaxRecordedTours = "Properties.GuardTour.MaxRecordedTours";

			/// <summary>
			/// List of features a camera supports. The list looks like this: AbsolutePan,AbsoluteTilt,AbsoluteZoom,DigitalZoom,AbsoluteFocus,AutoFocus,DevicePreset,Auxiliary,ActionNotification
			/// </summary>
			public static readonly string PtzSupportGroup = "PTZ.Support.S{0}";
			/// <summary>
			/// List of features a camera supports. The list looks like this: AbsolutePan,AbsoluteTilt,AbsoluteZoom,DigitalZoom,AbsoluteFocus,AutoFocus,DevicePreset,Auxiliary,ActionNotification
			/// </summary>
			public class Support
			{
				/// <summary>
				/// Each entry must match its name in the comma-separated support list exactly, case
				/// included.
				/// </summary>
				public static readonly string AbsolutePan = "AbsolutePan";
				public static readonly string RelativePan = "RelativePan";
				public static readonly string AbsoluteTilt = "AbsoluteTilt";
				public static readonly string RelativeTilt = "RelativeTilt";
				public static readonly string AbsoluteZoom = "AbsoluteZoom";
				public static readonly string RelativeZoom = "RelativeZoom";
				public static readonly string DigitalZoom = "DigitalZoom";

                /// <summary>
                /// Area zoom support.
                /// </summary>
                public static readonly string AreaZoom = "AreaZoom";

				/// <summary>
				/// Focus control types.
				/// </summary>
				public static readonly string AbsoluteFocus = "AbsoluteFocus";
				public static readonly string RelativeFocus = "RelativeFocus";
				public static readonly string AutoFocus = "AutoFocus";

				/// <summary>
				/// Iris control types.
				/// </summary>
				public static readonly string AbsoluteIris = "AbsoluteIris";
				public static readonly string RelativeIris = "RelativeIris";
				public static readonly string AutoIris = "AutoIris";

				/// <summary>
				/// Brightness control types.
				/// </summary>
				public static readonly string AbsoluteBrightness = "AbsoluteBrightness";
				public static readonly string RelativeBrightness = "RelativeBrightness";

				/// <summary>
				/// Continuous movement types for each axis or control.
				/// </summary>
				public static readonly string ContinuousPan = "ContinuousPan";
				public static readonly string ContinuousTilt = "ContinuousTilt";
				public static readonly string ContinuousZoom = "ContinuousZoom";
				public static readonly string ContinuousFocus = "ContinuousFocus";
				public static readonly string ContinuousIris = "ContinuousIris";
				public static readonly string ContinuousBrightness = "ContinuousBrightness";

				/// <summary>
				/// Auxiliary command support.
				/// </summary>
				public static readonly string Auxiliary = "Auxiliary";
				/// <summary>
				/// Enables server side presets.
				/// </summary>
				public static readonly string ServerPreset = "ServerPreset";
				/// <summary>
				/// The camera only offers internal presets.
				/// </summary>
				public static readonly string DevicePreset = "DevicePreset";
				/// <summary>
				/// Speed control support.
				/// </summary>
				public static readonly string SpeedCtl = "SpeedCtl";
                /// <summary>
                /// IR cut filter control, manual and automatic.
                /// </summary>
                public static readonly string IrCutFilter = "IrCutFilter";
                public static readonly string AutoIrCutFilter = "AutoIrCutFilter";
                /// <summary>
                /// Backlight compensation support.
                /// </summary>
                public static readonly string BackLight = "BackLight";
                /// <summary>
                /// On-screen menu support.
                /// </summary>
                public static readonly string OSDMenu = "OSDMenu";
                /// <summary>
                /// Notifications of actions.
                /// </summary>
                public static readonly string ActionNotification = "ActionNotification";

                /// <summary>
                /// Speed scaled in proportion to zoom.
                /// </summary>
                public static readonly string ProportionalSpeed = "ProportionalSpeed";

                /// <summary>
                /// Lens offset support.
                /// </summary>
                public static readonly string LensOffset = "LensOffset";

                /// <summary>
                /// Home position support.
                /// </summary>
                public static readonly string HomePosition = "HomePosition";
			}
		}
		#endregion

		#region Optics Setup
        /// <summary>
        /// Optics requests; the zoom and focus values are written with up to six decimals.
        /// </summary>
        public static class OpticsSetup
		{
			/// <summary>
			/// Unused by the entries below, which each spell out the full path.
			/// </summary>
			private const string Cgi = "axis-cgi/opticssetup.cgi?";
			/// <summary>
			/// Starts one autofocus run.
			/// </summary>
			public static readonly string StartAutoFocus = "axis-cgi/opticssetup.cgi?autofocus=perform";
			/// <summary>
			/// {0:0.######} writes 0.5 as "0.5" and drops trailing zeros; the decimal separator
			/// follows the current culture unless a culture is given.
			/// </summary>
			public static readonly string SetZoom = "axis-cgi/opticssetup.cgi?azoom={0:0.######}";
			/// <summary>
			/// The "+" is sent literally; in a query string it may be read as a space unless
			/// encoded.
			/// </summary>
			public static readonly string ZoomTele = "axis-cgi/opticssetup.cgi?rzoom=+bigstep";
			public static readonly string ZoomWide = "axis-cgi/opticssetup.cgi?rzoom=-bigstep";
			/// <summary>
			/// Uses the same number format as SetZoom.
			/// </summary>
			public static readonly string SetFocus = "axis-cgi/opticssetup.cgi?afocus={0:0.######}";
			public static readonly string FocusFar = "axis-cgi/opticssetup.cgi?rfocus=+bigstep";
			public static readonly string FocusNear = "axis-cgi/opticssetup.cgi?rfocus=-bigstep";
		}
		#endregion

		#region RateControl
		/// <summary>
		/// Rate control parameter names per image configuration.
		/// </summary>
		public class RateControl
		{
			/// <summary>
			/// <see cref="ModeOption"/>
			/// </summary>
			public static readonly string Mode = "Image.I{0}.RateControl.Mode";
			/// <summary>
			/// Takes one of the PriorityOption values.
			/// </summary>
			public static readonly string Priority = "Image.I{0}.RateControl.Priority";
			/// <summary>
			/// Target bitrate used by rate control.
			/// </summary>
			public static readonly string TargetBitrate = "Image.I{0}.RateControl.TargetBitrate";
			/// <summary>
			/// Upper frame-rate bound.
			/// </summary>
			public static readonly string MaxFps = "Image.I{0}.RateControl.MaxFPS";
			/// <summary>
			/// Lower frame-rate bound.
			/// </summary>
			public static readonly string MinFps = "Image.I{0}.RateControl.MinFPS";
			/// <summary>
			/// Upper compression bound.
			/// </summary>
			public static readonly string MaxCompression = "Image.I{0}.RateControl.MaxCompression";
			/// <summary>
			/// Lower compression bound.
			/// </summary>
			public static readonly string MinCompression = "Image.I{0}.RateControl.MinCompression";
			/// <summary>
			/// Upper bitrate bound.
			/// </summary>
			public static readonly string MaxBitrate = "Image.I{0}.RateControl.MaxBitrate";
			
			/// <summary>
			/// Values allowed for Mode; the lowercase strings are written as given.
			/// </summary>
			public class ModeOption
			{
				/// <summary>
				/// Fixed variable bit rate (quality)
				/// </summary>
				public static readonly string VBR = "vbr";
				/// <summary>
				/// Constant bit rate
				/// </summary>
				public static readonly string CBR = "cbr";
			}
			/// <summary>
			/// Values allowed for Priority.
			/// </summary>
			public class PriorityOption
			{
				/// <summary>
				/// No priority.
				/// </summary>
				public static readonly string None = "none";
				/// <summary>
				/// Keep frame rate first.
				/// </summary>
				public static readonly string FrameRate = "framerate";
				/// <summary>
				/// Keep image quality first.
				/// </summary>
				public static readonly string ImageQuality = "imagequality";
			}
		}
		#endregion

		#region Image
		/// <summary>
		/// Image configuration names; the "*" entries read the field from every configuration in
		/// one request.
		/// </summary>
		public static class Image
		{
			/// <summary>
			/// Count of image configurations.
			/// </summary>
			public static readonly string VideoStreamCount = "Image.NbrOfConfigs";
			/// <summary>
			/// Name of one configuration.
			/// </summary>
			public static readonly string Name = "Image.I{0}.Name";
			/// <summary>
			/// Names of all configurations.
			/// </summary>
			public static readonly string Names = "Image.*.Name";
			/// <summary>
			/// Source of one configuration.
			/// </summary>
			public static readonly string Source = "Image.I{0}.Source";
			/// <summary>
			/// Sources of all configurations.
			/// </summary>
			public static readonly string Sources = "Image.*.Source";
			
			/// <summary>
			/// Mirror the video image horizontally.
			/// </summary>
			public static readonly string MirrorEnabled = "Image.I{0}.Appearance.MirrorEnabled";
			/// <summary>
			/// Rotate the video image.
			/// </summary>
			public static readonly string Rotation = "Image.I{0}.Appearance.Rotation";

			/// <summary>
			/// Same name as ViewAreaEnabled.
			/// </summary>
			public static readonly string ImageEnabled = "Image.I{0}.Enabled";
			/// <summary>
			/// Enabled flag of every configuration.
			/// </summary>
			public static readonly string ImagesEnabled = "Image.*.Enabled";
		}
		#endregion

		#region AudioSource
		/// <summary>
		/// Audio source parameter names; A{0} takes the source index.
		/// </summary>
		public static class AudioSource
		{
			/// <summary>
			/// Count of audio sources.
			/// </summary>
			public static readonly string NbrOfSources = "AudioSource.NbrOfSources";
			/// <summary>
			/// Encoding of one source.
			/// </summary>
			public static readonly string AudioEncoding = "AudioSource.A{0}.AudioEncoding";
			/// <summary>
			/// Input gain of one source.
			/// </summary>
			public static readonly string InputGain = "AudioSource.A{0}.InputGain";
			/// <summary>
			/// Audio support flag of one source.
			/// </summary>
			public static readonly string AudioSupport = "AudioSource.A{0}.AudioSupport";
			/// <summary>
			/// InputType value names with the values it accepts.
			/// </summary>
			public static class InputType
			{
				/// <summary>
				/// Takes Microphone or Line.
				/// </summary>
				public static readonly string ParamName = "AudioSource.A{0}.InputType";
				/// <summary>
				/// Microphone input.
				/// </summary>
				public static readonly string Microphone = "mic";
				/// <summary>
				/// Line-level input.
				/// </summary>
				public static readonly string Line = "line";
			}
		}
		#endregion
	}

	/// <summary>
	/// Holds no members.
	/// </summary>
	public sealed class AxisAdminCgiParameters
	{
	}
}
