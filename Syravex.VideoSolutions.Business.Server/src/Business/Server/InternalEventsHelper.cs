using Syravex.VideoSolutions.Services.Common;

namespace Syravex.VideoSolutions.Business.Server
{
    /// <summary>
    /// Publishes the server's own events to the site's event service.
    /// </summary>
    internal sealed class InternalEventsHelper
    {
        private const string Provider = "BusinessServer";

        private readonly IConfigurationChangedEvents m_configurationChanged;

        private InternalEventsHelper(IConfigurationChangedEvents configurationChanged)
        {
            m_configurationChanged = configurationChanged;
        }

        /// <summary>
        /// A publisher of configuration changes to the event service of the site this process
        /// works for.
        /// </summary>
        public static InternalEventsHelper GetConfigurationChangedPublisher()
        {
            return new InternalEventsHelper(EventInterfaceHelper.ImplementEventInterface<IConfigurationChangedEvents>(
                ConfigurationSettings.GetConfigurationSettings().SiteInfo, Provider));
        }

        /// <summary>
        /// Tells the site that the configuration of kind <paramref name="type"/> changed for the
        /// object <paramref name="id"/>.
        /// </summary>
        public void OnConfigurationChanged(ConfigurationChangedTypes type, string id)
        {
            m_configurationChanged.OnConfigurationChanged(type, id);
        }
    }
}
