namespace Syravex.Video.Modules.Recorded.Constants
{
    /// <summary>
    /// The class contains states names used in the Recorded module.
    /// </summary>
    public class StateNames : Syravex.Video.Modules.Infrastructure.Interface.Constants.StateNames
    {
        /// <summary>
        /// State key for the quick-query button.
        /// </summary>
        public const string QuickQueryButton = "QuickQueryButton";
    }
}
