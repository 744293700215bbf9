// Stand-in for the site's server: hosts its services on the given net.tcp address.
using System;
using System.ServiceModel;
using Syravex.VideoSolutions.Business.Client.WCF.Interfaces.Managers;

namespace Syravex.Stubs.SiteServer
{
    /// <summary>
    /// Hosts the stand-in site's services under one base address (e.g. net.tcp://127.0.0.1:8741/).
    /// </summary>
    public sealed class SiteServerHost : IDisposable
    {
        private readonly ServiceHost m_Host;

        /// <summary>
        /// Starts serving <paramref name="_data"/> at <paramref name="_endpoint"/>.
        /// </summary>
        public SiteServerHost(string _endpoint, SiteData _data)
        {
            Sessions.Data = _data;
            Uri baseAddress = new Uri(_endpoint.EndsWith("/") ? _endpoint : _endpoint + "/");
            NetTcpBinding binding = new NetTcpBinding(SecurityMode.None) { MaxReceivedMessageSize = int.MaxValue, ReaderQuotas = System.Xml.XmlDictionaryReaderQuotas.Max };
            m_Host = new ServiceHost(typeof(SiteService));
            m_Host.AddServiceEndpoint(typeof(ILoginManagerService), binding, new Uri(baseAddress, "LoginManager"));
            m_Host.AddServiceEndpoint(typeof(ICameraManagerService), binding, new Uri(baseAddress, "CameraManager"));
            m_Host.AddServiceEndpoint(typeof(ICameraGroupManagerService), binding, new Uri(baseAddress, "CameraGroupManager"));
            m_Host.AddServiceEndpoint(typeof(IMonitorManagerService), binding, new Uri(baseAddress, "MonitorManager"));
            m_Host.AddServiceEndpoint(typeof(ITourManagerService), binding, new Uri(baseAddress, "TourManager"));
            m_Host.AddServiceEndpoint(typeof(IIntelliStreamManagerService), binding, new Uri(baseAddress, "IntelliStreamManager"));
            m_Host.AddServiceEndpoint(typeof(IPtzManagerService), binding, new Uri(baseAddress, "PtzManager"));
            m_Host.AddServiceEndpoint(typeof(IPrivilegeManagerService), binding, new Uri(baseAddress, "PrivilegeManager"));
            m_Host.AddServiceEndpoint(typeof(IOutputRelayManagerService), binding, new Uri(baseAddress, "OutputRelayManager"));
            m_Host.AddServiceEndpoint(typeof(IContentManagerService), binding, new Uri(baseAddress, "ContentManager"));
            m_Host.AddServiceEndpoint(typeof(IInvestigationManagerService), binding, new Uri(baseAddress, "InvestigationManager"));
            m_Host.AddServiceEndpoint(typeof(IExportManagerService), binding, new Uri(baseAddress, "ExportManager"));
            // The control center's administration services (users, groups, keyboards, privileges).
            m_Host.AddServiceEndpoint(typeof(IUserManagerService), binding, new Uri(baseAddress, "UserManager"));
            m_Host.AddServiceEndpoint(typeof(Syravex.VideoSolutions.Business.Extended.Client.WCF.IExUserManagerService), binding, new Uri(baseAddress, "ExUserManager"));
            m_Host.AddServiceEndpoint(typeof(Syravex.VideoSolutions.Business.Extended.Client.WCF.IExSecurityGroupManagerService), binding, new Uri(baseAddress, "ExSecurityGroupManager"));
            m_Host.AddServiceEndpoint(typeof(Syravex.VideoSolutions.Business.Extended.Client.WCF.IExKeyboardManagerService), binding, new Uri(baseAddress, "ExKeyboardManager"));
            m_Host.AddServiceEndpoint(typeof(Syravex.VideoSolutions.Business.Extended.Client.WCF.IExPrivilegeManagerService), binding, new Uri(baseAddress, "ExPrivilegeManager"));
            m_Host.AddServiceEndpoint(typeof(Syravex.VideoSolutions.Business.Extended.Client.WCF.IExExternalGroupManagerService), binding, new Uri(baseAddress, "ExExternalGroupManager"));
            m_Host.AddServiceEndpoint(typeof(Syravex.VideoSolutions.Business.Extended.Client.WCF.IExNextivaServiceManagerService), binding, new Uri(baseAddress, "ExNextivaServiceManager"));
            m_Host.Open();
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
            Sessions.Open.Clear();
            Exports.Jobs.Clear();
        }
    }
}
