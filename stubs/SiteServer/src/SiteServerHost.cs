// Stand-in for the site's server: hosts its services on the given net.tcp address (cameras and
// camera groups through the server's own managers, over the site's database).
using System;
using System.ServiceModel;
using Syravex.VideoSolutions.Business.Client.WCF.Interfaces.Managers;
using Syravex.VideoSolutions.Business.Server;
using Syravex.VideoSolutions.Configuration.CameraConfiguration;

namespace Syravex.Stubs.SiteServer
{
    /// <summary>
    /// Hosts the stand-in site's services under one base address (e.g. net.tcp://127.0.0.1:8741/).
    /// </summary>
    public sealed class SiteServerHost : IDisposable
    {
        private readonly ServiceHost m_Host;

        /// <summary>
        /// Starts serving <paramref name="_data"/> at <paramref name="_endpoint"/>; the data file's
        /// users, cameras and camera groups are written to the site's database first, and the
        /// cameras' state is reported to the server as their recorders would.
        /// </summary>
        public SiteServerHost(string _endpoint, SiteData _data)
        {
            Sessions.Data = _data;
            SiteDatabase.Load(_data);
            foreach (Syravex.VideoSolutions.Business.Client.WCF.DataObjectDCs.CameraDC camera in _data.Cameras)
            {
                ClientSDKHelper.Instance.CameraStatusCache.SetCameraStatus(camera.CameraID,
                    camera.IsRecording ? CameraRecStatus.Recording : CameraRecStatus.Idle, camera.IsConnected);
            }
            Uri baseAddress = new Uri(_endpoint.EndsWith("/") ? _endpoint : _endpoint + "/");
            NetTcpBinding tcp = new NetTcpBinding(SecurityMode.None) { MaxReceivedMessageSize = int.MaxValue, ReaderQuotas = System.Xml.XmlDictionaryReaderQuotas.Max };
            // Sessions close while the listener is not accepting (see GuardedTcpListener).
            System.ServiceModel.Channels.CustomBinding binding = new System.ServiceModel.Channels.CustomBinding(tcp);
            binding.Elements.Insert(binding.Elements.Count - 1, new GuardedTcpBindingElement());
            m_Host = new ServiceHost(typeof(SiteService));
            m_Host.AddServiceEndpoint(typeof(ILoginManagerService), binding, new Uri(baseAddress, "LoginManager"));
            m_Host.AddServiceEndpoint(typeof(IMonitorManagerService), binding, new Uri(baseAddress, "MonitorManager"));
            m_Host.AddServiceEndpoint(typeof(ITourManagerService), binding, new Uri(baseAddress, "TourManager"));
            m_Host.AddServiceEndpoint(typeof(IIntelliStreamManagerService), binding, new Uri(baseAddress, "IntelliStreamManager"));
            m_Host.AddServiceEndpoint(typeof(IPtzManagerService), binding, new Uri(baseAddress, "PtzManager"));
            m_Host.AddServiceEndpoint(typeof(IPrivilegeManagerService), binding, new Uri(baseAddress, "PrivilegeManager"));
            m_Host.AddServiceEndpoint(typeof(IOutputRelayManagerService), binding, new Uri(baseAddress, "OutputRelayManager"));
            m_Host.AddServiceEndpoint(typeof(IContentManagerService), binding, new Uri(baseAddress, "ContentManager"));
            m_Host.AddServiceEndpoint(typeof(IInvestigationManagerService), binding, new Uri(baseAddress, "InvestigationManager"));
            m_Host.AddServiceEndpoint(typeof(IExportManagerService), binding, new Uri(baseAddress, "ExportManager"));
            m_Host.AddServiceEndpoint(typeof(ICameraManagerServerContract), binding, new Uri(baseAddress, "CameraManager"));
            m_Host.AddServiceEndpoint(typeof(ICameraGroupManagerServerContract), binding, new Uri(baseAddress, "CameraGroupManager"));
            // The control center's administration services (users, groups, keyboards, privileges).
            m_Host.AddServiceEndpoint(typeof(IUserManagerService), binding, new Uri(baseAddress, "UserManager"));
            m_Host.AddServiceEndpoint(typeof(Syravex.VideoSolutions.Business.Extended.Client.WCF.IExUserManagerService), binding, new Uri(baseAddress, "ExUserManager"));
            m_Host.AddServiceEndpoint(typeof(Syravex.VideoSolutions.Business.Extended.Client.WCF.IExSecurityGroupManagerService), binding, new Uri(baseAddress, "ExSecurityGroupManager"));
            m_Host.AddServiceEndpoint(typeof(Syravex.VideoSolutions.Business.Extended.Client.WCF.IExKeyboardManagerService), binding, new Uri(baseAddress, "ExKeyboardManager"));
            m_Host.AddServiceEndpoint(typeof(Syravex.VideoSolutions.Business.Extended.Client.WCF.IExPrivilegeManagerService), binding, new Uri(baseAddress, "ExPrivilegeManager"));
            m_Host.AddServiceEndpoint(typeof(Syravex.VideoSolutions.Business.Extended.Client.WCF.IExExternalGroupManagerService), binding, new Uri(baseAddress, "ExExternalGroupManager"));
            m_Host.AddServiceEndpoint(typeof(Syravex.VideoSolutions.Business.Extended.Client.WCF.IExNextivaServiceManagerService), binding, new Uri(baseAddress, "ExNextivaServiceManager"));
            // Each client keeps a session open per service it calls, and a client that ends without
            // closing them leaves them open: the default of ten sessions would soon stop the site.
            m_Host.Description.Behaviors.Add(new System.ServiceModel.Description.ServiceThrottlingBehavior
            {
                MaxConcurrentSessions = 1000, MaxConcurrentCalls = 1000, MaxConcurrentInstances = 1000,
            });
            m_Host.Open();
            ClientSDKHelper.Instance.ServiceAddress = baseAddress;
        }

        /// <summary>
        /// Stops serving.
        /// </summary>
        public void Dispose()
        {
            try
            {
                m_Host.Close();
            }
            catch (Exception)
            {
                m_Host.Abort();
            }
            ClientSDKHelper.Instance.ServiceAddress = null;
            Sessions.Open.Clear();
            Exports.Jobs.Clear();
        }
    }
}
