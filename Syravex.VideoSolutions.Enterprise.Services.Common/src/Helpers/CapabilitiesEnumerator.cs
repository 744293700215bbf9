namespace Syravex.VideoSolutions.Enterprise.Services.Common.Helpers
{
    /// <summary>
    /// The capabilities a physical device reports: PTZ as a whole, then each PTZ command,
    /// menu, pattern and preset operation it supports.
    /// </summary>
    public enum CapabilitiesEnumerator
    {
        /// <summary>PTZ.</summary>
        PhysicalDevice_PTZ,
        /// <summary>PTZ Focus Auto.</summary>
        PhysicalDevice_PTZ_Focus_Auto,
        /// <summary>PTZ Focus Far.</summary>
        PhysicalDevice_PTZ_Focus_Far,
        /// <summary>PTZ Focus Near.</summary>
        PhysicalDevice_PTZ_Focus_Near,
        /// <summary>PTZ Focus Stop.</summary>
        PhysicalDevice_PTZ_Focus_Stop,
        /// <summary>PTZ Iris Auto.</summary>
        PhysicalDevice_PTZ_Iris_Auto,
        /// <summary>PTZ Iris Close.</summary>
        PhysicalDevice_PTZ_Iris_Close,
        /// <summary>PTZ Iris Condition.</summary>
        PhysicalDevice_PTZ_Iris_Condition,
        /// <summary>PTZ Iris Open.</summary>
        PhysicalDevice_PTZ_Iris_Open,
        /// <summary>PTZ Iris Stop.</summary>
        PhysicalDevice_PTZ_Iris_Stop,
        /// <summary>PTZ Menu Down.</summary>
        PhysicalDevice_PTZ_Menu_Down,
        /// <summary>PTZ Menu Enter.</summary>
        PhysicalDevice_PTZ_Menu_Enter,
        /// <summary>PTZ Menu Exit.</summary>
        PhysicalDevice_PTZ_Menu_Exit,
        /// <summary>PTZ Menu Left.</summary>
        PhysicalDevice_PTZ_Menu_Left,
        /// <summary>PTZ Menu Next.</summary>
        PhysicalDevice_PTZ_Menu_Next,
        /// <summary>PTZ Menu Previous.</summary>
        PhysicalDevice_PTZ_Menu_Previous,
        /// <summary>PTZ Menu Reset.</summary>
        PhysicalDevice_PTZ_Menu_Reset,
        /// <summary>PTZ Menu Right.</summary>
        PhysicalDevice_PTZ_Menu_Right,
        /// <summary>PTZ Menu Up.</summary>
        PhysicalDevice_PTZ_Menu_Up,
        /// <summary>PTZ Pan Auto.</summary>
        PhysicalDevice_PTZ_Pan_Auto,
        /// <summary>PTZ Pan Left.</summary>
        PhysicalDevice_PTZ_Pan_Left,
        /// <summary>PTZ Pan Right.</summary>
        PhysicalDevice_PTZ_Pan_Right,
        /// <summary>PTZ Pan Speed.</summary>
        PhysicalDevice_PTZ_Pan_Speed,
        /// <summary>PTZ Pan Tilt.</summary>
        PhysicalDevice_PTZ_Pan_Tilt,
        /// <summary>PTZ Pattern RunGoto.</summary>
        PhysicalDevice_PTZ_Pattern_RunGoto,
        /// <summary>PTZ Pattern RunOrder.</summary>
        PhysicalDevice_PTZ_Pattern_RunOrder,
        /// <summary>PTZ Pattern RunOut.</summary>
        PhysicalDevice_PTZ_Pattern_RunOut,
        /// <summary>PTZ Pattern RunStop.</summary>
        PhysicalDevice_PTZ_Pattern_RunStop,
        /// <summary>PTZ Pattern Speed.</summary>
        PhysicalDevice_PTZ_Pattern_Speed,
        /// <summary>PTZ Preset Classic.</summary>
        PhysicalDevice_PTZ_Preset_Classic,
        /// <summary>PTZ Preset Regions.</summary>
        PhysicalDevice_PTZ_Preset_Regions,
        /// <summary>PTZ Preset SequencesClassic.</summary>
        PhysicalDevice_PTZ_Preset_SequencesClassic,
        /// <summary>PTZ Preset SequencesRegions.</summary>
        PhysicalDevice_PTZ_Preset_SequencesRegions,
        /// <summary>PTZ Reboot.</summary>
        PhysicalDevice_PTZ_Reboot,
        /// <summary>PTZ Stop.</summary>
        PhysicalDevice_PTZ_Stop,
        /// <summary>PTZ Tilt Condition.</summary>
        PhysicalDevice_PTZ_Tilt_Condition,
        /// <summary>PTZ Tilt Down.</summary>
        PhysicalDevice_PTZ_Tilt_Down,
        /// <summary>PTZ Tilt Speed.</summary>
        PhysicalDevice_PTZ_Tilt_Speed,
        /// <summary>PTZ Tilt Up.</summary>
        PhysicalDevice_PTZ_Tilt_Up,
        /// <summary>PTZ Zoom In.</summary>
        PhysicalDevice_PTZ_Zoom_In,
        /// <summary>PTZ Zoom Out.</summary>
        PhysicalDevice_PTZ_Zoom_Out,
        /// <summary>PTZ Zoom Speed.</summary>
        PhysicalDevice_PTZ_Zoom_Speed,
        /// <summary>PTZ Zoom Stop.</summary>
        PhysicalDevice_PTZ_Zoom_Stop,
    }
}
