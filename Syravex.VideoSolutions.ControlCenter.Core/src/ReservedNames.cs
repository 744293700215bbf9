/*
 * Declares the fixed strings and enums that this layer matches against: reserved group and root
 * names of the security model, primary-group checks, service identifications, command names,
 * camera, unit and reporter-output types, logical-tree group ids and property-bag keys for the
 * virtual matrix configuration. Every name check uses exact, case-sensitive string equality and
 * returns false for null, so "all cameras" in lower case matches nothing.
 */
namespace Syravex.VideoSolutions.ControlCenter.Core
{
	/// <summary>
	/// A static class that defines reserved names within the security model.
	/// </summary>
	public sealed class ReservedNames
	{
        /// <summary>
        /// IsReservedName and IsPrimaryGroup test all four group names; IsReservedAllName tests
        /// only the three ALL names.
        /// </summary>
        public const string AllCameras                = "ALL CAMERAS";                    // Used by group node
        public const string AllMonitors               = "ALL MONITORS";                   // Used by group node
		public const string AllEquipment			  = "ALL EQUIPMENT";				  // Used by group node
		public const string CameraGroupsByRecorder	  = "CAMERA GROUPS BY RECORDER";	  // Used by group node

        public const string Cameras                   = "CAMERAS";                        // Used by root node
        public const string Monitors                  = "MONITORS";                       // Used by root node

        /// <summary>
        /// CameraGroup is not in any of the checks below, so IsReservedName("CAMERA GROUP") returns
        /// false.
        /// </summary>
        public const string CameraGroup               = "CAMERA GROUP";                   // Used by Servers

        public static bool IsReservedName(string name)
        {
            if (name == null)
            {
                return false;
            }

            // The reserved set is the four group names plus the two root names, six strings in
            // all.
            return (name == AllCameras || name == AllEquipment || name == AllMonitors || name == CameraGroupsByRecorder || name == Cameras || name == Monitors);
        }

        public static bool IsReservedAllName(string name)
        {
            if (name == null)
            {
                return false;
            }

            // CameraGroupsByRecorder is left out here, so it is reserved but not an ALL name.
            return (name == AllCameras || name == AllEquipment || name == AllMonitors);
        }		
	}

    /// <summary>
    /// A static class that defines reserved names within the security model.
    /// </summary>
    public sealed class PrimaryGroupIdentificationConstants
    {
        /// <summary>
        /// These affixes are not used by IsPrimaryGroup, which matches only four whole names; "ALL
        /// DOMES" starts with AllGroup but returns false there.
        /// </summary>
        public const string AllGroup            = "ALL "; // Any object (camera or monitor) that starts with these chars, is a primary group ('group of all devices').
        public const string ByRecorderGroup     = " BY RECORDER"; // Any object (camera or monitor) that ends with these chars is a primary group ('camera group by recorder').

        private PrimaryGroupIdentificationConstants()
        {
        }

        public static bool IsPrimaryGroup(string name)
        {
            if (name == null)
            {
                return false;
            }

            // The same set as IsReservedName without the two root names, e.g. "CAMERAS" returns
            // false here and true there.
            return (name == ReservedNames.AllCameras || name == ReservedNames.AllEquipment || name == ReservedNames.AllMonitors || name == ReservedNames.CameraGroupsByRecorder);
        }

        public static bool IsCamerasOrMonitorsGroup(string name)
        {
            if (name == null)
            {
                return false;
            }

            // True only for the two root names, the part of the reserved set that IsPrimaryGroup
            // excludes.
            return (name == ReservedNames.Cameras || name == ReservedNames.Monitors);
        }
    }

    public sealed class SystemServicesIdentificationConstants
    {
        public const string COMServerIdentification = "CCTVware COM Server";
        public const string ArchiveServerIdentification = "CCTVware Archive Server";

        /// <summary>
        /// The private constructor means this class is used only through its constants.
        /// </summary>
        private SystemServicesIdentificationConstants()
        {
        }

    }

    public sealed class VsipCommands
    {
        public const string Reboot = "Reboot";
        public const string SaveSettings = "SaveSettings";
        public const string KeyFrame = "KeyFrame";
        public const string KeepAlive = "KeepAlive";
        public const string GetLog = "GetLog";

        /// <summary>
        /// This constructor is public, so unlike the neighbouring constant classes this one can be
        /// instantiated.
        /// </summary>
        public VsipCommands()
        { }
    }
	
	public sealed class CameraTypeConstants
	{
		private CameraTypeConstants()
		{ }
		
		/// <summary>
		/// UNDIFINED is 0, the default of an enum, so an unassigned field of this type reads as
		/// UNDIFINED.
		/// </summary>
		public enum CameraType
		{
			UNDIFINED  = 0,
			VSIP       = 1,
			JVC        = 2
		}
	}
	
	public sealed class UnitTypeConstants
	{
		private UnitTypeConstants()
		{ }
		
		/// <summary>
		/// The members and numbers match CameraType, but the two enums are separate types and need
		/// a cast to compare.
		/// </summary>
		public enum UnitType
		{
			UNDIFINED  = 0,
			VSIP       = 1,
			JVC        = 2
		}
	}
	
	public sealed class LogicalTreeConstants
	{
		/// <summary>
		/// The root ids are strings while the two ALL group ids are ints, so comparing an id
		/// against them needs the matching type or a conversion.
		/// </summary>
		public const string RootGroup				= "0";
		public const string CamerasRootGroup		= "2";
		public const string MonitorsRootGroup		= "3";
		public const int	AllCamerasGroup			= 4;
		public const int	AllMonitorsGroup		= 5;

		private LogicalTreeConstants()
		{ }
	}	
	
	public sealed class VirtualMatrixConfigConstants
	{
		public const string VirtualMatrixConfig = "VirtualMatrixConfiguration";
		public const string PlaybackDelay = "PlaybackDelay";
		public const string LiveSwitching = "LiveSwitching";
		public const string MinimumPlaybackDuration = "MinimumPlaybackDuration";
		public const string DefaultDwellTime = "DefaultDwellTime";
		public const string StarveModeOnSwitch = "StarveModeOnSwitch";
		public const string AlarmQueueLength = "AlarmQueueLength";

		private VirtualMatrixConfigConstants()
		{}
	}	

	public sealed class VMVideoSourcePropertyBagConstants
	{
		public const string VideoSourcesBag = "VideoSourcesBag";
		public const string VideoSourceBag = "VideoSourceBag";
		public const string VideoSourceAssignable = "VideoSourceAssignable";
		public const string VideoSourceInternal = "VideoSourceInternal";

		private VMVideoSourcePropertyBagConstants()
		{}
	}	
	
	public sealed class VMPtzPropertyBagConstants
	{
		public const string PtzsBag = "PtzsBag";
		public const string PtzBag = "PtzBag";
		/// <summary>
		/// Keys are unique only within their own bag: "ProtocolName" is also used for keyboards,
		/// "VideoSource" also for VCRs, and "Monitor" both for startup mappings and alarm monitors.
		/// </summary>
		public const string PtzProtocolName = "ProtocolName";
		public const string PtzLinkedVideoSource = "VideoSource";
		public const string PtzDestinationServiceId = "PtzDestinationdServiceId";
		public const string PtzAddress = "PtzAddress";

		private VMPtzPropertyBagConstants()
		{}
	}	
	
	public sealed class VMVCRPropertyBagConstants
	{
		public const string VCRsBag = "VcrsBag";
		public const string VCRBag = "VcrBag";
		public const string VideoSource = "VideoSource";

		private VMVCRPropertyBagConstants()
		{}
	}
	
	public sealed class VMProtocolsPropertyBagConstants
	{
		public const string ProtocolsBag	= "ProtocolsBag";
		public const string ProtocolBag		= "ProtocolBag";
		
		public const string ProtocolFile = "ProtocolFile";

		private VMProtocolsPropertyBagConstants()
		{}
	}
	
	public sealed class VMKeyboardPropertyBagConstants
	{
		public const string KeyboardsBag = "KeyboardsBag";
		public const string KeyboardBag = "KeyboardBag";
		public const string KeyboardId = "KeyboardId";
		public const string KeyboardName = "KeyboardName";
		public const string KeyboardProtocolName = "ProtocolName";
		public const string KeyboardInputService = "InputService";
		public const string KeyboardForcedVideoDecoderService = "VideoDecoder";

		private VMKeyboardPropertyBagConstants()
		{}
	}
	
	public sealed class VMMonitorPropertyBagConstants
	{
		public const string MonitorsBag = "MonitorsBag";
		public const string MonitorBag = "MonitorBag";
		public const string MonitorAssignable = "MonitorAssignable";
		public const string MonitorInternal = "MonitorInternal";

		private VMMonitorPropertyBagConstants()
		{}
	}
	
	public sealed class VMStartupMappingPropertyBagConstants
	{
		public const string StartupMappingsBag = "StartupMappingsBag";
		public const string StartupMappingBag = "StartupMappingBag";
		public const string StartupMappingCamera = "Camera";
		public const string StartupMappingMonitor = "Monitor";

		private VMStartupMappingPropertyBagConstants()
		{}
	}	
	
	public sealed class VMAlarmMonitorsPropertyBagConstants
	{
		public const string AlarmMonitorsBag = "AlarmMonitorsBag";
		public const string AlarmMonitorBag = "AlarmMonitorBag";
		public const string AlarmMonitor = "Monitor";

		private VMAlarmMonitorsPropertyBagConstants()
		{}
	}	
	
	public sealed class VMScreensPropertyBagConstants
	{
		public const string ScreensBag = "ScreensBag";
		/// <summary>
		/// The constant's name differs from its value; the string used as the key is
		/// "ConfiguredLayouts".
		/// </summary>
		public const string ConfiguedLayouts = "ConfiguredLayouts";
		public const string ScreenInfo = "ScreenInfo";

		private VMScreensPropertyBagConstants()
		{}
	}	

	public sealed class ReporterConstants
	{
		public const string FileOutput = "FileOutput";
		/// <summary>
		/// The two _Master values carry a suffix that FileOutput lacks, so each constant must be
		/// used as written.
		/// </summary>
		public const string VsipFileOutput = "VsipFileOutput_Master";
        public const string EventLogOutput = "EventLogOutput_Master";

		private ReporterConstants()
		{}

		/// <summary>
		/// The numbers are explicit, so VSIPFILEOUTPUT stays 3 even though it is declared after
		/// EVENTLOGOUTPUT, and UNDIFINED, 0, is the default.
		/// </summary>
		public enum OutputType
		{
			UNDIFINED = 0,
			FILEOUTPUT = 1,
			EVENTLOGOUTPUT = 2,
			VSIPFILEOUTPUT =3
		}
	}
}
