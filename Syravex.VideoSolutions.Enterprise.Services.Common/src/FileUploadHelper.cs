using System;
using System.Collections;

namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    /// <summary>The client's access to the site's firmware update service, which the firmware files are uploaded to.</summary>
    public class FileUploadHelper
    {
        /// <summary>The ID the firmware update service is registered under in the site's directory.</summary>
        public const string FirmwareUpdateServiceId = "FirmwareUpdateService";

        private IFirmwareUpdateService m_service;

        /// <summary>Finds the site's firmware update service; false when it cannot be reached or does not answer.</summary>
        public bool Initialize(Site site)
        {
            try
            {
                m_service = ServiceFactory.GetService(typeof(IFirmwareUpdateService), FirmwareUpdateServiceId, site) as IFirmwareUpdateService;
                IService service = m_service as IService;
                return m_service != null && (service == null || service.IsAlive());
            }
            catch (Exception)
            {
                m_service = null;
                return false;
            }
        }

        /// <summary>The uploads and updates the service made (their <see cref="TaskStatus"/> by cookie).</summary>
        public Hashtable GetHistory()
        {
            if (m_service == null)
                throw new InvalidOperationException("The firmware update service was not found.");
            return m_service.GetHistory();
        }
    }
}
