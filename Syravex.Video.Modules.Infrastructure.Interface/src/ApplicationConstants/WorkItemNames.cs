/*
 * Declares string constants used as identifiers; each value equals its constant name exactly and
 * all are distinct, so a value maps back to one member. As const fields, the values are compiled
 * into every calling assembly, so changing one needs those callers rebuilt.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.ApplicationConstants
{
    /// <summary>
    /// Work items identifiers, which are used to identify WorkItems
    /// here, and in the resources files.
    /// </summary>
    public class WorkItemNames
    {
        //
        // Dynamically loaded libs
        //

        public const string LiveWorkItem = "LiveWorkItem";
        /// <summary>
        /// Every entry from here down ends in the same suffix, so the distinguishing part of each
        /// key is the text before it; keep that part unique for new entries.
        /// </summary>
        public const string AlarmWorkItem = "AlarmWorkItem";
        public const string PlayerWorkItem = "PlayerWorkItem";
        public const string WorkspaceWorkItem = "WorkspaceWorkItem";
        public const string InvestigationWorkItem = "InvestigationWorkItem";
        public const string GuardTourWorkItem = "GuardTourWorkItem";
        public const string RecordedWorkItem = "RecordedWorkItem";
        public const string PtzWorkItem = "PtzWorkItem";
        public const string DigitalPresetWorkItem = "DigitalPresetWorkItem";
        public const string MapsWorkItem = "MapsWorkItem";
        public const string CameraManagementWorkItem = "CameraManagementWorkItem";
        public const string ShellLayoutWorkItem = "ShellLayoutWorkItem";
        public const string LoggerWorkItem = "LoggerWorkItem";
        public const string KeyboardsWorkItem = "KeyboardsWorkItem";
        public const string MonitorsWorkItem = "MonitorsWorkItem";
        public const string PCMonitorsWorkItem = "PCMonitorsWorkItem";
        public const string POSWorkItem = "POSWorkItem";
        public const string ExportWorkItem = "ExportWorkItem";
        public const string DesignationWorkItem = "DesignationWorkItem";
        public const string TrackingWorkItem = "TrackingWorkItem";
        public const string ExportedMediaWorkItem = "ExportedMediaWorkItem";
        public const string URLWorkItem = "URLWorkItem";
        public const string BrowserWorkItem = "BrowserWorkItem";
    }
}
