#region System using section


#endregion

namespace Syravex.Video.Modules.Keyboards.Constants
{
    /// <summary>
    /// Contains a collection of available General Names
    /// </summary>
    public class GeneralNames
    {
        /// <summary>
        /// Site Prefix
        /// </summary>
        public const string SitePrefix = "SitePrefix";
        /// <summary>
        /// Camera Prefix
        /// </summary>
        public const string CameraPrefix = "CameraPrefix";
        /// <summary>
        /// Monitor Prefix
        /// </summary>
        public const string MonitorPrefix = "MonitorPrefix";
        /// <summary>
        /// Receiver Prefix
        /// </summary>
        public const string ReceiverPrefix = "ReceiverPrefix"; 
    }
}
