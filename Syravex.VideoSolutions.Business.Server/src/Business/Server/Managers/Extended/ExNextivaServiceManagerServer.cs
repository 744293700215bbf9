/*
 * Lists agent core and media gateway services as data contracts, and saves or deletes the stored
 * settings of a media gateway. GetNextivaServices asks the profile manager for the profiles of
 * each requested service type through _GetProfiles. It fills the shared fields of each contract
 * from its profile with _BindServiceProfile. It then adds type-specific data: master flags and the
 * client SDK port for agent cores, and limits from the matching public media gateway record for
 * gateways. Save and DeleteConfiguration act only on media gateway contracts; each writes through
 * a new MediaGatewayDM, raises a catalog configuration-changed event and writes an audit entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Syravex.VideoSolutions.Adapters.Services.RecorderManager.Common;
using Syravex.VideoSolutions.Business.Server.WCF.Constants;
using Syravex.VideoSolutions.Business.Server.WCF.DataObjectDCs.Extended;
using Syravex.VideoSolutions.Diagnostics.Auditing;
using Syravex.VideoSolutions.Diagnostics.ExceptionHandling;
using Syravex.VideoSolutions.Media.Common;
using Syravex.VideoSolutions.Security;
using Syravex.VideoSolutions.Services.Common;
using Syravex.VideoSolutions.General;
using Syravex.Vms.CommonBusinessLayer;
using Syravex.VideoSolutions.Helpers;
using Syravex.VideoSolutions.Domain;
using System.Collections;
using Syravex.Video.Data.DataAccess;

namespace Syravex.VideoSolutions.Business.Server.Managers.Extended
{
    internal class ExNextivaServiceManagerServer : ManagerSkeletonServer
    {
        #region Methods

        /// <summary>
        /// Returns the information of the agent core and media gateway services
        /// </summary>
        /// <returns>A list of service dcs</returns>
        public List<ExNextivaServiceDC> GetNextivaServices(NextivaServiceTypes serviceTypes)
        {
            // The result holds only profiles that matched one of the two categories below, so its
            // order follows the profile list: agent core profiles first, then gateways.
            List<ExNextivaServiceDC> res = new List<ExNextivaServiceDC>();

            // Get profiles from profile manager
            IProfileManager pm = GetProfileManager();

            // The flags in serviceTypes decide which category queries run; with neither flag set
            // this list is empty and an empty result comes back.
            List<Profile> profiles = _GetProfiles(pm,serviceTypes);
            List<MediaGatewayDTO> mediaGateways=null;
            MediaGatewayDM mgDM = null;
            // The public gateway records are loaded once, before the loop, and only when gateways
            // were requested; every gateway profile is then matched against this one list rather
            // than queried one by one.
            if ((serviceTypes & NextivaServiceTypes.MediaGateway) != 0)
            {
                mgDM = new MediaGatewayDM(Security.GetAuthenticationToken());
                mediaGateways = mgDM.GetAllPublicMediaGateways();
            }
            foreach (Profile profile in profiles)
            {
                ExNextivaServiceDC service = null;
                // Agent core profiles are recognised by the same category GUID that _GetProfiles
                // queries with; the agent core check runs first, so a profile that supports both
                // categories is bound as an agent core.
                if (profile.IsCategorySupported("5284F2E1-5352-40ab-867D-46090E7E0297"))
                {
                    service = new ExAgentCoreServiceDC();
                    _BindServiceProfile(pm, service, profile);
                    // The master is the agent core whose profile UniqueId equals this agent's own
                    // UniqueId; every other agent core gets IsMaster false, IsMasterRecorder false
                    // and ClientSDKPort -1.
                    bool isMaster = AgentInfo.Instance.UniqueId.Equals(profile.UniqueId);
                    bool isMasterRecorder = false;
                    if (isMaster)
                    {
                        try
                        {
                            // The master counts as the master recorder only when a recorder
                            // adapter profile exists for this computer's id. A failed lookup is
                            // published and then ignored, so the service is still returned with
                            // IsMasterRecorder false.
                            Profile recorderAdapterProfile = pm.GetProfile("LvmRecorderAdapter_" + EnvironmentInfo.GetLVMComputerId(), true);
                            if (recorderAdapterProfile != null) isMasterRecorder = true;
                        }
                        catch (Exception ex)
                        {
                            ExceptionManager.PublishNow(ex);
                        }
                    }
                    // The client SDK port is read only for the master; -1 marks the other agent
                    // cores.
                    int clientSdkPort = isMaster ? ClientSDKHelper.Instance.GetClientSDKServicePort() : -1;
                    ((ExAgentCoreServiceDC)service).IsMaster = isMaster;
                    ((ExAgentCoreServiceDC)service).IsMasterRecorder = isMasterRecorder;
                    ((ExAgentCoreServiceDC)service).ClientSDKPort = clientSdkPort;
                }
                else if (profile.IsCategorySupported(MediaServicesProfileCategories.MediaGatewayServiceCategory))
                {

                    // Both ports are set to fixed values here and are not read from the profile or
                    // from the gateway record.
                    service = new ExMediaGatewayServiceDC();
                    _BindServiceProfile(pm, service, profile);
                    ((ExMediaGatewayServiceDC)service).RtspPort = 554;
                    ((ExMediaGatewayServiceDC)service).HlsPort = 8089;
                    // Gateway records are matched to the profile by ServiceID equal to the profile
                    // UniqueId, and the first match wins. If no record matches, StorageID and the
                    // limits keep their defaults, which _Delete then reads as nothing stored.
                    foreach (MediaGatewayDTO mgDTO in mediaGateways)
                    {
                        if (mgDTO.ServiceID == profile.UniqueId)
                        {
                            ((ExMediaGatewayServiceDC)service).StorageID = mgDTO.ID;
                            ((ExMediaGatewayServiceDC)service).MaximumTranscodedStreams= mgDTO.MaxTranscodingStreamCount;
                            ((ExMediaGatewayServiceDC)service).MaximumPassthroughtStreams = mgDTO.MaxPassThroughStreamCount;
                            ((ExMediaGatewayServiceDC)service).MaximumSystemCpuUsage = mgDTO.MaxSystemCpuUsage.GetValueOrDefault();
                            ((ExMediaGatewayServiceDC)service).MaximumNetworkInterfaceUsage = mgDTO.MaxNetworkInterfaceUsage.GetValueOrDefault();
                            ((ExMediaGatewayServiceDC)service).IsActive = mgDTO.IsActive;
                            break;
                        }
                    }
                }
                // A profile that supports neither category leaves service null and is skipped.
                if (service != null)
                {
                    res.Add(service);
                }
            }

            return res;
        }



        /// <summary>
        /// Save the media gateway configuration.
        /// </summary>
        /// <param name="service">The dtc.</param>
        /// <returns></returns>
        public ExNextivaServiceDC Save(ExNextivaServiceDC service)
        {
            // The caller's own instance is returned after _Save; no fields are reloaded from
            // storage.
            ExNextivaServiceDC updatedService =  service;
            // The "as" cast turns any contract that is not a media gateway into null, and _Save
            // does nothing with null, so an agent core contract passes through unchanged.
            _Save(service as ExMediaGatewayServiceDC);
            return updatedService;
        }


        /// <summary>
        /// Deletes the media gateway configuration.
        /// </summary>
        /// <param name="service">The dtc.</param>
        public ExNextivaServiceDC DeleteConfiguration(ExNextivaServiceDC service)
        {

            // As in Save, only media gateway contracts reach _Delete. The passed object is changed
            // in place and then returned.
            _Delete(service as ExMediaGatewayServiceDC);
            return service;
        }

        #endregion Methods

        /// <summary>
        /// Deletes the specified _mg service.
        /// </summary>
        /// <param name="_mgService">The _mg service.</param>
        private void _Delete(ExMediaGatewayServiceDC _mgService)
        {
            // Nothing happens for a null contract or one without a StorageID. In particular, no
            // event and no audit entry are raised.
            if (_mgService != null)
            {
                MediaGatewayDM mgDM = new MediaGatewayDM(Security.GetAuthenticationToken());
                if (_mgService.StorageID.HasValue)
                {
                    // The record is removed by its storage id, and the contract's storage fields
                    // are then cleared so the returned object shows the gateway as unconfigured.
                    mgDM.RemovePublicMediaGateway(_mgService.StorageID.Value);
                    _mgService.StorageID = null;
                    _mgService.MaximumPassthroughtStreams = null;
                    _mgService.MaximumTranscodedStreams = null;
                    _mgService.IsActive = false;


                    //send configuration changed notification
                    InternalEventsHelper events = InternalEventsHelper.GetConfigurationChangedPublisher();
                    // The event carries the profile UniqueId (ObjectID), not the storage id that
                    // was just cleared.
                    events.OnConfigurationChanged(ConfigurationChangedTypes.Catalog, _mgService.ObjectID);

                    // The removal is logged as a warning in the system log and also recorded in
                    // the audit trail.
                    BusinessLayer.SystemLogger.Warn("Deleting Media Gateway " + _mgService.Name);
                    AuditManager.Audit(AssemblyStrings.Audit.MediaGatewayConfigurationDeleted.Format(_mgService.Name));

                }

            }
        }

        /// <summary>
        /// Stores the transcoding and pass-through limits and the active flag for the gateway,
        /// keyed by its profile UniqueId (ObjectID) rather than by StorageID. A null contract is
        /// ignored.
        /// </summary>
        private void _Save(ExMediaGatewayServiceDC _mgService)
        {
            if (_mgService != null)
            {
                MediaGatewayDM mgDM = new MediaGatewayDM(Security.GetAuthenticationToken());
                mgDM.SetPublicMediaGateway(_mgService.ObjectID, _mgService.MaximumTranscodedStreams, _mgService.MaximumPassthroughtStreams, _mgService.IsActive);

                //send configuration changed notification
                InternalEventsHelper events = InternalEventsHelper.GetConfigurationChangedPublisher();
                // Listeners are told the catalog changed only after the write has returned.
                events.OnConfigurationChanged(ConfigurationChangedTypes.Catalog, _mgService.ObjectID);

                AuditManager.Audit(AssemblyStrings.Audit.MediaGatewayConfigurationModified.Format(_mgService.Name));

            }
        }


        /// <summary>
        /// Runs one profile query per requested flag and joins the results in that order. A profile
        /// returned by both queries appears twice.
        /// </summary>
        private List<Profile> _GetProfiles(IProfileManager profileManager, NextivaServiceTypes serviceTypes)
        {
            List<Profile> result = new List<Profile>();
            if ((serviceTypes & NextivaServiceTypes.AgentCore) != 0)
            {
                // The query text comes from ProfileQuery.QueryAgentCategory with the agent core
                // category GUID filled in; the untyped collection is copied item by item into the
                // typed list.
                ICollection profiles = profileManager.GetProfiles(string.Format(ProfileQuery.QueryAgentCategory, "5284F2E1-5352-40ab-867D-46090E7E0297"));
                foreach (Profile profile in profiles)
                {
                    result.Add(profile);
                }
            }

            if ((serviceTypes & NextivaServiceTypes.MediaGateway) != 0)
            {
                // Same query pattern, filled with the media gateway service category.
                ICollection profiles = profileManager.GetProfiles(string.Format(ProfileQuery.QueryAgentCategory, MediaServicesProfileCategories.MediaGatewayServiceCategory));
                foreach (Profile profile in profiles)
                {
                    result.Add(profile);
                }
            }
            return result;
        }

        /// <summary>
        /// Fills the fields that agent cores and gateways share: hosting agent, endpoint
        /// destinations, hostname, friendly name and UniqueId.
        /// </summary>
        private void _BindServiceProfile(IProfileManager profileManager, ExNextivaServiceDC nextivaService, Profile profile)
        {
            Profile hostingAgentProfile = profileManager.GetHostingAgentProfile(profile.UniqueId);
            // A profile with no hosting agent leaves HostingAgentResourceID null.
            nextivaService.HostingAgentResourceID = (hostingAgentProfile != null) ? hostingAgentProfile.UniqueId : (string)null;
            List<string> endPoints = null;
            if (profile.Endpoints != null)
            {
                // Each endpoint's destination is copied in array order; the list is sized to the
                // array length up front.
                endPoints = new List<string>(profile.Endpoints.Endpoint.Length);
                for (int i = 0; i < profile.Endpoints.Endpoint.Length; i++)
                {
                    endPoints.Add(profile.Endpoints.Endpoint[i].destination);
                }
            }
            else
            {
                // A profile without endpoints gets an empty list rather than null, while Hostname
                // below stays null.
                endPoints = new List<string>();
            }
            nextivaService.EndPoints = endPoints;
            nextivaService.Hostname = (profile.Endpoints != null) ? profile.Endpoints.hostname : null;
            nextivaService.Name = profile.FriendlyName;
            nextivaService.ObjectID = profile.UniqueId;
        }
    }
}
