using System.Collections.Generic;

namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    /// <summary>
    /// Interace for Generic Extension Service
    /// </summary>
    public interface IGenericExtensionService
    {
        /// <summary>
        /// Sends the given message to the plugin of the given PluginID
        /// </summary>
        /// <param name="pluginID">ID of the Plugin</param>
        /// <param name="message">Message to send to the plugin</param>
        /// <returns></returns>
        string ProcessCommand(string pluginID, string message);

        /// <summary>
        /// Gets the information of a plugin specified by its ID. (Example "com.syravex.Migration" )
        /// </summary>
        /// <param name="pluginID">Plugin ID</param>
        /// <returns>Plugin information</returns>
        GenericExtensionPluginInfo GetPluginInfo(string pluginID);
            
        /// <summary>
        /// Gets information on all plugins
        /// </summary>
        /// <returns>Plugin information</returns>
        List<GenericExtensionPluginInfo> GetAllPluginsInfo();
    }

    /// <summary>
    /// Interface for Generic Extension Service Events
    /// </summary>
    [Syravex.VideoSolutions.Services.Common.EventInterface]
    public interface IGenericExtensionServiceEvents
    {
        /// <summary>
        /// This event is triggered by generic extension plugins.
        /// </summary>
        /// <param name="pluginID">ID of the generic extension plugin that sent that event.</param>
        /// <param name="message">Message sent by the plugin.</param>
        [Syravex.VideoSolutions.Services.Common.Topic(Path = "/Syravex/VideoSolutions/Enterprise/Services/OnGenericExtensionPluginEvent",
            Description = "This event is triggered by generic extension plugins.",
            DisplayName = "Generic Extension Plugin event",
            WorkflowEnabled = false)]
        void OnGenericExtensionPluginEvent(
            [Syravex.VideoSolutions.Services.Common.TopicParam(Name = "PluginID", Description = "ID of the generic extension plugin that sent that event.")]string pluginID,
            [Syravex.VideoSolutions.Services.Common.TopicParam(Name = "Message", Description = "Message sent by the plugin.")]string message);
    }
}
