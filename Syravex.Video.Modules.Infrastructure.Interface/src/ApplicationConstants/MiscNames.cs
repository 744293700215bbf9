namespace Syravex.Video.Modules.Infrastructure.Interface.ApplicationConstants
{
    /// <summary>
    /// Smart parts (views) work item identifiers, which are used to identify
    /// here, and in the resources files.
    /// </summary>
    public class MiscNames
    {
        /// <summary>
        /// Main form ID
        /// </summary>
        public const string MainForm = "MainForm";
        /// <summary>
        /// Id of the 'Minutes' object.
        /// </summary>
        public const string Minutes = "Minutes";
        /// <summary>
        /// Id of the 'Hours' object.
        /// </summary>
        public const string Hours = "Hours";
    }
}
