/*
 * Applies deletions reported by the multi-site server to the local database and pushes local site
 * details back to that server. DeleteMssData splits a batch of deleted items by runtime type and
 * removes them group by group. It uses two recursive site-group helpers that walk parent and child
 * chains, tracked in per-instance sets of processed ids. AdjustSiteInformation compares the
 * running version, the local time zone and the event-channel endpoints with the stored local site
 * record, and hands any difference to ChangeSiteInformation either inline or on a one-shot timer.
 * Those two methods coordinate through s_mssLock and the m_endpointsSyncThreadRunning flag, and a
 * failed push re-arms itself after TIMER_DUE_TIME. Lazily created static event publishers and an
 * auto-sync timer callback make up the rest.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using Syravex.Video.Data.DataAccess;
using Syravex.Video.Data.TypedDataSet;
using Syravex.Vms.Configuration.Common;
using Syravex.Vms.DeviceManagement.AutoDiscovery;
using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Business.Server;
using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.Diagnostics.Auditing;
using Syravex.VideoSolutions.Diagnostics.ExceptionHandling;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.Enterprise.Services.Common;
using Syravex.VideoSolutions.Exceptions;
using Syravex.VideoSolutions.Helpers;
using Syravex.VideoSolutions.MSS.Services;
using Syravex.VideoSolutions.Services;
using Syravex.VideoSolutions.Services.Common;
using Syravex.VideoSolutions.VirtualMatrix.Services.Common;
using SyravexExceptions = Syravex.VideoSolutions.Exceptions;
using Exceptions = Syravex.VideoSolutions.MSS.Services.Exceptions;
using Syravex.VideoSolutions.Services.ContentManager;
using Syravex.VideoSolutions.Util;
using Syravex.VideoSolutions.ResourceRepository;
using Syravex.Vms.Configuration.Common.GlobalTypes;

namespace Syravex.VideoSolutions.Business.Services
{
    /// <summary>
    /// Implements the main business logic of the Multi Sites Service
    /// </summary>
    public partial class MultiSites : IConfigurationChangedEvents
    {
        #region Private/Protected CallBacks

        #region DeleteMssData

        /// <summary>
        /// Removes from the local database each item in deletedData, handled in a fixed order:
        /// external-group links, permissions, site-group links, user memberships, global groups,
        /// users, endpoints, remote sites, then site groups. The external-group and permission
        /// loops look up the global group by its external id, so they run before global groups are
        /// deleted. Each site that loses an endpoint is added to sitesWithEndpointModified for the
        /// caller. If a global group can't be resolved, NullException is thrown and every later
        /// step in this call is skipped.
        /// </summary>
        private void DeleteMssData(Guid siteGuid,
                                   IEnumerable<MultiSiteData> deletedData,
                                   ref HashSet<Guid> sitesWithEndpointModified,
                                   TransactionContext _tc)
        {
            m_logger.SystemLogger.Info("----  Call to DeleteMssData to local DB.");

            // Collect objects which will need to be deleted.
            IEnumerable<GlobalUserGroupToExternalUserGroup> defunctExternalUserGroups = deletedData.OfType<GlobalUserGroupToExternalUserGroup>();
            // Each OfType filter is lazy, so deletedData is scanned again when the matching loop
            // runs. Items of any type not listed here are ignored.
            IEnumerable<Permission> defunctPermissions = deletedData.OfType<Permission>();
            IEnumerable<SiteGroupToGlobalUserGroup> defunctSiteGroupsToGlobalGroups = deletedData.OfType<SiteGroupToGlobalUserGroup>();
            IEnumerable<GlobalUserGroupToMultiSiteUser> defunctGlobalsGroupsToMsUsers = deletedData.OfType<GlobalUserGroupToMultiSiteUser>();
            IEnumerable<GlobalUserGroup> defunctGlobalGroups = deletedData.OfType<GlobalUserGroup>();
            IEnumerable<MultiSiteUser> defunctMsUsers = deletedData.OfType<MultiSiteUser>();
            IEnumerable<SiteEndpoint> defunctEndpoints = deletedData.OfType<SiteEndpoint>();
            IEnumerable<Site> defunctSites = deletedData.OfType<Site>();
            IEnumerable<SiteGroup> defunctSiteGroups = deletedData.OfType<SiteGroup>();
            // Built with the current authentication token. It is used only to clear event
            // responses that belong to a deleted remote site.
            Cfg_ResponseDM _Cfg_ResponseDM = new Cfg_ResponseDM(m_utilities.GetAuthenticationToken());

            foreach (GlobalUserGroupToExternalUserGroup defunctAsg in defunctExternalUserGroups)
            {
                // The association holds the multi-site external id of the global group. This
                // lookup turns it into the local group, whose UniqueID the removal needs.
                GlobalSecurityGroupDTO gsg = m_securityGroupDM.GetGlobalSecurityGroupDTOByExternalID(defunctAsg.GlobalUserGroupId);
                if (gsg == null)
                {
                    throw new NullException("Unable to retrive the GlobalUseGroup associated to the GlobalUserGroupToExternalUserGroup.  MSSGroup id: " + defunctAsg.GlobalUserGroupId);
                }

                // If the external group is not known locally, there is no link to remove and the
                // association is skipped without error.
                ExternalGroupDTO eg = m_externalGroupsDM.GetExternalGroupBySID(defunctAsg.ExternalGroupSecurityId);
                if (eg != null)
                {
                    // Removal is keyed on the local global-group id, the local external-group id
                    // and the association's own site. Unused external groups are then cleared once
                    // for each removed link.
                    m_securityGroupDM.RemoveExternalGroupAssociationToGlobalGroup(gsg.UniqueID.Value,
                                                                                  eg.UniqueID.Value,
                                                                                  defunctAsg.SiteGuid);
                    if (m_logger.SystemLogger.IsDebugEnabled)
                    {
                        Log("    Removing External Group association to Global Group");
                        Log("      GlobalGroupId   = ", gsg.UniqueID);
                        Log("      ExternalGroupId = ", eg.UniqueID);
                        Log("      SiteGuid        = ", defunctAsg.SiteGuid);
                    }

                    //Cleanup unused External Groups
                    m_externalGroupsDM.ClearUnusedExternalGroups();
                }
            }

            foreach (Permission defunctPerm in defunctPermissions)
            {
                GlobalSecurityGroupDTO gsg = m_securityGroupDM.GetGlobalSecurityGroupDTOByExternalID(defunctPerm.GlobalUserGroupId);
                if (gsg == null)
                {
                    throw new NullException("Unable to retrive the GlobalUseGroup associated to the permission.  MSSGroup id: " + defunctPerm.GlobalUserGroupId);
                }
                // Removes only the permission value carried by this item, for its site, on the
                // local id of the global group.
                m_compositePermissionDM.DeleteCompositePermission(defunctPerm.SiteGuid, gsg.UniqueID.Value, defunctPerm.Permissions);
                if (m_logger.SystemLogger.IsDebugEnabled)
                {
                    Log("    Removing Composite Permission");
                    Log("      SiteGUID      = ", defunctPerm.SiteGuid);
                    Log("      GlobalGroupID = ", gsg.UniqueID);
                    Log("      Permission    = ", defunctPerm.Permissions);
                }
            }

            foreach (SiteGroupToGlobalUserGroup defunctSToGAsg in defunctSiteGroupsToGlobalGroups)
            {
                // Site-group links are deleted directly by external ids, so no lookup or null
                // check is needed here.
                m_siteGroupToGlobalGroupDM.DeleteSiteGroupToGlobalGroupByExternalIDAssociation(defunctSToGAsg.SiteGroupId,
                                                                                               defunctSToGAsg.GlobalUserGroupId);
                if (m_logger.SystemLogger.IsDebugEnabled)
                {
                    Log("    Removing Site Group to Global Group association");
                    Log("      SiteGroupId   = ", defunctSToGAsg.SiteGroupId);
                    Log("      GlobalGroupID = ", defunctSToGAsg.GlobalUserGroupId);
                }
            }

            foreach (GlobalUserGroupToMultiSiteUser defunctGtoMsUAsg in defunctGlobalsGroupsToMsUsers)
            {
                // The membership is identified by the user's home site GUID and user id together
                // with the group's external id.
                m_securityGroupDM.RemoveEntityFromGlobalSecurityGroup(defunctGtoMsUAsg.UserSiteGuid,
                                                                      defunctGtoMsUAsg.SiteUserId,
                                                                      defunctGtoMsUAsg.GlobalUserGroupId);
                if (m_logger.SystemLogger.IsDebugEnabled)
                {
                    Log("    Removing Global Group to Multisite User association");
                    Log("      SiteGUID      = ", defunctGtoMsUAsg.UserSiteGuid);
                    Log("      UserId        = ", defunctGtoMsUAsg.SiteUserId);
                    Log("      GlobalGroupId = ", defunctGtoMsUAsg.GlobalUserGroupId);
                }
            }

            foreach (GlobalUserGroup defunctGroup in defunctGlobalGroups)
            {
                // Deletes by external id and then writes an audit entry with the group name.
                m_securityGroupDM.DeleteGlobalSecurityGroupDTOByExternalID(defunctGroup.Id.Value);
                AuditManager.Audit(AssemblyStrings.Audit.MultisiteGlobalUserGroupDeleted.Format(defunctGroup.Name));
                if (m_logger.SystemLogger.IsDebugEnabled)
                {
                    Log("    Removing Global Group");
                    Log("      GlobalGroupExternalId = ", defunctGroup.Id);
                    Log("      Name                  = ", defunctGroup.Name);
                }
            }

            foreach (MultiSiteUser defunctMsUser in defunctMsUsers)
            {
                // Sessions are removed before the database row, for both global and promoted
                // users, so a connected user loses access at once.
                SessionManager sessionManager = SessionManager.GetInstance();
                //Disconnect Sessions to prevent using this user without reconnecting
                sessionManager.RemoveSession(defunctMsUser.UserId, SessionRemovedReason.UserDeleted);

                // Any user type other than GlobalUser is treated as a promoted user.
                if (defunctMsUser.UserType == UserType.GlobalUser)
                {
                    m_userDM.DeleteGlobalUserDTO(defunctMsUser.SiteGuid, defunctMsUser.UserId);
                    if (m_logger.SystemLogger.IsDebugEnabled)
                    {
                        Log("    Removing Global User");
                        Log("      SiteGUID = ", defunctMsUser.SiteGuid);
                        Log("      UserId   = ", defunctMsUser.UserId);
                        Log("      Login    = ", defunctMsUser.Login);
                    }
                }
                else
                {
                    m_userDM.DeletePromotedUserDTO(defunctMsUser.SiteGuid, defunctMsUser.UserId);
                    if (m_logger.SystemLogger.IsDebugEnabled)
                    {
                        Log("    Removing Promoted User");
                        Log("      SiteGUID = ", defunctMsUser.SiteGuid);
                        Log("      UserId   = ", defunctMsUser.UserId);
                        Log("      Login    = ", defunctMsUser.Login);
                    }
                }
            }

            foreach (SiteEndpoint defunctEp in defunctEndpoints)
            {
                m_siteDM.DeleteEndPoint(defunctEp.EndpointGuid);

                if (m_logger.SystemLogger.IsDebugEnabled)
                {
                    Log("    Removing EndPoint");
                    Log("      EndpointGUID = ", defunctEp.EndpointGuid);
                    Log("      SiteGUID     = ", defunctEp.SiteGuid);
                    Log("      Host         = ", defunctEp.Host);
                    Log("      Port         = ", defunctEp.Port);
                }
                // Each site is recorded once, so the caller gets one entry per site however many
                // of its endpoints were deleted.
                if (!sitesWithEndpointModified.Contains(defunctEp.SiteGuid))
                {
                    sitesWithEndpointModified.Add(defunctEp.SiteGuid);
                }
            }

            foreach (Site defunctSite in defunctSites)
            {
                // The local site, passed as siteGuid, is never removed here even if it appears in
                // the batch. For any other site, event responses are cleared before the site
                // record is deleted.
                if (defunctSite.SiteGuid != siteGuid)
                {
                    _Cfg_ResponseDM.CleanupAllResponsesFromRemoteSite(defunctSite.SiteGuid);
                    m_siteDM.DeleteSiteInfo(defunctSite.SiteGuid);
                    if (m_logger.SystemLogger.IsDebugEnabled)
                    {
                        Log("    Removing Site");
                        Log("      SiteGUID = ", defunctSite.SiteGuid);
                        Log("      Name     = ", defunctSite.Name);
                        Log("      (Also removing all Event Manager responses associated with this site)");
                    }

                    try
                    {
                        // A failed notification is published and the loop carries on, so the
                        // deletion already made still stands.
                        IMssDataChangedEvents s = GetMssDataPublisher();
                        if (s != null)
                        {
                            s.OnMssSiteChanged(defunctSite.SiteGuid, defunctSite.Name, defunctSite.VMSiteId, MssDataOperation.Deleted);
                        }
                    }
                    catch (Exception e)
                    {
                        ExceptionManager.PublishNow(e, "Can't notify that MSS site was deleted.");
                    }
                }

            }

            foreach (SiteGroup defunctSg in defunctSiteGroups)
            {
                // Because firstCall is true on every iteration, the processed set is cleared each
                // time. Example: with root A and its child B both deleted, visiting A deletes B
                // then A; visiting B clears the set and passes B to DeleteSitegroup again.
                ProcessSiteGroupDelete(defunctSiteGroups, defunctSg, true);
            }
            m_logger.SystemLogger.Debug("----  End of DeleteMssData to local DB.");
        }
        /// <summary>
        /// Creates or updates currentSg locally after making sure its ancestors in siteGroups are
        /// written first, so a parent exists before any child refers to it. firstCall clears
        /// m_processedUpdateSiteGroupIds, and recursive calls pass false so they share it. Example:
        /// with C under B under A, a call on C recurses up to A, so A, B and C are set in that
        /// order and all three ids are recorded. A parent that is not in siteGroups is not searched
        /// for.
        /// </summary>
        private void ProcessSiteGroupCreateUpdate(IEnumerable<SiteGroup> siteGroups, SiteGroup currentSg, bool firstCall)
        {
            if (firstCall)
            {
                m_processedUpdateSiteGroupIds.Clear();
            }

            //First, check if the current group needs to be updated on the local VMS
            if (currentSg.ParentId.HasValue)
            {//Only check parent if the current currentSg isn't the root
                if (!m_processedUpdateSiteGroupIds.Contains(currentSg.ParentId.Value))
                {//We haven't updated the parent yet

                    // Single throws if more than one group in siteGroups carries the parent id.
                    if (siteGroups.Count(s => s.Id == currentSg.ParentId) > 0)
                    {//There is a parent
                        ProcessSiteGroupCreateUpdate(siteGroups, siteGroups.Where(s => s.Id == currentSg.ParentId).Single(), false);
                    }
                }
            }

            //Then, update the current group on the local VMS
            if (!m_processedUpdateSiteGroupIds.Contains(currentSg.Id.Value))
            {
                // Converts the entity into the DTO form that SetSiteGroup writes.
                SiteGroupDTO sg = (SiteGroupDTO)currentSg.GetRepresentingDTO();
                m_siteGroupDM.SetSiteGroup(sg);

                if (m_logger.SystemLogger.IsDebugEnabled)
                {
                    Log("    Update Site Group");
                    Log("      Id       = ", sg.ID);
                    Log("      Name     = ", sg.SiteGroupName);
                    Log("      ParentId = ", sg.ParentSiteGroupID);
                }
            }
            //Keep the id in memory so we don't make too many recursive calls when there are many children for the same parent
            m_processedUpdateSiteGroupIds.Add(currentSg.Id.Value);
        }
        /// <summary>
        /// Deletes currentSg after recursively deleting its children found in siteGroups, so
        /// children always go before their parent. Only direct ParentId matches inside siteGroups
        /// are followed. Ids are recorded after deletion, so within one call tree a group reached
        /// through several paths is deleted once.
        /// </summary>
        private void ProcessSiteGroupDelete(IEnumerable<SiteGroup> siteGroups, SiteGroup currentSg, bool firstCall)
        {
            if (firstCall)
            {
                m_processedDeleteSiteGroupIds.Clear();
            }

            //First, check if the current group has registered children 
            IEnumerable<SiteGroup> currentSgChildren = siteGroups.Where(s => s.ParentId == currentSg.Id);
            foreach (SiteGroup child in currentSgChildren)
            {
                ProcessSiteGroupDelete(siteGroups, child, false);
            }

            //Then, delete the current group from the local VMS
            if (!m_processedDeleteSiteGroupIds.Contains(currentSg.Id.Value))
            {
                m_siteGroupDM.DeleteSitegroup(currentSg.Id.Value);

                if (m_logger.SystemLogger.IsDebugEnabled)
                {
                    Log("    Removing Site Group");
                    Log("      SiteGroupId = ", currentSg.Id);
                    Log("      Name        = ", currentSg.Name);
                }
                //Keep the id in memory so we don't make too many recursive calls when there are many children for the same parent
                m_processedDeleteSiteGroupIds.Add(currentSg.Id.Value);
            }
        }
        /// <summary>
        /// Refreshes the version and time zone on the local site record. When joined, it also
        /// compares the event-channel endpoints from ClientSDKHelper with those stored for the
        /// local site. If anything differs, or mssNeedsUpdating is true, ChangeSiteInformation runs
        /// inline when _sync is true and on a one-shot timer otherwise. Exceptions are published
        /// and swallowed, and the closing debug line is still written.
        /// </summary>
        private void AdjustSiteInformation(bool isJoined, bool mssNeedsUpdating, bool _sync)
        {
            m_logger.SystemLogger.Info(String.Format("Call to AdjustSiteInformation:  IsJoined = {0}, _sync = {1}", isJoined, _sync));

            try
            {
                bool needToSetSiteInformation = false;

                #region Get version info
                Assembly executingAssembly = typeof(ErrorManager).Assembly;

                FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(executingAssembly.Location);
                Version version = new Version(fileVersionInfo.FileMajorPart, fileVersionInfo.FileMinorPart, fileVersionInfo.FileBuildPart, fileVersionInfo.FilePrivatePart);

                // Stays null unless the version changed; null tells ChangeSiteInformation to leave
                // the version as it is.
                string newVersionInfos = null;
                #endregion Get version info

                #region Validate Site Information
                SiteInfoDTO currentSiteDto = m_siteDM.GetLocalSite();
                string oldVersionInfo = currentSiteDto.VersionInfo;

                //Version
                if (oldVersionInfo != version.ToString())
                {
                    m_logger.SystemLogger.Debug(String.Format("  Version has changed.  Old Version = {0}, New Version = {1}",
                                                  oldVersionInfo,
                                                  version.ToString()));
                    needToSetSiteInformation = true;
                    newVersionInfos = version.ToString();
                    currentSiteDto.VersionInfo = newVersionInfos;
                }

                //Time Zone Information
                string currentTimeZone = TimeZoneInfo.Local.Id;
                // TimeZoneInfo.Local.Id is never null, so currentTimeZone is always passed on,
                // even when it has not changed.
                if (!currentTimeZone.Equals(currentSiteDto.LocalTimeZoneInfo))
                {
                    needToSetSiteInformation = true;
                    currentSiteDto.LocalTimeZoneInfo = currentTimeZone;
                }

                if (needToSetSiteInformation)
                {
                    // The local record is saved whether or not the site is joined.
                    m_siteDM.SetSiteInfo(currentSiteDto);
                    m_logger.SystemLogger.Debug("  Set new Version info to local DB");
                }
                #endregion Validate Site Information

                #region Adjust End Points

                if (isJoined) //We only perform the following actions if we're joined to the MSS since RealEndpoints could hang when unjoined.
                {
                    //Convert local db endpoints to usable format
                    Dictionary<short, Uri> localEventChannelEndpointDictionary = new Dictionary<short, Uri>();
                    Dictionary<short, Uri> realEventChannelEndpoints = new Dictionary<short, Uri>();
                    bool needToSetEndpoints = false;

                    //Get and validate Endpoints
                    realEventChannelEndpoints = ClientSDKHelper.Instance.GetClientEndpoints(ClientSDKHelper.EndpointTypes.EventChannel);

                    List<SiteEndPointDTO> localEndpoints = m_siteDM.GetSiteEndPoints(m_localSiteGuid);
                    foreach (SiteEndPointDTO localEndpointDTO in localEndpoints)
                    {
                        localEventChannelEndpointDictionary.Add(localEndpointDTO.Rank, new Uri((String.Format("tcp://{0}:{1}", localEndpointDTO.Host, localEndpointDTO.Port))));
                    }


                    //Do validation on endpoints
                    foreach (Uri localEndpoint in localEventChannelEndpointDictionary.Values)
                    {
                        // First check: every stored endpoint must also be reported by the server.
                        if (!realEventChannelEndpoints.ContainsValue(localEndpoint))
                        {//DB has a value the Server doesn't know about, break.
                            needToSetEndpoints = true;
                            break;
                        }
                    }
                    if (!needToSetEndpoints) //Don't perform this test if it's already been determined that we need to reset the endpoints
                    {
                        foreach (Uri eventChannelEndpoint in realEventChannelEndpoints.Values)
                        {
                            // Second check, the reverse: every server endpoint must also be
                            // stored.
                            if (!localEventChannelEndpointDictionary.ContainsValue(eventChannelEndpoint))
                            {//Server has a value the DB doesn't know about, break.
                                needToSetEndpoints = true;
                                break;
                            }
                        }
                    }

                    if (!needToSetEndpoints) //Don't perform this test if it's already been determined that we need to reset the endpoints
                    {
                        foreach (KeyValuePair<short, Uri> EPpair in realEventChannelEndpoints) //Checking Rank value
                        {
                            Uri localRankEndpoint;
                            if (!localEventChannelEndpointDictionary.TryGetValue(EPpair.Key, out localRankEndpoint) || EPpair.Value != localRankEndpoint)
                            {//Server has a correct EP, DB doesn't
                                needToSetEndpoints = true;
                                break;
                            }
                        }
                    }

                    if (!needToSetEndpoints)
                    {//Clear the variable to avoid unnecessary work down the road.
                        // Null makes ChangeSiteInformation send no endpoint changes.
                        realEventChannelEndpoints = null;
                    }
                    else
                    {
                        if (m_logger.SystemLogger.IsDebugEnabled)
                        {
                            m_logger.SystemLogger.Debug("  Endpoints have changed\n");
                            //Log local values
                            m_logger.SystemLogger.Debug("  Old Endpoints:");
                            foreach (Uri endpoint in localEventChannelEndpointDictionary.Values)
                            {
                                m_logger.SystemLogger.Debug("    " + endpoint.ToString());
                            }
                            //Log server values
                            foreach (Uri endpoint in realEventChannelEndpoints.Values)
                            {
                                m_logger.SystemLogger.Debug("    " + endpoint.ToString());
                            }
                        }
                    }

                    // mssNeedsUpdating alone is enough to start the job, so a push that failed
                    // earlier is retried even when nothing local changed.
                    if ((needToSetEndpoints || needToSetSiteInformation) || mssNeedsUpdating) //Something needs to be changed... proceed...
                    {
                        lock (s_mssLock)
                        {
                            // The flag is read and set under s_mssLock, so only one
                            // ChangeSiteInformation job runs at a time. A call that finds the flag
                            // set does nothing.
                            if (!m_endpointsSyncThreadRunning)  //Another thread is running... this attempt is taken... abort.
                            {
                                m_logger.SystemLogger.Debug("  ChangeSiteInformation will be called!");
                                m_endpointsSyncThreadRunning = true;
                                if (_sync)
                                {
                                    // Run inline, ChangeSiteInformation takes s_mssLock again on
                                    // the same thread. A C# lock is reentrant, so this does not
                                    // block.
                                    ChangeSiteInformation(new object[] { m_localSiteGuid,
                                    realEventChannelEndpoints,
                                    newVersionInfos,
                                    currentTimeZone,
                                    mssNeedsUpdating});
                                }
                                else
                                {
                                    // The state array must match what ChangeSiteInformation
                                    // unpacks: site GUID, endpoint dictionary or null, version or
                                    // null, time zone, needs-updating flag. The timer is created
                                    // idle and then armed for a single run with a due time of 0.
                                    SyravexTimer t = new SyravexTimer(ChangeSiteInformation, new object[] { m_localSiteGuid,
                                    realEventChannelEndpoints,
                                    newVersionInfos,
                                    currentTimeZone,
                                    mssNeedsUpdating}, Timeout.Infinite, Timeout.Infinite, "MultiSites_ChangeSiteInformation");
                                    t.Change(0, Timeout.Infinite);
                                }
                            }
                        }
                    }
                }

                #endregion Adjust End Points
            }
            catch (Exception ex)
            {
                ExceptionManager.PublishNow(ex, "An exception occurred while retrieving Site Endpoints");
            }

            m_logger.SystemLogger.Debug("End call to AdjustSiteInformation");
        }

        /// <summary>
        /// Pushes local site changes to the multi-site server and synchronizes before doing so. It
        /// builds deltas that delete every stored endpoint of the site, create one endpoint per
        /// dictionary entry and update the site's version and time zone. After a failed sync, a
        /// failed push or an exception, it re-arms itself after TIMER_DUE_TIME with the same state.
        /// The finally block clears m_endpointsSyncThreadRunning on every exit, including retry
        /// paths, so a new AdjustSiteInformation call may start a job while a retry is pending.
        /// </summary>
        private void ChangeSiteInformation(object state)
        {
            m_logger.SystemLogger.Info("Call to ChangeSiteInformation");
            lock (s_mssLock)
            {
                try
                {
                    #region Validate
                    MSServerDTO serverDto = m_multiSiteServerDM.GetMSServerInfo();
                    // No longer a member: both flags are cleared and no retry is scheduled.
                    if (!serverDto.IsMember)
                    {
                        m_logger.SystemLogger.Info("ChangeSiteInformation was called but we are no longer joined. Aborting this job.");
                        m_endpointsSyncThreadRunning = false;
                        m_multiSiteServerDM.SetMSSNeedsUpdating(false);
                        return;
                    }

                    // A null state ends the job without a retry.
                    if (state == null)
                    {
                        m_logger.SystemLogger.Error("A null state was passed the to ChangeSiteInformation thread.");
                        m_endpointsSyncThreadRunning = false;
                        return;
                    }

                    Guid mySiteGuid;
                    Dictionary<short, Uri> eventChannels;
                    string versionInfo, timezone;
                    bool mssNeedsUpdating;
                    try
                    {
                        // The index order must match the callers' arrays. A mismatched element
                        // makes a cast throw; that is published and the job ends without a retry.
                        object[] fullState = (object[])state;
                        mySiteGuid = (Guid)fullState[0];
                        eventChannels = (Dictionary<short, Uri>)fullState[1];
                        versionInfo = (String)(fullState[2]);
                        timezone = (String)(fullState[3]);
                        mssNeedsUpdating = (bool)fullState[4];
                    }
                    catch (Exception ex)
                    {
                        ExceptionManager.PublishNow(ex, "An exception occurred in the ChangeSiteInformation thread while processing the input state.");
                        m_endpointsSyncThreadRunning = false;
                        return;
                    }
                    #endregion Validate
                    try
                    {
                        #region Update MSS
                        // Synchronizes before pushing. On failure, MSSNeedsUpdating is stored so
                        // the pending push outlives this job, and a retry is armed.
                        MultiSiteError err = SynchronizeMultiSiteData();
                        if (err != MultiSiteError.None)
                        {
                            m_logger.SystemLogger.Warn("Unable to synchronize with MSS before saving new endpoints configurations.");
                            
                            if (!mssNeedsUpdating)
                            {
                                mssNeedsUpdating = true;
                                m_multiSiteServerDM.SetMSSNeedsUpdating(mssNeedsUpdating);
                            }

                            SyravexTimer t = new SyravexTimer(ChangeSiteInformation, new object[] { mySiteGuid, eventChannels, versionInfo, timezone, mssNeedsUpdating }, Timeout.Infinite, Timeout.Infinite, "MultiSites_ChangeSiteInformation");
                            // TIMER_DUE_TIME is in milliseconds; the log message below divides it
                            // by 1000 to show seconds.
                            t.Change(TIMER_DUE_TIME, Timeout.Infinite);
                            return;
                        }

                        List<MultiSiteDelta> deltas = new List<MultiSiteDelta>();

                        //Set EndPoint list for MSS
                        if (eventChannels != null)
                        {
                            // Deletes are built from the stored endpoints and creates from
                            // eventChannels, so the server's endpoint list is replaced as a whole
                            // rather than patched.
                            List<SiteEndPointDTO> currentChannels = m_siteDM.GetSiteEndPoints(mySiteGuid);

                            #region Construct Deltas
                            //Remove old endpoints from MSS
                            foreach (SiteEndPointDTO dto in currentChannels)
                            {
                                SiteEndpointEntity endpoint = new SiteEndpointEntity(dto.EndPointGUID, dto.SiteGUID)
                                {
                                    Host = dto.Host,
                                    Port = dto.Port,
                                    Rank = dto.Rank
                                };

                                MultiSiteDelta delta = new MultiSiteDelta(endpoint, false) { Operation = DataModification.Delete };
                                deltas.Add(delta);
                            }
                            //Set rew endpoints to MSS
                            foreach (KeyValuePair<short, Uri> p in eventChannels)
                            {
                                SiteEndpointEntity endpoint = new SiteEndpointEntity(Guid.NewGuid(), mySiteGuid)
                                {
                                    Host = p.Value.Host,
                                    Port = p.Value.Port,
                                    Rank = p.Key
                                };

                                MultiSiteDelta delta = new MultiSiteDelta(endpoint, false) { Operation = DataModification.Create };
                                deltas.Add(delta);
                            }
                            #endregion Construct Deltas 
                        }

                        //Set MSS information
                        if (versionInfo != null || timezone != null)
                        {
                            // Starts from the current local record, so only version and time zone
                            // are overridden; other site fields go to the server as stored.
                            SiteInfoDTO dto = m_siteDM.GetLocalSite();
                            if (versionInfo != null)
                            {
                                dto.VersionInfo = versionInfo;
                            }
                            if (timezone != null)
                            {
                                dto.LocalTimeZoneInfo = timezone;
                            }

                            SiteEntity site = ConvertFromSiteDTO(dto);
                            MultiSiteDelta delta = new MultiSiteDelta(site, false) { Operation = DataModification.Update };
                            deltas.Add(delta);
                        }
                        // All endpoint and site deltas are sent in one call.
                        err = SetMultiSiteData(deltas);

                        if (err != MultiSiteError.None)
                        {
                            m_logger.SystemLogger.Warn("Unable to set Local Site information to MSS.");

                            if (!mssNeedsUpdating)
                            {
                                m_logger.SystemLogger.Debug("Setting MSSNeedsUpdating to true.");
                                mssNeedsUpdating = true;
                                m_multiSiteServerDM.SetMSSNeedsUpdating(mssNeedsUpdating);
                            }
                            // Integer division; for example, a TIMER_DUE_TIME of 30000 logs "30
                            // seconds".
                            m_logger.SystemLogger.Debug("Restarting ChangeSiteInformation job: will try again in " + TIMER_DUE_TIME / 1000 + " seconds.");
                            SyravexTimer t = new SyravexTimer(ChangeSiteInformation, new object[] { mySiteGuid, eventChannels, versionInfo, timezone, mssNeedsUpdating }, Timeout.Infinite, Timeout.Infinite, "MultiSites_ChangeSiteInformation");
                            t.Change(TIMER_DUE_TIME, Timeout.Infinite);
                            return;
                        }
                        else
                        {
                            // The stored flag is cleared only after a successful push.
                            if (mssNeedsUpdating)//We're done... To indicate this state
                            {
                                m_logger.SystemLogger.Debug("Setting MSSNeedsUpdating to false.");
                                mssNeedsUpdating = false;
                                m_multiSiteServerDM.SetMSSNeedsUpdating(mssNeedsUpdating);
                            }
                        }

                        #endregion Update MSS
                    }
                    catch (Exception ex)
                    {
                        // Any exception during the push retries with the same state. On this path
                        // mssNeedsUpdating is not stored to the database.
                        ExceptionManager.PublishNow(ex, "An exception occurred while updating Site's Endpoints");
                        SyravexTimer t = new SyravexTimer(ChangeSiteInformation, new object[] { mySiteGuid, eventChannels, versionInfo, timezone, mssNeedsUpdating }, Timeout.Infinite, Timeout.Infinite, "MultiSites_ChangeSiteInformation");
                        t.Change(TIMER_DUE_TIME, Timeout.Infinite);
                        return;
                    }
                    try
                    {
                        // A second sync after a successful push, to pick up the server's result.
                        // Its error code and any exception are ignored.
                        SynchronizeMultiSiteData();
                    }
                    catch
                    { }
                }
                catch (Exception ex)
                {
                    ExceptionManager.PublishNow(ex, "An exception occurred in the ChangeSiteInformation thread.");
                }
                finally
                {
                    m_endpointsSyncThreadRunning = false;
                }
            }

            // Not reached on the early-return paths, which leave the method from inside the lock.
            m_logger.SystemLogger.Debug("End call to ChangeSiteInformation");
        }

        #endregion DeleteMssData

        #region IMssDataSynchronizedEvents

        /// <summary>
        /// Creates the synchronized-events publisher against the master site once, under m_locker,
        /// and caches it in a static field. If creation yields null, an error is logged and null is
        /// returned. The field stays null, so the next call tries again; callers must handle null.
        /// </summary>
        private static IMssDataSynchronizedEvents GetMssPublisher()
        {
            lock (m_locker)
            {
                if (m_mssPublisher == null)
                {
                    m_mssPublisher =
                        EventInterfaceHelper.ImplementEventInterface<IMssDataSynchronizedEvents>(
                            Syravex.Video.Data.SiteHelper.CreateMasterSite(), "MssDataSynchronizedEvents");
                    if (m_mssPublisher == null)
                    {
                        m_logger.SystemLogger.Error("Could not create an instance of IMssDataSynchronizedEvents.");
                    }
                }
            }
            return m_mssPublisher;
        }

        #endregion IMssDataSynchronizedEvents

        #region IMssDataChangedEvents

        /// <summary>
        /// Same lazy pattern for the data-changed publisher. DeleteMssData checks for null before
        /// notifying through it.
        /// </summary>
        private static IMssDataChangedEvents GetMssDataPublisher()
        {
            lock (m_locker)
            {
                if (m_mssDataPublisher == null)
                {
                    m_mssDataPublisher =
                        EventInterfaceHelper.ImplementEventInterface<IMssDataChangedEvents>(
                            Syravex.Video.Data.SiteHelper.CreateMasterSite(), "MssDataChangedEvents");
                    if (m_mssDataPublisher == null)
                    {
                        m_logger.SystemLogger.Error("Could not create an instance of IMssDataChangedEvents.");
                    }
                }
            }

            return m_mssDataPublisher;
        }

        #endregion IMssDataChangedEvents

        #region IConfigurationChangedEvents

        /// <summary>
        /// Same lazy pattern, bound under the name RecipientGroupChangedEvents.
        /// </summary>
        private static IConfigurationChangedEvents GetRecipientGroupChangedPublisher()
        {
            lock (m_locker)
            {
                if (m_recipientGroupChangedPublisher == null)
                {
                    m_recipientGroupChangedPublisher = EventInterfaceHelper.ImplementEventInterface<IConfigurationChangedEvents>(Syravex.Video.Data.SiteHelper.CreateMasterSite(), "RecipientGroupChangedEvents");

                    if (m_recipientGroupChangedPublisher == null)
                    {
                        m_logger.SystemLogger.Error("Could not create an instance of IConfigurationChangedEvents.");
                    }
                }

            }

            return m_recipientGroupChangedPublisher;

        }
        #endregion IConfigurationChangedEvents

        #region AutoSync
        /// <summary>
        /// Auto-sync timer callback. It synchronizes, then re-arms the timer as a one-shot after
        /// the server's SyncPeriod. The two try blocks are independent, so a failed sync still
        /// reschedules. A null m_autoSyncTimer under the lock means auto-sync was stopped, and the
        /// chain ends.
        /// </summary>
        private void ExecuteAutoSync(object state)
        {
            try
            {
                m_logger.SystemLogger.Debug("Time has come to auto-sync the MSS data.");
                SynchronizeMultiSiteData();
            }
            catch (Exception e)
            {
                ExceptionManager.PublishNow(e);
            }

            try
            {
                lock (m_autoSyncTimerLock)
                {
                    if (m_autoSyncTimer == null)
                    {
                        return;
                    }

                    MSServerDTO serverDto = m_multiSiteServerDM.GetMSServerInfo();
                    TimeSpan timeSpan = serverDto.SyncPeriod;

                    // The period is converted to milliseconds; for example, 15 minutes gives
                    // 900000. The period argument is Infinite, so each run re-arms the next one,
                    // with the wait counted from this call.
                    m_autoSyncTimer.Change((int)timeSpan.TotalMilliseconds, Timeout.Infinite);
                }

            }
            catch (Exception e)
            {
                ExceptionManager.PublishNow(e);
            }
        }
        #endregion AutoSync
        #endregion Private/Protected CallBacks
    }
}
