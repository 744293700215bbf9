namespace Syravex.Video.Modules.Recorded.Constants
{
    /// <summary>
    /// The class contains a list of SmartParts names (identificators) 
    /// in the recorded module.
    /// </summary>
    public class SmartPartsNames : Syravex.Video.Modules.Infrastructure.Interface.Constants.SmartPartsNames
    {
        /// <summary>
        /// Identifier used to register and find the recorded dialog smart part.
        /// </summary>
        public const string RecordedDialog = "RecordedDialog";
    }
}
