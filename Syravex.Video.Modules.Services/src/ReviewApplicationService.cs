/*
 * Hosts the desktop review application as one WCF service that implements many contracts. Almost
 * every operation forwards its arguments unchanged to the implementation of the same contract,
 * looked up afresh in the injected WorkItem's services on each call. The login methods check
 * callers against ISiteAuthenticationService and hide error message boxes. The window methods
 * publish event-broker topics. GetApplicationInformation builds endpoint addresses from the
 * executable's configuration. Every path reads m_WorkItem, so WorkItem must be set before the
 * first call; the only other shared state is the static ExtendedMessageBox.ShowErrorMessages flag.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;

using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Services.Interface;
using Syravex.Video.Modules.Services.Interface.Data;
using Syravex.Video.Modules.Services.Interface.Services;

using schemas.syravex.com._2010._04._12.NextivaWS;
using System.Diagnostics;
using System.Windows.Forms;

namespace Syravex.Video.Modules.Services
{
    /// <summary>
    /// A single instance serves every client and call, so m_WorkItem and the message-box flag are
    /// shared across sessions. Reentrant lets other calls enter while this one makes an outgoing
    /// call. UseSynchronizationContext = false means operations run on WCF's own threads instead of
    /// being marshalled to the UI thread.
    /// </summary>
    [ServiceErrorHandlerBehavior]
    [ServiceBehaviorAttribute(InstanceContextMode = InstanceContextMode.Single,
                              ConcurrencyMode = ConcurrencyMode.Reentrant,
                              UseSynchronizationContext = false)]
    public class ReviewApplicationService : IReviewApplicationService,
                                            ISiteServiceContract, 
                                            ICameraServiceContract,

                                            IPtzServiceContract,
                                            IPtzCommandServiceContract,
                                            IPtzPresetsServiceContract,

                                            ILiveServiceContract,

                                            IRecordedServiceContract,

                                            IWorkspaceServiceContract,

                                            IPlayerServiceContract,

                                            ITourServiceContract, 
                                            IBookmarkServiceContract,
                                            IMapServiceContract, 
                                            IMonitorServiceContract,
                                            IIntelliStreamServiceContract,
                                            IAlarmServiceContract,
                                            IGuardTourServiceContract,
                                            IPlayerSynchronizationServiceContract,
                                            IDesignationServiceContract,
                                            ITrackingServiceContract,
                                            IVideoDisplayServiceContract,
                                            IIncidentServiceContract,
                                            IPOSServiceContract,
                                            IReviewApplicationAdminService
    {
        // Container of the application's services. It is set only through the WorkItem property
        // and is read by nearly every operation, so a call made before it is set throws a
        // NullReferenceException.
        WorkItem m_WorkItem;
      
        #region IReviewApplicationService Members

        // Authenticates a plain user name and password by asking
        // ISiteAuthenticationService.IsCurrentUser and logs the outcome. On failure it throws
        // instead of returning, so returning normally means the credentials were accepted.
        public void Login(string username, string password)
        {
            ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, username + " logs into Review Service");
            ISiteAuthenticationService siteAuthenticationService = this.m_WorkItem.Services.Get<ISiteAuthenticationService>();
            bool result = siteAuthenticationService.IsCurrentUser(username, password);

            ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "authentication result was " + result.ToString());

            ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "Hide error/warning messages is ON");

            // Set before the result is checked, so message boxes stay hidden even after a failed
            // login; SetShowErrorMessages can turn them back on.
            ExtendedMessageBox.ShowErrorMessages = false;

            if (!result)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "Invalid user " + username);
                // A FaultException reaches the client as a SOAP fault and does not fault the
                // channel, so the client can try again on the same session.
                throw new FaultException("Invalid User");
            }

            ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, username + " logged in successfullt to Review Service");
        }

        // Performs the same check as Login, but takes the user name and password from whichever
        // Credentials subtype arrived. ID-token credentials go to a separate token check that
        // needs no password.
        public void LoginWithCredentials(Credentials credentials)
        {
            ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "custom authentication logs into Review Service");

            ISiteAuthenticationService siteAuthenticationService = this.m_WorkItem.Services.Get<ISiteAuthenticationService>();

            string userName = null;
            string password = null;
            bool asIdResource = false;

            // The type tests run in order and the first match wins. A Credentials object of any
            // other type leaves userName and password null and still reaches IsCurrentUser with
            // those nulls.
            if (credentials is CustomCredentials)
            {
                // The token is passed as the user name, together with a fixed literal as the
                // password.
                userName = ((CustomCredentials)credentials).Token;
                password = "password";
            }
            else if (credentials is IdResourceCredentials)
            {
                // Only the ID token is used here; password stays null, and the flag below routes
                // the check to the token-based method.
                userName = ((IdResourceCredentials)credentials).IdToken;
                asIdResource = true;
            }
            else if (credentials is UserNameCredentials)
            {
                userName = ((UserNameCredentials)credentials).UserName;
                password = ((UserNameCredentials)credentials).Password;
            }

            bool result = false;
            // Exactly one of the two checks runs; the ID-token path ignores password entirely.
            if(asIdResource)
            {
                result = siteAuthenticationService.IsCurrentCompassUser(userName);             
            }
            else
            {
                result = siteAuthenticationService.IsCurrentUser(userName, password);             
            }

            ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "authentication result was " + result.ToString());

            ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "Hide error/warning messages is ON");

            // As in Login, the flag is cleared whatever the result.
            ExtendedMessageBox.ShowErrorMessages = false;

            if (!result)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "Invalid user ");
                throw new FaultException("Invalid User");
            }

            ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "logged in successfullt to Review Service");
        }

        // Closes the calling client's channel through the current operation context. Nothing else
        // is reset, so ShowErrorMessages keeps its last value.
        public void Logout()
        {
            OperationContext.Current.Channel.Close();
        }

        // Translates the contract's window state into the WinForms enum and publishes it on the
        // ChangeWindowStateEvent topic; this method does not touch any form itself.
        public void SetWindowState(WindowStateInfo state)
        {        
            ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "Request to change window state " + state.ToString());

            // The conversion goes through the member name, so every WindowStateInfo name must also
            // exist in FormWindowState. For example, Maximized becomes "Maximized" and parses to
            // FormWindowState.Maximized, while a name with no match makes Enum.Parse throw
            // ArgumentException.
            FormWindowState toSet = (FormWindowState)Enum.Parse(typeof(FormWindowState), state.ToString());

            Infrastructure.Interface.EventArgs<FormWindowState> e = new Infrastructure.Interface.EventArgs<FormWindowState>(toSet);

            // Global scope delivers the event to subscribers in any work item, not only this one.
            // The topic name string must match the subscribers' topic exactly.
            WorkItem.EventTopics["ChangeWindowStateEvent"].Fire(this, e, WorkItem, PublicationScope.Global);
        }

        // Forwards the requested location unchanged on the ChangeWindowLocationEvent topic, the
        // same way SetWindowState publishes its state.
        public void SetApplicationLocation(PointInfo location)
        {        
            ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "Request to change window location");

            Infrastructure.Interface.EventArgs<PointInfo> e = new Infrastructure.Interface.EventArgs<PointInfo>(location);

            WorkItem.EventTopics["ChangeWindowLocationEvent"].Fire(this, e, WorkItem, PublicationScope.Global);
        }

        // Collects what a client needs to talk to this application: the addresses of all known
        // site endpoints, and the full addresses of the application, subscription and
        // interoperable subscription endpoints, chosen to match the caller's transport. It also
        // adds the current culture and log folder.
        public ReviewApplicationInformationData GetApplicationInformation()
        {
            ReviewApplicationInformationData result = new ReviewApplicationInformationData();        
            ISitesManagerService sitesManagerService = this.m_WorkItem.Services.Get<ISitesManagerService>();

            IReviewEndPoint[] endPoints = sitesManagerService.GetAllSiteEndPoints();
            // With no site endpoints the address array is never assigned, rather than being set to
            // an empty array.
            if (endPoints.Length > 0)
            {
                // One slot per site endpoint, in the order the sites manager returns them.
                result.NextivaServerAddresses = new string[endPoints.Length];

                for (int i = 0; i < result.NextivaServerAddresses.Length; i++)
                {
                    // Each entry is the full URI text of that endpoint.
                    result.NextivaServerAddresses[i] = endPoints[i].Uri.ToString();
                }
            }

            // The executable's configuration file is opened again on every call, and the endpoint
            // list comes from its service model section.
            System.Configuration.Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            ServiceModelSectionGroup serviceModel = ServiceModelSectionGroup.GetSectionGroup(config);
            // The address the caller actually reached decides the transport: a net.tcp caller gets
            // net.tcp endpoints, and any other caller gets the HTTP ones.
            Uri serviceUri = OperationContext.Current.Channel.LocalAddress.Uri;
            bool isNetTcp = serviceUri.Scheme.Contains("net.tcp");
        
            // A configuration without a services section leaves all three endpoint fields unset,
            // but culture and log folder are still filled in.
            if ((serviceModel.Services != null) && (serviceModel.Services.Services != null))
            {
                foreach (ServiceElement item in serviceModel.Services.Services)
                {
                    // Reset for each service element, so the base addresses of one service are
                    // never combined with the endpoints of another. If a service has no matching
                    // base address, the endpoint address is used with an empty prefix.
                    string netTcp = string.Empty;
                    string http = string.Empty;
                
                    // Services without a host element or base addresses contribute only their raw
                    // endpoint addresses.
                    if ((item.Host != null) && (item.Host.BaseAddresses != null) && (item.Host.BaseAddresses.Count > 0))
                    {
                        foreach (BaseAddressElement element in item.Host.BaseAddresses)
                        {
                            string baseAddress = UpdateBaseAddress(element.BaseAddress);

                            if (baseAddress.Contains("http://"))
                            {
                                http = baseAddress;
                            }
                            if (baseAddress.Contains("net.tcp://"))
                            {
                                netTcp = baseAddress;
                            }
                        }
                    }
                    foreach (ServiceEndpointElement element in item.Endpoints)
                    {   
                        if (element.Contract == typeof(IReviewApplicationService).FullName)
                        {
                            // The binding name comparison is case-sensitive, so the configuration
                            // must spell netTcpBinding exactly.
                            if (isNetTcp && (string.Compare(element.Binding, "netTcpBinding", false) == 0))
                            {
                                result.ReviewApplicationServiceEndpoint = netTcp + element.Address;
                                ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "Application service ip: " + result.ReviewApplicationServiceEndpoint);
                            }
                            // The HTTP branch accepts only wsHttpBinding; an endpoint for the same
                            // contract with any other binding is ignored.
                            if (!isNetTcp && (string.Compare(element.Binding, "wsHttpBinding", false) == 0))
                            {
                                result.ReviewApplicationServiceEndpoint = http + element.Address;
                                ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "Application service ip: " + result.ReviewApplicationServiceEndpoint);
                            }
                        }
                        else
                            if (element.Contract == typeof(IReviewSubscriptionService).FullName)
                            {
                                if (isNetTcp && (string.Compare(element.Binding, "netTcpBinding", false) == 0))
                                {
                                    result.ReviewSubscriptionServiceEndpoint = netTcp + element.Address;
                                    ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "Subscription service ip: " + result.ReviewSubscriptionServiceEndpoint);
                                }
                                if (!isNetTcp && (string.Compare(element.Binding, "wsDualHttpBinding", false) == 0))
                                {
                                    result.ReviewSubscriptionServiceEndpoint = http + element.Address;
                                    ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "Subscription service ip: " + result.ReviewSubscriptionServiceEndpoint);
                                }
                            }
                            else
                                if (element.Contract == typeof(IReviewInteroperableSubscriptionService).FullName)
                                {
                                    if (!isNetTcp && (string.Compare(element.Binding, "wsHttpBinding", false) == 0))
                                    {
                                        result.ReviewInteoperableSubscriptionServiceEndpoint = http + element.Address;
                                        ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "Interoperable Subscription service ip: " + result.ReviewInteoperableSubscriptionServiceEndpoint);
                                    }
                                }                    
                    }
             
                }
            }

            // Culture and log folder come from the process-wide singletons, not from
            // configuration.
            result.Culture = ReviewLocalizationManager.Instance.CurrentCulture;
            result.LogLocation = ReviewHelper.Instance.ReviewLogFolder;
                
            return result;
        }

        // Makes a configured base address usable from other machines by swapping localhost for
        // this host's first IPv4 address, and guarantees a trailing slash. If the lookup throws,
        // the error is logged and the address keeps localhost; if no IPv4 address exists, it is
        // also left unchanged.
        static string UpdateBaseAddress(string baseAddress)
        {
            try
            {
                // Only addresses containing the text localhost trigger the DNS lookup; addresses
                // with a real host name skip it.
                if (baseAddress.Contains("localhost"))
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "Replacing local host with real ip");
                    string ip = GetHostAddress();                                
                    if (!string.IsNullOrEmpty(ip))
                    {
                        ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "Replacing local host with ip: " + ip);
                        baseAddress = baseAddress.Replace("localhost", ip);
                    }
                }
            }
            catch(Exception ex)
            {
                // Any exception, such as a DNS failure, is logged at Error level and swallowed,
                // and the original address continues to the slash check.
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());    
            }

            if (!baseAddress.EndsWith("/"))
            {
                baseAddress += "/";
            }

            return baseAddress;
        }

        // Resolves this machine's own name through DNS and returns the first IPv4 address in the
        // list, or null when only other families come back. Which address counts as first depends
        // on the order the resolver returns.
        static string GetHostAddress()
        {
            string strHostName = System.Net.Dns.GetHostName();
            System.Net.IPHostEntry ipEntry = System.Net.Dns.GetHostEntry(strHostName);        
            foreach (System.Net.IPAddress ipAddress in ipEntry.AddressList)
            {
                // InterNetwork is the IPv4 family; IPv6 entries are skipped.
                if (ipAddress.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                {
                    return ipAddress.ToString();
                }
            }

            return null;            
        }

        // Application.Exit tells every WinForms message loop in the hosting application to end and
        // closes its windows.
        public void Exit()
        {
            ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "Exit was called");
            Application.Exit();        
        }

        #endregion

        #region ISiteServiceContract Members

        // From here on most operations are pass-throughs. The implementation of the same contract
        // is fetched from m_WorkItem.Services on every call, and its result or exception is passed
        // back unchanged, so the real behaviour lives in the registered services.
        public NextivaWS.SiteInfo GetLoginSite()
        {
            return this.m_WorkItem.Services.Get<ISiteServiceContract>().GetLoginSite();
        }

        public System.Collections.Generic.IList<NextivaWS.SiteInfo> GetAllSitesInformation()
        {
            return this.m_WorkItem.Services.Get<ISiteServiceContract>().GetAllSitesInformation();
        }

        public string[] GetSiteEndpoints(NextivaWS.SiteID sitesID)
        {
            return this.m_WorkItem.Services.Get<ISiteServiceContract>().GetSiteEndpoints(sitesID);
        }

        // Implemented explicitly, so it can only be called through an ISiteServiceContract
        // reference, which is how WCF dispatches it.
        Syravex.Video.Modules.Services.Interface.Data.TaskInfo ISiteServiceContract.AddSite(string siteEndPoint, Credentials credentials)
        {
            return this.m_WorkItem.Services.Get<ISiteServiceContract>().AddSite(siteEndPoint, credentials);
        }

        public void RemoveSite(NextivaWS.SiteID site)
        {
            this.m_WorkItem.Services.Get<ISiteServiceContract>().RemoveSite(site);
        }

        #endregion

        #region ICameraServiceContract Members

        // Multi-site query: sites and filter go unchanged to the camera service, which produces
        // the MultiSiteTaskInfo returned here.
        public MultiSiteTaskInfo GetCameras(NextivaWS.SiteID[] sites, CameraFilterInfo filter)
        {
            return this.m_WorkItem.Services.Get<ICameraServiceContract>().GetCameras(sites, filter);
        }

        public NextivaWS.CameraBasicInfo GetCameraByResourceID(NextivaWS.CameraID cameraId)
        {
            return this.m_WorkItem.Services.Get<ICameraServiceContract>().GetCameraByResourceID(cameraId);
        }

        public NextivaWS.CameraBasicInfo GetCameraByName(NextivaWS.SiteID site, string cameraName)
        {
            return this.m_WorkItem.Services.Get<ICameraServiceContract>().GetCameraByName(site, cameraName);
        }
        #endregion

        #region IPtzServiceContract Members

        // Locking, unlocking and lock queries for a camera's pan-tilt-zoom control are handled by
        // the PTZ service; this class keeps no lock state of its own.
        public void PtzLock(NextivaWS.CameraID camera)
        {
            this.m_WorkItem.Services.Get<IPtzServiceContract>().PtzLock(camera);
        }

        public void PtzUnlock(NextivaWS.CameraID camera)
        {
            this.m_WorkItem.Services.Get<IPtzServiceContract>().PtzUnlock(camera);
        }

        public bool PtzIsLocked(NextivaWS.CameraID camera)
        {
            return this.m_WorkItem.Services.Get<IPtzServiceContract>().PtzIsLocked(camera);
        }

        #endregion

        #region IPtzCommandServiceContract Members

        // Speeds are forwarded unchanged; no range checking happens in this class.
        public void PtzControl(NextivaWS.CameraID camera, int panSpeed, int tiltSpeed, int zoomSpeed)
        {
            this.m_WorkItem.Services.Get<IPtzCommandServiceContract>().PtzControl(camera, panSpeed, tiltSpeed, zoomSpeed);
        }

        public void PtzFocus(NextivaWS.CameraID camera, int nFocusSpeed)
        {
            this.m_WorkItem.Services.Get<IPtzCommandServiceContract>().PtzFocus(camera, nFocusSpeed);
        }

        public void PtzIris(NextivaWS.CameraID camera, int nIrisSpeed)
        {
            this.m_WorkItem.Services.Get<IPtzCommandServiceContract>().PtzIris(camera, nIrisSpeed);
        }

        public PtzCommandsCapabilitiesInfo PtzGetCommandCapabilities(NextivaWS.CameraID camera)
        {
            return this.m_WorkItem.Services.Get<IPtzCommandServiceContract>().PtzGetCommandCapabilities(camera);
        }

        // Capability checks are answered by the command service on every call; this class caches
        // nothing between calls.
        public bool IsPtzCommandCapabilitySupported(NextivaWS.CameraID camera, PtzCommandsCapabilitiesInfo capsSupported)
        {
            return this.m_WorkItem.Services.Get<IPtzCommandServiceContract>().IsPtzCommandCapabilitySupported(camera, capsSupported);
        }

        public bool IsPtzExtendedCommandCapabilitySupported(NextivaWS.CameraID camera, PtzExtendedCommandsCapabilitiesInfo capsSupported)
        {
            return this.m_WorkItem.Services.Get<IPtzCommandServiceContract>().IsPtzExtendedCommandCapabilitySupported(camera, capsSupported);
        }


        public void PtzStopAll(NextivaWS.CameraID camera)
        {
            this.m_WorkItem.Services.Get<IPtzCommandServiceContract>().PtzStopAll(camera);
        }

        public PtzExtendedCommandsCapabilitiesInfo PtzGetExtendedCommandCapabilities(NextivaWS.CameraID serviceCamera)
        {
            return this.m_WorkItem.Services.Get<IPtzCommandServiceContract>().PtzGetExtendedCommandCapabilities(serviceCamera);
        }


        // The absolute pan, tilt and zoom values are forwarded as given.
        public void PtzSetPosition(NextivaWS.CameraID camera, double pan, double tilt, double zoom)
        {
            this.m_WorkItem.Services.Get<IPtzCommandServiceContract>().PtzSetPosition(camera, pan, tilt, zoom);
        }

        #endregion

        #region IPtzPresetsServiceContract Members

        // Presets go through their own service registration, separate from the lock and command
        // contracts.
        public PtzPresetID PtzAddPreset(NextivaWS.CameraID cameraid, int presetNumber, string name)
        {
            return this.m_WorkItem.Services.Get<IPtzPresetsServiceContract>().PtzAddPreset(cameraid, presetNumber, name);
        }

        public List<PtzPresetInfo> PtzGetAllPresets(NextivaWS.CameraID serviceCamera)
        {
            return this.m_WorkItem.Services.Get<IPtzPresetsServiceContract>().PtzGetAllPresets(serviceCamera);
        }

        public void PtzGoToPreset(NextivaWS.CameraID cameraid, PtzPresetInfo presetID)
        {
            this.m_WorkItem.Services.Get<IPtzPresetsServiceContract>().PtzGoToPreset(cameraid, presetID);
        }

        // Moves to a preset by number, whereas PtzGoToPreset takes a PtzPresetInfo object.
        public void PtzGoToPresetNumber(NextivaWS.CameraID cameraid, int presetID)
        {
            this.m_WorkItem.Services.Get<IPtzPresetsServiceContract>().PtzGoToPresetNumber(cameraid, presetID);
        }

        #endregion

        #region ILiveServiceContract Members

        // Live display forms without a workspace argument leave the choice of workspace to the
        // live service; the ByWorkspace forms pass the target explicitly.
        public DisplayLiveTaskInfo DisplayLive(NextivaWS.CameraID camera)
        {
            return this.m_WorkItem.Services.Get<ILiveServiceContract>().DisplayLive(camera);
        }

        public DisplayLiveTaskInfo DisplayLiveByWorkspace(NextivaWS.CameraID camera, Syravex.Video.Modules.Services.Interface.Data.ReviewWorkspaceID worksapceID)
        {
            return this.m_WorkItem.Services.Get<ILiveServiceContract>().DisplayLiveByWorkspace(camera, worksapceID);
        }

        public DisplayLiveTaskInfo DisplayLiveByInfo(DisplayLiveInfo info)
        {
            return this.m_WorkItem.Services.Get<ILiveServiceContract>().DisplayLiveByInfo(info);
        }

        public DisplayLiveTaskInfo DisplayLiveByWorkspaceInfo(DisplayLiveInfo info, Syravex.Video.Modules.Services.Interface.Data.ReviewWorkspaceID worksapceID)
        {
            return this.m_WorkItem.Services.Get<ILiveServiceContract>().DisplayLiveByWorkspaceInfo(info, worksapceID);
        }

        // Batch form: the whole array goes to the live service in one call, and an array of task
        // infos comes back.
        public DisplayLiveTaskInfo[] DisplayLiveMultiple(DisplayLiveInfo[] info)
        {
            return this.m_WorkItem.Services.Get<ILiveServiceContract>().DisplayLiveMultiple(info);
        }

        public DisplayLiveTaskInfo[] DisplayLiveMultipleByWorkspace(DisplayLiveInfo[] info, Syravex.Video.Modules.Services.Interface.Data.ReviewWorkspaceID workspaceID)
        {
            return this.m_WorkItem.Services.Get<ILiveServiceContract>().DisplayLiveMultipleByWorkspace(info, workspaceID);
        }

        #endregion

        #region IRecordedServiceContract Members

        // Recorded playback requests carry the time range unchanged; startTime and endTime are not
        // checked for order here.
        public DisplayRecordedTaskInfo DisplayRecorded(NextivaWS.CameraID camera, DateTime startTime, DateTime endTime)
        {
            return this.m_WorkItem.Services.Get<IRecordedServiceContract>().DisplayRecorded(camera, startTime, endTime);
        }

        public DisplayRecordedTaskInfo DisplayRecordedByInfo(DisplayRecordedInfo info)
        {
            return this.m_WorkItem.Services.Get<IRecordedServiceContract>().DisplayRecordedByInfo(info);
        }

        public DisplayRecordedTaskInfo[] DisplayRecordedMultiple(DisplayRecordedInfo[] info)
        {
            return this.m_WorkItem.Services.Get<IRecordedServiceContract>().DisplayRecordedMultiple(info);
        }

        public DisplayRecordedTaskInfo DisplayRecordedByWorkspace(NextivaWS.CameraID camera, DateTime startTime, DateTime endTime, Syravex.Video.Modules.Services.Interface.Data.ReviewWorkspaceID workspaceID)
        {
            return this.m_WorkItem.Services.Get<IRecordedServiceContract>().DisplayRecordedByWorkspace(camera, startTime, endTime, workspaceID);
        }

        public DisplayRecordedTaskInfo DisplayRecordedByWorkspaceInfo(DisplayRecordedInfo info, Syravex.Video.Modules.Services.Interface.Data.ReviewWorkspaceID workspaceID)
        {
            return this.m_WorkItem.Services.Get<IRecordedServiceContract>().DisplayRecordedByWorkspaceInfo(info, workspaceID);
        }

        public DisplayRecordedTaskInfo[] DisplayRecordedMultipleByWorkspace(DisplayRecordedInfo[] info, Syravex.Video.Modules.Services.Interface.Data.ReviewWorkspaceID workspaceID)
        {
            return this.m_WorkItem.Services.Get<IRecordedServiceContract>().DisplayRecordedMultipleByWorkspace(info, workspaceID);
        }

        #endregion

        #region IWorkspaceServiceContract Members

        // Workspace, layout and tile operations all go to the workspace service; the forms without
        // a workspace argument act on whatever that service treats as current.
        public System.Collections.Generic.IList<LayoutInfo> GetLayouts()
        {
            return this.m_WorkItem.Services.Get<IWorkspaceServiceContract>().GetLayouts();
        }

        public LayoutInfo GetCurrentLayout()
        {
            return this.m_WorkItem.Services.Get<IWorkspaceServiceContract>().GetCurrentLayout();
        }

        public void SetLayout(LayoutID layout)
        {
            this.m_WorkItem.Services.Get<IWorkspaceServiceContract>().SetLayout(layout);
        }

        public System.Collections.Generic.IList<CellInfo> GetAllFreeTiles()
        {
            return this.m_WorkItem.Services.Get<IWorkspaceServiceContract>().GetAllFreeTiles();
        }

        public WorkspaceTileInfo GetTileByCell(CellInfo cell)
        {
            return this.m_WorkItem.Services.Get<IWorkspaceServiceContract>().GetTileByCell(cell);
        }

        public void CloseAllTiles()
        {
            this.m_WorkItem.Services.Get<IWorkspaceServiceContract>().CloseAllTiles();
        }

        public void CloseTile(WorkspaceTileID tile)
        {
            this.m_WorkItem.Services.Get<IWorkspaceServiceContract>().CloseTile(tile);
        }

        public WorkspaceTileInfo GetSelectedTile()
        {
            return this.m_WorkItem.Services.Get<IWorkspaceServiceContract>().GetSelectedTile();
        }

        public void SetSelectedTile(WorkspaceTileID tile)
        {
            this.m_WorkItem.Services.Get<IWorkspaceServiceContract>().SetSelectedTile(tile);
        }

        public System.Collections.Generic.IList<WorkspaceTileInfo> GetOpenedTiles()
        {
            return this.m_WorkItem.Services.Get<IWorkspaceServiceContract>().GetOpenedTiles();
        }

        public System.Collections.Generic.IList<ReviewWorkspaceInfo> GetWorkspaces(ReviewWorkspaceFilterInfo filter)
        {
            return this.m_WorkItem.Services.Get<IWorkspaceServiceContract>().GetWorkspaces(filter);
        }

        // Saves under the given name and returns the info produced by the workspace service.
        public ReviewWorkspaceInfo SaveWorkspace(string name)
        {
            return this.m_WorkItem.Services.Get<IWorkspaceServiceContract>().SaveWorkspace(name);
        }

        public void DeleteWorkspace(ReviewWorkspaceID workspace)
        {
            this.m_WorkItem.Services.Get<IWorkspaceServiceContract>().DeleteWorkspace(workspace);
        }

        public void DisplayWorkspace(ReviewWorkspaceID workspace)
        {
            this.m_WorkItem.Services.Get<IWorkspaceServiceContract>().DisplayWorkspace(workspace);
        }

        public System.Collections.Generic.IList<ReviewWorkspaceInfo> GetWorkspaceViews()
        {
            return this.m_WorkItem.Services.Get<IWorkspaceServiceContract>().GetWorkspaceViews();
        }

        public LayoutInfo GetCurrentLayoutByWorkspace(ReviewWorkspaceID workspaceID)
        {
            return this.m_WorkItem.Services.Get<IWorkspaceServiceContract>().GetCurrentLayoutByWorkspace(workspaceID);
        }

        public void SetLayoutByWorkspace(LayoutID layout, ReviewWorkspaceID workspaceID)
        {
            this.m_WorkItem.Services.Get<IWorkspaceServiceContract>().SetLayoutByWorkspace(layout, workspaceID);
        }

        public System.Collections.Generic.IList<CellInfo> GetAllFreeTilesByWorkspace(ReviewWorkspaceID workspaceID)
        {
            return this.m_WorkItem.Services.Get<IWorkspaceServiceContract>().GetAllFreeTilesByWorkspace(workspaceID);
        }

        public void CloseAllTilesByWorkspace(ReviewWorkspaceID workspaceID)
        {
            this.m_WorkItem.Services.Get<IWorkspaceServiceContract>().CloseAllTilesByWorkspace(workspaceID);
        }

        // Paired with GetActiveWorkspace; the active-workspace state is held by the workspace
        // service, not here.
        public void SetActiveWorkspace(ReviewWorkspaceID workspaceID)
        {
            this.m_WorkItem.Services.Get<IWorkspaceServiceContract>().SetActiveWorkspace(workspaceID);
        }

        public ReviewWorkspaceID GetActiveWorkspace()
        {
            return this.m_WorkItem.Services.Get<IWorkspaceServiceContract>().GetActiveWorkspace();
        }

        public System.Collections.Generic.IList<WorkspaceTileInfo> GetOpenedTilesByWorkspace(ReviewWorkspaceID workspaceID)
        {
            return this.m_WorkItem.Services.Get<IWorkspaceServiceContract>().GetOpenedTilesByWorkspace(workspaceID);
        }

        public WorkspaceTileInfo GetSelectedTileByWorkspace(ReviewWorkspaceID workspaceID)
        {
            return this.m_WorkItem.Services.Get<IWorkspaceServiceContract>().GetSelectedTileByWorkspace(workspaceID);
        }

        public void SetSelectedTileByWorkspace(WorkspaceTileID tile, ReviewWorkspaceID workspaceID)
        {
            this.m_WorkItem.Services.Get<IWorkspaceServiceContract>().SetSelectedTileByWorkspace(tile, workspaceID);
        }

        #endregion

        #region IPlayerServiceContract Members

        // Returns the tile's image as the byte array the player service produces.
        public byte[] GetImage(WorkspaceTileID tile)
        {
            return this.m_WorkItem.Services.Get<IPlayerServiceContract>().GetImage(tile);
        }

        public void Play(WorkspaceTileID tile)
        {
            this.m_WorkItem.Services.Get<IPlayerServiceContract>().Play(tile);
        }

        public void Pause(WorkspaceTileID tile)
        {
            this.m_WorkItem.Services.Get<IPlayerServiceContract>().Pause(tile);
        }

        // The rate is forwarded without bounds checks.
        public void SetRate(WorkspaceTileID tile, double rate)
        {
            this.m_WorkItem.Services.Get<IPlayerServiceContract>().SetRate(tile, rate);
        }

        public void SeekTo(WorkspaceTileID tile, DateTime time)
        {
            this.m_WorkItem.Services.Get<IPlayerServiceContract>().SeekTo(tile, time);
        }

        #endregion

        #region ITourServiceContract Members

        // Tour lookup and display follow the same pattern as live video: single, by info,
        // multiple, and by-workspace forms.
        public MultiSiteTaskInfo GetTours(NextivaWS.SiteID[] sites, TourFilterInfo filter)
        {
            return this.m_WorkItem.Services.Get<ITourServiceContract>().GetTours(sites, filter);
        }

        public DisplayTourTaskInfo DisplayTour(NextivaWS.TourID tour)
        {
            return this.m_WorkItem.Services.Get<ITourServiceContract>().DisplayTour(tour);
        }

        public DisplayTourTaskInfo DisplayTourByInfo(DisplayTourInfo info)
        {
            return this.m_WorkItem.Services.Get<ITourServiceContract>().DisplayTourByInfo(info);
        }

        public DisplayTourTaskInfo[] DisplayTourMultiple(DisplayTourInfo[] info)
        {
            return this.m_WorkItem.Services.Get<ITourServiceContract>().DisplayTourMultiple(info);
        }

        public DisplayTourTaskInfo DisplayTourByWorkspace(NextivaWS.TourID camera, Syravex.Video.Modules.Services.Interface.Data.ReviewWorkspaceID workspaceID)
        {
            return this.m_WorkItem.Services.Get<ITourServiceContract>().DisplayTourByWorkspace(camera, workspaceID);
        }

        public DisplayTourTaskInfo DisplayTourByWorkspaceInfo(DisplayTourInfo info, Syravex.Video.Modules.Services.Interface.Data.ReviewWorkspaceID workspaceID)
        {
            return this.m_WorkItem.Services.Get<ITourServiceContract>().DisplayTourByWorkspaceInfo(info, workspaceID);
        }

        public DisplayTourTaskInfo[] DisplayTourMultipleByWorkspace(DisplayTourInfo[] info, Syravex.Video.Modules.Services.Interface.Data.ReviewWorkspaceID workspaceID)
        {
            return this.m_WorkItem.Services.Get<ITourServiceContract>().DisplayTourMultipleByWorkspace(info, workspaceID);
        }

        #endregion

        #region IBookmarkServiceContract Members

        // Bookmark queries across sites return the MultiSiteTaskInfo produced by the bookmark
        // service, like the camera and tour queries.
        public Syravex.Video.Modules.Services.Interface.Data.MultiSiteTaskInfo GetBookmarks(NextivaWS.SiteID[] sites, Syravex.Video.Modules.Services.Interface.Data.BookmarkFilterInfo filter)
        {
            return this.m_WorkItem.Services.Get<IBookmarkServiceContract>().GetBookmarks(sites, filter);
        }

        public DisplayBookmarkTaskInfo DisplayBookmark(NextivaWS.BookmarkID bookmark)
        {
            return this.m_WorkItem.Services.Get<IBookmarkServiceContract>().DisplayBookmark(bookmark);
        }

        public DisplayBookmarkTaskInfo DisplaBookmarkByInfo(DisplayBookmarkInfo info)
        {
            return this.m_WorkItem.Services.Get<IBookmarkServiceContract>().DisplaBookmarkByInfo(info);
        }

        public DisplayBookmarkTaskInfo[] DisplayBookmarkMultiple(DisplayBookmarkInfo[] info)
        {
            return this.m_WorkItem.Services.Get<IBookmarkServiceContract>().DisplayBookmarkMultiple(info);
        }

        public DisplayBookmarkTaskInfo DisplayBookmarkByWorkspace(NextivaWS.BookmarkID bookmark, Syravex.Video.Modules.Services.Interface.Data.ReviewWorkspaceID workspaceID)
        {
            return this.m_WorkItem.Services.Get<IBookmarkServiceContract>().DisplayBookmarkByWorkspace(bookmark, workspaceID);
        }

        public DisplayBookmarkTaskInfo DisplaBookmarkByWorkspaceInfo(DisplayBookmarkInfo info, Syravex.Video.Modules.Services.Interface.Data.ReviewWorkspaceID workspaceID)
        {
            return this.m_WorkItem.Services.Get<IBookmarkServiceContract>().DisplaBookmarkByWorkspaceInfo(info, workspaceID);
        }

        public DisplayBookmarkTaskInfo[] DisplayBookmarkMultipleByWorkspace(DisplayBookmarkInfo[] info, Syravex.Video.Modules.Services.Interface.Data.ReviewWorkspaceID workspaceID)
        {
            return this.m_WorkItem.Services.Get<IBookmarkServiceContract>().DisplayBookmarkMultipleByWorkspace(info, workspaceID);
        }

        // Adds a bookmark for the given tile; DeleteBookmark below takes the bookmark's basic info
        // rather than a tile.
        public void AddBookmark(NextivaWS.BookmarkBasicInfo bookmarkInfo, WorkspaceTileID tileInfo)
        {
            this.m_WorkItem.Services.Get<IBookmarkServiceContract>().AddBookmark(bookmarkInfo, tileInfo);
        }

        public void DeleteBookmark(BookmarkBasicInfo bookmarkInfo)
        {
            this.m_WorkItem.Services.Get<IBookmarkServiceContract>().DeleteBookmark(bookmarkInfo);
        }
        #endregion

        #region IMapServiceContract Members

        // Map queries and display mirror the bookmark and tour methods, with the same single,
        // info, multiple and by-workspace forms.
        public Syravex.Video.Modules.Services.Interface.Data.MultiSiteTaskInfo GetMaps(NextivaWS.SiteID[] sites, Syravex.Video.Modules.Services.Interface.Data.MapFilterInfo filter)
        {
            return this.m_WorkItem.Services.Get<IMapServiceContract>().GetMaps(sites, filter);
        }

        public DisplayMapTaskInfo DisplayMap(NextivaWS.MapID map)
        {
            return this.m_WorkItem.Services.Get<IMapServiceContract>().DisplayMap(map);
        }

        public DisplayMapTaskInfo DisplayMapByInfo(DisplayMapInfo info)
        {
            return this.m_WorkItem.Services.Get<IMapServiceContract>().DisplayMapByInfo(info);
        }

        public DisplayMapTaskInfo[] DisplayMapMultiple(DisplayMapInfo[] info)
        {
            return this.m_WorkItem.Services.Get<IMapServiceContract>().DisplayMapMultiple(info);
        }

        public DisplayMapTaskInfo DisplayMapByWorkspace(NextivaWS.MapID map, Syravex.Video.Modules.Services.Interface.Data.ReviewWorkspaceID workspaceID)
        {
            return this.m_WorkItem.Services.Get<IMapServiceContract>().DisplayMapByWorkspace(map, workspaceID);
        }

        public DisplayMapTaskInfo DisplayMapByWorkspaceInfo(DisplayMapInfo info, Syravex.Video.Modules.Services.Interface.Data.ReviewWorkspaceID workspaceID)
        {
            return this.m_WorkItem.Services.Get<IMapServiceContract>().DisplayMapByWorkspaceInfo(info, workspaceID);
        }

        public DisplayMapTaskInfo[] DisplayMapMultipleByWorkspace(DisplayMapInfo[] info, Syravex.Video.Modules.Services.Interface.Data.ReviewWorkspaceID workspaceID)
        {
            return this.m_WorkItem.Services.Get<IMapServiceContract>().DisplayMapMultipleByWorkspace(info, workspaceID);
        }
        #endregion

        #region IMonitorServiceContract Members

        // Monitor query across sites, forwarded with its filter unchanged.
        public Syravex.Video.Modules.Services.Interface.Data.MultiSiteTaskInfo GetMonitors(NextivaWS.SiteID[] sites, MonitorFilterInfo filter)
        {
            return this.m_WorkItem.Services.Get<IMonitorServiceContract>().GetMonitors(sites, filter);
        }

        public void SwitchCameraOnMonitor(CameraID camera, MonitorID monitor)
        {
            this.m_WorkItem.Services.Get<IIntelliStreamServiceContract>().SwitchCameraOnMonitor(camera, monitor);
        }
        #endregion

        #region IAlarmServiceContract Members

        // Alarm queries, per-cell alarm flags, acknowledgement and attachment lookups all go to
        // the alarm service.
        public Syravex.Video.Modules.Services.Interface.Data.MultiSiteTaskInfo GetAlarms(NextivaWS.SiteID[] sites, AlarmFilterInfo filter)
        {
            return this.m_WorkItem.Services.Get<IAlarmServiceContract>().GetAlarms(sites, filter);
        }

        public void SetCellForAlarm(Syravex.Video.Modules.Services.Interface.Data.CellInfo cell, bool isSet)
        {
            this.m_WorkItem.Services.Get<IAlarmServiceContract>().SetCellForAlarm(cell, isSet);
        }

        public bool IsAlarmSetForCell(Syravex.Video.Modules.Services.Interface.Data.CellInfo cell)
        {
            return this.m_WorkItem.Services.Get<IAlarmServiceContract>().IsAlarmSetForCell(cell);
        }

        // The whole list is acknowledged in one forwarded call.
        public void AcknowledgeAlarms(System.Collections.Generic.IList<NextivaWS.AlarmBasicInfo> alarmList)
        {
            this.m_WorkItem.Services.Get<IAlarmServiceContract>().AcknowledgeAlarms(alarmList);
        }

        public MultiSiteTaskInfo GetAttachmentsOfAlarm(NextivaWS.SiteID site, NextivaWS.AlarmBasicInfo alarm)
        {
            return this.m_WorkItem.Services.Get<IAlarmServiceContract>().GetAttachmentsOfAlarm(site, alarm);
        }
        #endregion

        #region IGuardTourServiceContract Members

        // Creates a guard tour from the given workspaces, name and dwellTime, all forwarded
        // unchanged.
        public Syravex.Video.Modules.Services.Interface.Data.ReviewGuardTourInfo AddGuardTour(Syravex.Video.Modules.Services.Interface.Data.ReviewWorkspaceID[] workspaces, string name, int dwellTime)
        {
            return this.m_WorkItem.Services.Get<IGuardTourServiceContract>().AddGuardTour(workspaces, name, dwellTime);
        }

        public void RunGuardTour(Syravex.Video.Modules.Services.Interface.Data.ReviewGuardTourID guardTour)
        {
            this.m_WorkItem.Services.Get<IGuardTourServiceContract>().RunGuardTour(guardTour);
        }

        // Takes no tour ID, so which guard tour stops is decided by the guard tour service.
        public void StopGuardTour()
        {
            this.m_WorkItem.Services.Get<IGuardTourServiceContract>().StopGuardTour();
        }

        public System.Collections.Generic.IList<Syravex.Video.Modules.Services.Interface.Data.ReviewGuardTourInfo> GetGuardTours(Syravex.Video.Modules.Services.Interface.Data.ReviewGuardTourFilterInfo filter)
        {
            return this.m_WorkItem.Services.Get<IGuardTourServiceContract>().GetGuardTours(filter);
        }

        public void DeleteGuardTour(Syravex.Video.Modules.Services.Interface.Data.ReviewGuardTourID guardTour)
        {
            this.m_WorkItem.Services.Get<IGuardTourServiceContract>().DeleteGuardTour(guardTour);
        }
        #endregion

        #region IPlayerSynchronizationServiceContract Members

        // Links one player tile to a set of others; UnSynchronizePlayer and IsPlayerSynchronized
        // work on the same PlayerTileInfo.
        public void SynchronizePlayer(Syravex.Video.Modules.Services.Interface.Data.PlayerTileInfo player, Syravex.Video.Modules.Services.Interface.Data.PlayerTileInfo[] playersToSyncWith)
        {
            this.m_WorkItem.Services.Get<IPlayerSynchronizationServiceContract>().SynchronizePlayer(player, playersToSyncWith);
        }

        public void UnSynchronizePlayer(Syravex.Video.Modules.Services.Interface.Data.PlayerTileInfo player)
        {
            this.m_WorkItem.Services.Get<IPlayerSynchronizationServiceContract>().UnSynchronizePlayer(player);
        }

        public bool IsPlayerSynchronized(Syravex.Video.Modules.Services.Interface.Data.PlayerTileInfo player)
        {
            return this.m_WorkItem.Services.Get<IPlayerSynchronizationServiceContract>().IsPlayerSynchronized(player);
        }

        #endregion
 
        #region Public Properties

        // Injected by the composite UI container when this object is built through it. The setter
        // only stores the value in m_WorkItem, which every operation reads.
        [ServiceDependency]
        public WorkItem WorkItem
        {
            get { return m_WorkItem; }
            set { m_WorkItem = value; }
        }

        #endregion

        #region IDesignationServiceContract Members

        public void StopDesignation()
        {
            this.m_WorkItem.Services.Get<IDesignationServiceContract>().StopDesignation();
        }

   

        // The clear flag is forwarded unchanged to the designation service.
        public DisplayTaskInfo[] ApplyDesignation(DisplayInfo[] info, bool clear)
        {
            return this.m_WorkItem.Services.Get<IDesignationServiceContract>().ApplyDesignation(info, clear);
        }

        #endregion

        #region ITrackingServiceContract Members

        public TrackingTaskInfo StartTracking(TrackingInfo info)
        {
            return null;
        }

        // Stopping, state updates and applying tracking go to the tracking service.
        public TrackingTaskInfo StopTracking(TrackingTaskInfo task)
        {
            return this.m_WorkItem.Services.Get<ITrackingServiceContract>().StopTracking(task);
        }

        public void UpdateTrackingState(TaskID task, TrackingStateInfo trackingState)
        {
            this.m_WorkItem.Services.Get<ITrackingServiceContract>().UpdateTrackingState(task, trackingState);
        }

        public void ApplyTracking(TaskID taskID, DisplayInfo[] info)
        {
            this.m_WorkItem.Services.Get<ITrackingServiceContract>().ApplyTracking(taskID, info);
        }

        #endregion

        #region IVideoDisplayServiceContract Members

        // General display entry point that takes a batch of DisplayInfo and a target workspace.
        public DisplayTaskInfo[] DisplayVideo(DisplayInfo[] info, ReviewWorkspaceID workspace)
        {
            return this.m_WorkItem.Services.Get<IVideoDisplayServiceContract>().DisplayVideo(info, workspace);
        }

        #endregion

        #region Workspaces
        // The tab workspace methods belong to IWorkspaceServiceContract and go to the workspace
        // service, like the workspace region above.
        public void CloseTabWorkspace(Syravex.Video.Modules.Services.Interface.Data.ReviewWorkspaceID workspace)
        {
            m_WorkItem.Services.Get<IWorkspaceServiceContract>().CloseTabWorkspace(workspace);
        }

        public void ShowTabWorkspace(string name, string title)
        {
            m_WorkItem.Services.Get<IWorkspaceServiceContract>().ShowTabWorkspace(name, title);
        }

        #endregion

        #region IIncidentServiceContract Members

        // Incident tab creation and closing are forwarded to the incident service;
        // CloseIncidentTabWorkspace takes no argument.
        public void CreateIncidentTabWorkspace(string title, bool isActive)
        {
            m_WorkItem.Services.Get<IIncidentServiceContract>().CreateIncidentTabWorkspace(title, isActive);
        }

        public void CloseIncidentTabWorkspace()
        {
            m_WorkItem.Services.Get<IIncidentServiceContract>().CloseIncidentTabWorkspace();
        }

        #endregion
        // Passes a point-of-sale receipt string for a site to the POS service.
        public void DisplayReceipt(NextivaWS.SiteID siteID, string receipt)
        {
            m_WorkItem.Services.Get<IPOSServiceContract>().DisplayReceipt(siteID, receipt);
        }

        // Public switch for the static flag that both login methods clear. Because the flag is
        // static and this service is a single instance, the setting affects every client and the
        // whole application.
        public void SetShowErrorMessages(bool show)
        {
            ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "Show error messages is set to " + show);
            ExtendedMessageBox.ShowErrorMessages = show;
        }
    }
}
