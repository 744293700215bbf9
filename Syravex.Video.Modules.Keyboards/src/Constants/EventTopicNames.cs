#region System using section


#endregion

#region Syravex using section

using Syravex.Video.Modules.Infrastructure.Interface;

#endregion


namespace Syravex.Video.Modules.Keyboards.Constants
{
    /// <summary>
    /// Contains a collection of available EventTopic names 
    /// </summary>
    public class EventTopicNames : Infrastructure.Interface.Constants.EventTopicNames
    {
        /// <summary>
        /// LiveSiteRefresh - Live site refresh
        /// </summary>
        public const string LiveSiteRefresh = "LiveSiteRefresh";
        /// <summary>
        /// UsbConnectionStatusChanged
        /// </summary>
        public const string UsbConnectionStatusChanged = "UsbConnectionStatusChanged";

    }
}
