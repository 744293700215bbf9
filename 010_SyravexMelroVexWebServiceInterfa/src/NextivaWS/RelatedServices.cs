using System.ServiceModel;

namespace schemas.syravex.com._2010._04._12.NextivaWS
{
    /// <summary>
    /// The site's configuration web service, built on the core service.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class ConfigurationService
    {
        private readonly Service m_service;

        /// <summary>A service answering through <paramref name="service"/>.</summary>
        public ConfigurationService(Service service)
        {
            m_service = service;
        }
    }

    /// <summary>
    /// The site's media management web service, built on the core service.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class MediaManagementService
    {
        private readonly Service m_service;

        /// <summary>A service answering through <paramref name="service"/>.</summary>
        public MediaManagementService(Service service)
        {
            m_service = service;
        }
    }

    /// <summary>
    /// The site's device management web service, built on the core service.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class DeviceManagementService
    {
        private readonly Service m_service;

        /// <summary>A service answering through <paramref name="service"/>.</summary>
        public DeviceManagementService(Service service)
        {
            m_service = service;
        }
    }

    /// <summary>
    /// The site's diagnostics web service, built on the core service.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class DiagnosticsService
    {
        private readonly Service m_service;

        /// <summary>A service answering through <paramref name="service"/>.</summary>
        public DiagnosticsService(Service service)
        {
            m_service = service;
        }
    }

    /// <summary>
    /// The site's eventing web service, built on the core service.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class EventingService
    {
        private readonly Service m_service;

        /// <summary>A service answering through <paramref name="service"/>.</summary>
        public EventingService(Service service)
        {
            m_service = service;
        }
    }

    /// <summary>
    /// The site's system event web service, built on the core service.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class SystemEventService
    {
        private readonly Service m_service;

        /// <summary>A service answering through <paramref name="service"/>.</summary>
        public SystemEventService(Service service)
        {
            m_service = service;
        }
    }
}
