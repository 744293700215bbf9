/*
 * Gives the Control Center one shared access point to the business logic service for client
 * subnets, transcoding settings and bandwidth limits. The service proxy is looked up on first use
 * and kept, and the subnet list is cached until a save or delete clears it or a caller forces a
 * reload. The other calls go straight to the service every time.
 */
using System.Collections.Generic;
using SyravexBus = Syravex.VideoSolutions.Business.Services.Common;
using SyravexGen = Syravex.VideoSolutions;
using SyravexUI = Syravex.VideoSolutions.ControlCenter.Shared;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
    /// <summary>
    /// Singleton for managing client connections
    /// </summary>
    public class ClientConnectionsManager
    {
        /// <summary>
        /// Created on first access and then reused for the life of the process.
        /// </summary>
        public static ClientConnectionsManager Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new ClientConnectionsManager();
                }
                return m_instance;
            }
        }

        SyravexBus.IClientConnections Service
        {
            get
            {
                // If the lookup yields null the field stays null, so the next access tries again;
                // the calling method then throws on the null service.
                if (m_service == null)
                {
                    m_service = SyravexGen.ServiceFactory.GetService(typeof(SyravexBus.IClientConnections), 
                                                                    "BusinessLogicService",
                                                                    SyravexUI.NextivaSDKConnector.NextivaSite) as SyravexBus.IClientConnections;
                }
                return m_service;
            }
        }

        public List<SyravexBus.ClientSubnet> GetAllClientSubnet(bool forceReload)
        {
            // The cached list itself is returned, so all callers share one instance until the
            // cache is cleared.
            if (m_subnetsCache == null || forceReload)
            {
                m_subnetsCache = Service.GetAllClientSubnets();
            }
            return m_subnetsCache;
        }
        public void SaveClientSubnet(SyravexBus.ClientSubnet subnet)
        {
            // The ID returned by the service is written back onto the passed object, and the cache
            // is cleared so the next read fetches the list including the saved subnet.
            subnet.ID = Service.SaveClientSubnet(subnet);
            m_subnetsCache = null;
        }
        public void DeleteClientSubnet(int id)
        {
            Service.DeleteClientSubnet(id);
            m_subnetsCache = null;
        }

        public SyravexBus.TranscodingSettings GetTranscodingSettings()
        {
            SyravexBus.TranscodingSettings settings = null;
            settings = Service.GetTranscodingSettings();
            return settings;
        }

        public void SetTranscodingSettings(SyravexBus.TranscodingSettings settings)
        {
            Service.SetTranscodingSettings(settings);
        }

        #region Bandwidth Limitation
        public List<SyravexBus.BandwidthLimitation> GetBandwidthLimitations()
        {
            return Service.GetBandwidthLimitations();
        }
        public void SaveBandwidthLimitation(SyravexBus.BandwidthLimitation limitation)
        {
            Service.SetBandwidthLimitation(limitation);
        }
        #endregion

        #region Privates
        SyravexBus.IClientConnections m_service;
        List<SyravexBus.ClientSubnet> m_subnetsCache = null;
        static ClientConnectionsManager m_instance;
        #endregion
    }
}
