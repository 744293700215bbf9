/*
 * Applies one batch of multi-site records to the local database. It splits the mixed input by
 * runtime type and handles each kind in a fixed order: server settings, site groups, sites,
 * endpoints, users, global groups, then group memberships, permissions and external groups. The
 * order matters because later steps look up what earlier ones stored. Permissions and
 * external-group associations resolve global groups by external ID and throw NullException when
 * none is found. External-group associations also need the external groups from the loop just
 * before them. Site GUIDs with incoming endpoints are added to a set the caller owns, and a
 * recipient-group change is raised at the end when users or global groups were present.
 */
using System;
using System.Collections.Generic;
using Syravex.Video.Data.DataAccess;
using Syravex.VideoSolutions.Diagnostics.Auditing;
using Syravex.VideoSolutions.Diagnostics.ExceptionHandling;
using Syravex.VideoSolutions.MSS.Services;
using Syravex.VideoSolutions.Services.Common;
using System.Linq;
using Syravex.VideoSolutions.Business.Services.Common;

namespace Syravex.VideoSolutions.Business.Services
{
	public partial class MultiSites : IConfigurationChangedEvents
	{
        #region SaveOrUpdateMssData

        /// <summary>
        /// Writes every record in updatedData that matches one of the handled types. siteGuid
        /// identifies the local site: a Site record with that GUID is stored as a Slave. GUIDs
        /// added to sitesWithEndpointModified stay visible to the caller after the method returns.
        /// An exception from any step stops the remaining steps and the final notification.
        /// </summary>
        private void SaveOrUpdateMssData(Guid siteGuid, IEnumerable<MultiSiteData> updatedData, ref HashSet<Guid> sitesWithEndpointModified, TransactionContext _tc)
		{
            m_logger.SystemLogger.Info("----  Call to SaveOrUpdateMssData to local DB.");

            // OfType filters lazily, so each of these queries enumerates updatedData again when
            // its loop runs. The source must therefore yield the same items on every pass.
            IEnumerable<GlobalSettings> mrmsGlobalSettingsList = updatedData.OfType<GlobalSettings>();
            IEnumerable<SiteGroup> siteGroups = updatedData.OfType<SiteGroup>();
            IEnumerable<Site> sites = updatedData.OfType<Site>();
            IEnumerable<SiteEndpoint> sep = updatedData.OfType<SiteEndpoint>();
            IEnumerable<MultiSiteUser> multiSiteUsers = updatedData.OfType<MultiSiteUser>();
            IEnumerable<GlobalUserGroup> globalUserGroups = updatedData.OfType<GlobalUserGroup>();
            IEnumerable<GlobalUserGroupToMultiSiteUser> globalGroupSiteUserToGlobalSecurityGroup = updatedData.OfType<GlobalUserGroupToMultiSiteUser>();
            IEnumerable<SiteGroupToGlobalUserGroup> siteGroupToGlobalUserGroup = updatedData.OfType<SiteGroupToGlobalUserGroup>();
            IEnumerable<Permission> permissionsMssGroupToGlobalUserGroups = updatedData.OfType<Permission>();
            IEnumerable<ExternalUserGroup> externalUserGroups = updatedData.OfType<ExternalUserGroup>();
            IEnumerable<GlobalUserGroupToExternalUserGroup> globalUserGroupToExternalUserGroups = updatedData.OfType<GlobalUserGroupToExternalUserGroup>();

		    // Set only by the user and global-group loops, and read once at the end to decide
		    // whether listeners must reload recipient groups.
		    bool needMssDataPublished = false;

            foreach (GlobalSettings gs in mrmsGlobalSettingsList)
            {
				// Read-modify-write: only BaseSiteId changes, and the URL, port, membership and
				// sync period already stored are written back unchanged. With several
				// GlobalSettings records, each one overwrites the last, so the final record wins.
				MSServerDTO msServerInfo = m_multiSiteServerDM.GetMSServerInfo();
                msServerInfo.BaseSiteId = gs.BaseSiteId;

                if (m_logger.SystemLogger.IsDebugEnabled)
                {
                    Log("    Setting MSS Server Info");
                    Log("      BaseSiteId   = ", msServerInfo.BaseSiteId);
                    Log("      IsMember     = ", msServerInfo.IsMember);
                    Log("      MSServerUrl  = ", msServerInfo.MSServerUrl);
                    Log("      MSServerPort = ", msServerInfo.MSServerPort);
                    Log("      SyncPeriod   = ", msServerInfo.SyncPeriod);
                }
				m_multiSiteServerDM.SetMSServerInfo(msServerInfo);
            }

            foreach (SiteGroup siteGroup in siteGroups)
            {
				// Each group is processed together with the whole siteGroups sequence it came
				// from.
				ProcessSiteGroupCreateUpdate(siteGroups, siteGroup, true);
            }

            foreach (Site site in sites)
            {
				SiteInfoDTO siteInfoDTO = site.GetRepresentingDTO() as SiteInfoDTO;
				// The local site's own record is always stored as Slave, whatever type the
				// incoming record carries. For example, a record whose SiteGuid equals siteGuid
				// and arrives as a master is saved as Slave.
				if (site.SiteGuid == siteGuid)
				{
					siteInfoDTO.SiteType = SiteType.Slave;
				}
				if (m_logger.SystemLogger.IsDebugEnabled)
				{
					Log("    Setting Site Info");
					Log("      Name              = ", siteInfoDTO.Name);
					Log("      SiteGuid          = ", siteInfoDTO.SiteGuid);
					Log("      SiteType          = ", siteInfoDTO.SiteType.ToString());
					Log("      SiteGroupID       = ", siteInfoDTO.SiteGroupID);
					Log("      VersionInfo       = ", siteInfoDTO.VersionInfo);
					Log("      VMSiteId          = ", siteInfoDTO.VMSiteId);
					Log("      Street            = ", siteInfoDTO.Street);
					Log("      City              = ", siteInfoDTO.City);
					Log("      StateProvince     = ", siteInfoDTO.StateProvince);
					Log("      Country           = ", siteInfoDTO.Country);
					Log("      ZipPostalCode     = ", siteInfoDTO.ZipPostalCode);
					Log("      LocalTimeZoneInfo = ", siteInfoDTO.LocalTimeZoneInfo);
					Log("      Latitude          = ", siteInfoDTO.Latitude);
					Log("      Longitude         = ", siteInfoDTO.Longitude);
					Log("      Comments          = ", siteInfoDTO.Comments);
				}

				m_siteDM.SetSiteInfo(siteInfoDTO);

				// The site row is already saved before this point. A failed notification is
				// published and swallowed, so the remaining sites and later steps still run.
				try
				{
					IMssDataChangedEvents mssDataPub = GetMssDataPublisher();
					if (mssDataPub != null)
					{
						// A site without a VMSiteId is reported with -1 in its place.
						mssDataPub.OnMssSiteChanged(siteInfoDTO.SiteGuid, siteInfoDTO.Name,
													siteInfoDTO.VMSiteId.HasValue ? siteInfoDTO.VMSiteId.Value : -1,
													MssDataOperation.Add);
					}
				}
				catch (Exception ex)
				{
					ExceptionManager.PublishNow(ex, "Can't notify that MSS data was changed.");
				}
			}

            // Endpoints from all sites are gathered here and written in one SetSiteEndPoints call
            // after the loop.
            List<SiteEndPointDTO> siteEndpoints = new List<SiteEndPointDTO>();
            foreach (SiteEndpoint se in sep)
            {
				siteEndpoints.Add(se.GetRepresentingDTO() as SiteEndPointDTO);

                //We always delete all of the end points for this site.  So if we have data for this site, make sure we add it to the list of sites for which
                //to remove all of their end points.  The rest of the sites will have their end points left alone.
                if (!sitesWithEndpointModified.Contains(se.SiteGuid))
                {
                    sitesWithEndpointModified.Add(se.SiteGuid);
                }
            }

            // When the batch holds no endpoints, the store is not called at all, so stored
            // endpoints stay untouched.
            if(siteEndpoints.Count() > 0)
            {
                if (m_logger.SystemLogger.IsDebugEnabled)
                {
                    foreach (SiteEndPointDTO siteEndPointDTO in siteEndpoints)
                    {
                        Log("    Setting Endpoint Info");
                        Log("      EndPointGUID = ", siteEndPointDTO.EndPointGUID);
                        Log("      SiteGUID     = ", siteEndPointDTO.SiteGUID);
                        Log("      Host         = ", siteEndPointDTO.Host);
                        Log("      Port         = ", siteEndPointDTO.Port);
                        Log("      Rank         = ", siteEndPointDTO.Rank);
                    }
                }
            	m_siteDM.SetSiteEndPoints(siteEndpoints);
            }

            foreach (MultiSiteUser msu in multiSiteUsers)
            {
                // Any user record sets the flag, whichever branch below it takes.
                needMssDataPublished = true;

                if (msu.UserType == MultiSiteUserType.Admin)
                {
                    // Maps the sending site's GUID and its own user ID to a local user ID. Null
                    // means no local copy exists yet.
                    int? userId = m_userDM.GetNextivaIDForExternalUser(msu.SiteGuid, msu.UserId);
                    // The add path runs when the record is marked Delete or when no local user was
                    // found. Otherwise the existing local user is modified.
                    if ((MssDataTransactor.TransactionType)msu.TransactionType == MssDataTransactor.TransactionType.Delete || !userId.HasValue)
                    {
                        // With UserInfo, the full profile and the record's hash metadata are
                        // stored. Without it, the name, email, phone and notes are stored empty.
                        if(msu.UserInfo != null)
                        {
                            if (m_logger.SystemLogger.IsDebugEnabled)
                            {
                                Log("    Adding Global User");
                                Log("      UserId       = ", msu.UserId);
                                Log("      SiteGuid     = ", msu.SiteGuid);
                                Log("      IsMssAdmin   = ", msu.IsMssAdmin);
                                Log("      Login        = ", msu.Login);
                                Log("      FirstName    = ", msu.UserInfo.FirstName);
                                Log("      LastName     = ", msu.UserInfo.LastName);
                                Log("      Email        = ", msu.UserInfo.Email);
                                Log("      Notes        = ", msu.UserInfo.Notes);
                            }

                            UserHashMetaDataDTO userMetaData = new UserHashMetaDataDTO();
                            userMetaData.UserSalt = msu.MultiSiteUserHashMetaData.UserSalt;
                            userMetaData.HashAlgorithm = msu.MultiSiteUserHashMetaData.HashAlgorithm;
                            userMetaData.HashIterations = msu.MultiSiteUserHashMetaData.HashIterations;

                            m_userDM.AddGlobalUser(msu.UserId, msu.SiteGuid, msu.UserInfo.FirstName, msu.UserInfo.LastName, msu.Login, msu.PasswordHash, true, msu.UserInfo.Email, msu.UserInfo.PhoneNumber, msu.UserInfo.Notes, msu.IsMssAdmin, userMetaData, false);
                        }
                        else
                        {
                            if (m_logger.SystemLogger.IsDebugEnabled)
                            {
                                Log("    Adding Global User");
                                Log("      UserId       = ", msu.UserId);
                                Log("      SiteGuid     = ", msu.SiteGuid);
                                Log("      IsMssAdmin   = ", msu.IsMssAdmin);
                                Log("      Login        = ", msu.Login);
                            }

                            // In this branch the hash metadata is read from the local store, keyed
                            // by msu.UserId, rather than copied from the record.
                            UserHashMetaDataDTO userMetaData = m_userDM.GetUserHashMetaData(msu.UserId);

                            m_userDM.AddGlobalUser(msu.UserId, msu.SiteGuid, string.Empty, string.Empty, msu.Login, msu.PasswordHash, true, string.Empty, string.Empty, string.Empty, msu.IsMssAdmin, userMetaData, false);
                        }
                    }
                    else
                    {
                        if(msu.UserInfo != null)
                        {
                            if (m_logger.SystemLogger.IsDebugEnabled)
                            {
                                Log("    Modifying Global User");
                                Log("      UserId       = ", userId);
                                Log("      Login        = ", msu.Login);
                                Log("      FirstName    = ", msu.UserInfo.FirstName);
                                Log("      LastName     = ", msu.UserInfo.LastName);
                                Log("      Email        = ", msu.UserInfo.Email);
                                Log("      Notes        = ", msu.UserInfo.Notes);
                                Log("      UserSalt = ", msu.MultiSiteUserHashMetaData.UserSalt);
                                Log("      HashAlgorithm = ", msu.MultiSiteUserHashMetaData.HashAlgorithm);
                                Log("      HashIterations = ", msu.MultiSiteUserHashMetaData.HashIterations);
                            }

                            UserHashMetaDataDTO userMetaData = new UserHashMetaDataDTO();
                            userMetaData.UserSalt = msu.MultiSiteUserHashMetaData.UserSalt;
                            userMetaData.HashAlgorithm = msu.MultiSiteUserHashMetaData.HashAlgorithm;
                            userMetaData.HashIterations = msu.MultiSiteUserHashMetaData.HashIterations;

                            // This branch is reached only when userId has a value, so the cast to
                            // int cannot throw.
                            m_userDM.ModifyUser((int)userId, msu.UserInfo.FirstName, msu.UserInfo.LastName, msu.Login, msu.PasswordHash, true, msu.UserInfo.Email, msu.UserInfo.PhoneNumber, msu.UserInfo.Notes, userMetaData);
                        }
                        else
                        {
                            if (m_logger.SystemLogger.IsDebugEnabled)
                            {
                                Log("    Modifying Global User");
                                Log("      UserId       = ", userId);
                                Log("      Login        = ", msu.Login);
                                Log("      UserSalt = ", msu.MultiSiteUserHashMetaData.UserSalt);
                                Log("      HashAlgorithm = ", msu.MultiSiteUserHashMetaData.HashAlgorithm);
                                Log("      HashIterations = ", msu.MultiSiteUserHashMetaData.HashIterations);
                            }

                            UserHashMetaDataDTO userMetaData = new UserHashMetaDataDTO();
                            userMetaData.UserSalt = msu.MultiSiteUserHashMetaData.UserSalt;
                            userMetaData.HashAlgorithm = msu.MultiSiteUserHashMetaData.HashAlgorithm;
                            userMetaData.HashIterations = msu.MultiSiteUserHashMetaData.HashIterations;

                            // Without UserInfo, the profile fields are overwritten with empty
                            // strings. The login, password hash and hash metadata are still
                            // updated.
                            m_userDM.ModifyUser((int)userId, string.Empty, string.Empty, msu.Login, msu.PasswordHash, true, string.Empty, string.Empty, string.Empty, userMetaData);
                        }
                    }
                }
                else // Promoted User
                {
                    // Promoted users go through the same add-or-modify decision as admins. Missing
                    // UserInfo fields become empty strings inline instead of through separate
                    // branches.
                    int? userId = m_userDM.GetNextivaIDForExternalUser(msu.SiteGuid, msu.UserId);
                    if ((MssDataTransactor.TransactionType)msu.TransactionType == MssDataTransactor.TransactionType.Delete || !userId.HasValue)
                    {
                        if (m_logger.SystemLogger.IsDebugEnabled)
                        {
                            Log("    Adding Promoted User");
                            Log("      UserId       = ", msu.UserId);
                            Log("      SiteGuid     = ", msu.SiteGuid);
                            Log("      IsMssAdmin   = ", msu.IsMssAdmin);
                            Log("      Login        = ", msu.Login);
                            Log("      UserSalt = ", msu.MultiSiteUserHashMetaData.UserSalt);
                            Log("      HashAlgorithm = ", msu.MultiSiteUserHashMetaData.HashAlgorithm);
                            Log("      HashIterations = ", msu.MultiSiteUserHashMetaData.HashIterations);
                            if (msu.UserInfo != null)
                            {
                                Log("      FirstName    = ", msu.UserInfo.FirstName);
                                Log("      LastName     = ", msu.UserInfo.LastName);
                                Log("      Email        = ", msu.UserInfo.Email);
                                Log("      Notes        = ", msu.UserInfo.Notes);
                            }
                        }
                        UserHashMetaDataDTO userMetaData = new UserHashMetaDataDTO();
                        userMetaData.UserSalt = msu.MultiSiteUserHashMetaData.UserSalt;
                        userMetaData.HashAlgorithm = msu.MultiSiteUserHashMetaData.HashAlgorithm;
                        userMetaData.HashIterations = msu.MultiSiteUserHashMetaData.HashIterations;

                        // Notes are always stored empty for promoted users, even when UserInfo is
                        // present.
                        m_userDM.AddPromotedUser(msu.UserId, msu.SiteGuid, msu.UserInfo != null ? msu.UserInfo.FirstName : string.Empty, msu.UserInfo != null ? msu.UserInfo.LastName : string.Empty, msu.Login, msu.PasswordHash, true, msu.UserInfo != null ? msu.UserInfo.Email : string.Empty, msu.UserInfo != null ? msu.UserInfo.PhoneNumber : string.Empty, string.Empty, msu.IsMssAdmin, userMetaData);
                    }
                    else
                    {
                        if (m_logger.SystemLogger.IsDebugEnabled)
                        {
                            Log("    Adding Promoted User");
                            Log("      UserId       = ", msu.UserId);
                            Log("      Login        = ", msu.Login);
                            if (msu.UserInfo != null)
                            {
                                Log("      FirstName    = ", msu.UserInfo.FirstName);
                                Log("      LastName     = ", msu.UserInfo.LastName);
                                Log("      Email        = ", msu.UserInfo.Email);
                            }
                        }
                        UserHashMetaDataDTO userMetaData = new UserHashMetaDataDTO();
                        userMetaData.UserSalt = msu.MultiSiteUserHashMetaData.UserSalt;
                        userMetaData.HashAlgorithm = msu.MultiSiteUserHashMetaData.HashAlgorithm;
                        userMetaData.HashIterations = msu.MultiSiteUserHashMetaData.HashIterations;

                        // As with the add above, the notes field is cleared on every modification
                        // of a promoted user.
                        m_userDM.ModifyUser((int)userId, msu.UserInfo != null ? msu.UserInfo.FirstName : string.Empty, msu.UserInfo != null ? msu.UserInfo.LastName : string.Empty, msu.Login, msu.PasswordHash, true, msu.UserInfo != null ? msu.UserInfo.Email : string.Empty, msu.UserInfo != null ? msu.UserInfo.PhoneNumber : string.Empty, string.Empty, userMetaData);
                    }
                }
            }

            foreach(GlobalUserGroup mssGroup in globalUserGroups)
            {
                needMssDataPublished = true;

            	// The server record is fetched once for each group. If it is missing, the throw
            	// aborts every later step and the final notification.
            	SiteInfoDTO mssServer = m_siteDM.GetMSSServer();
                if (mssServer == null)
                {
                    throw new NullException("Unable to retrive the MSS Server");
                }

                // Global group names are stored with the server name as a prefix. For example,
                // server "HQ" and group "Operators" give "HQ\Operators".
                string groupPrefix = mssServer.Name + "\\";

                // Only MssAdminGroup maps to EditSystem; every other group type becomes ViewOnly.
                GlobalGroupType groupType = (mssGroup.UserGroupType == GlobalUserGroupType.MssAdminGroup) ? GlobalGroupType.EditSystem : GlobalGroupType.ViewOnly;

                // The incoming group Id is the external ID under which the local copy was stored
                // by AddGlobalSecurityGroup below.
                GlobalSecurityGroupDTO globalGroup = m_securityGroupDM.GetGlobalSecurityGroupDTOByExternalID((int) mssGroup.Id);
                // As with users, a record marked Delete or a group with no local copy takes the
                // add path, which also writes a creation audit.
                if ((MssDataTransactor.TransactionType) mssGroup.TransactionType == MssDataTransactor.TransactionType.Delete || globalGroup == null)
                {
                    if (m_logger.SystemLogger.IsDebugEnabled)
                    {
                        Log("    Adding Global Security Group");
                        Log("      Id              = ", mssGroup.Id);
                        Log("      Name            = ", mssGroup.Name);
                        Log("      IsMssAdminGroup = ", mssGroup.IsMssAdminGroup);
                        Log("      GroupType       = ", mssGroup.UserGroupType.ToString());
                    }
                    m_securityGroupDM.AddGlobalSecurityGroup((int)mssGroup.Id, groupType, groupPrefix + mssGroup.Name, string.Empty, mssGroup.IsMssAdminGroup);

                    AuditManager.Audit(AssemblyStrings.Audit.MultisiteGlobalUserGroupCreated.Format(groupPrefix + mssGroup.Name));
                }
                else
                {
                    // The stored state is read before the modify call so the audits below can
                    // compare old and new values.
                    GlobalSecurityGroupDTO originalGroup = m_securityGroupDM.GetGlobalSecurityGroupDTO(globalGroup.UniqueID.Value);
                    if (m_logger.SystemLogger.IsDebugEnabled)
                    {
                        Log("    Modifying Global Security Group");
                        Log("      Id              = ", mssGroup.Id);
                        Log("      Name            = ", mssGroup.Name);
                        Log("      IsMssAdminGroup = ", mssGroup.IsMssAdminGroup);
                        Log("      GroupType       = ", mssGroup.UserGroupType.ToString());
                    }
                    m_securityGroupDM.ModifyGlobalSecurityGroup(globalGroup.UniqueID.Value, groupType, groupPrefix + mssGroup.Name, string.Empty);

                    // A rename is audited when the previously stored name differs from the
                    // incoming group name.
                    if (!originalGroup.GroupName.Equals(mssGroup.Name))
                    {
                        AuditManager.Audit(AssemblyStrings.Audit.MultisiteGlobalUserGroupRenamed.Format(groupPrefix + mssGroup.Name));
                    }
                    // Type changes are audited in two ways. A change to ViewOnly always logs that
                    // modification was disabled. A change to EditSystem logs that it was enabled
                    // only when the stored group is not flagged as the administrators group.
                    if (originalGroup.GroupType != (int)groupType)
                    {
                        if (groupType == GlobalGroupType.ViewOnly)
                        {
                            AuditManager.Audit(AssemblyStrings.Audit.MultisiteServerInformationModificationDisabled.Format(mssGroup.Name));
                        }
                        if (!originalGroup.IsMSSAdministratorsGroup && groupType == GlobalGroupType.EditSystem)
                        {
                            AuditManager.Audit(AssemblyStrings.Audit.MultisiteServerInformationModificationEnabled.Format(mssGroup.Name));
                        }
                    }
                }
            }

            foreach (GlobalUserGroupToMultiSiteUser ggstsg in globalGroupSiteUserToGlobalSecurityGroup)
            {
                if (m_logger.SystemLogger.IsDebugEnabled)
                {
                    Log("    Adding external user to Global Security Group association");
                    Log("      UserSiteGuid      = ", ggstsg.UserSiteGuid);
                    Log("      SiteUserId        = ", ggstsg.SiteUserId);
                    Log("      GlobalUserGroupId = ", ggstsg.GlobalUserGroupId);
                }
                // Links a user, identified by the site GUID and that site's user ID, to a global
                // group by its external ID.
                m_securityGroupDM.AddExternalUserToGlobalSecurityGroup(ggstsg.UserSiteGuid, (int)ggstsg.SiteUserId, (int)ggstsg.GlobalUserGroupId);
            }

            foreach (SiteGroupToGlobalUserGroup sgtgg in siteGroupToGlobalUserGroup)
            {
                if (m_logger.SystemLogger.IsDebugEnabled)
                {
                    Log("    Adding Site Group to Global Security Group association");
                    Log("      SiteGroupId       = ", sgtgg.SiteGroupId);
                    Log("      GlobalUserGroupId = ", sgtgg.GlobalUserGroupId);
                }
                // Both IDs are external IDs, so the site group and the global group should already
                // be stored by the loops above or by earlier batches. Each association is audited.
                m_siteGroupToGlobalGroupDM.AddSiteGroupToGlobalGroupByExternalIDAssociation((int)sgtgg.SiteGroupId, (int)sgtgg.GlobalUserGroupId);

                AuditManager.Audit(AssemblyStrings.Audit.MultisiteGlobalUserGroupPermissionAdded.Format(sgtgg.GlobalUserGroupId,sgtgg.SiteGroupId));
            }

            foreach (Permission mssGrp2GblUsrGrp in permissionsMssGroupToGlobalUserGroups)
            {
                // Permissions are stored against the local UniqueID, so the external group ID is
                // translated first. A group that is not yet known aborts the method here.
                GlobalSecurityGroupDTO gsgdto = m_securityGroupDM.GetGlobalSecurityGroupDTOByExternalID(mssGrp2GblUsrGrp.GlobalUserGroupId);
                if (gsgdto == null)
                {
                    throw new NullException("Unable to retrive the GlobalUseGroup associated to the permission.  MSSGroup id: " + mssGrp2GblUsrGrp.GlobalUserGroupId);
                }

                if (m_logger.SystemLogger.IsDebugEnabled)
                {
                    Log("    Setting Composite Permission");
                    Log("      SiteGuid      = ", mssGrp2GblUsrGrp.SiteGuid);
                    Log("      GlobalGroupID = ", gsgdto.UniqueID);
                    Log("      Permission    = ", mssGrp2GblUsrGrp.Permissions);
                }
                // The local ID is used, not the incoming external one, so the permission stays
                // attached to the group whatever external numbering it has.
                m_compositePermissionDM.SetCompositePermission(mssGrp2GblUsrGrp.SiteGuid, (int)gsgdto.UniqueID, mssGrp2GblUsrGrp.Permissions);
            }

            foreach (ExternalUserGroup extGrp in externalUserGroups)
            {
                // External groups are matched by SecurityId. An unknown SID is added and a known
                // one has its name and domain updated, so a repeated record does not create a
                // duplicate.
                ExternalGroupDTO groupDTO = m_externalGroupsDM.GetExternalGroupBySID(extGrp.SecurityId);
                if (groupDTO == null)
                {
                    if (m_logger.SystemLogger.IsDebugEnabled)
                    {
                        Log("    Adding External Group association");
                        Log("      GroupName  = ", extGrp.GroupName);
                        Log("      DomainName = ", extGrp.DomainName);
                        Log("      SecurityId = ", extGrp.SecurityId);
                    }
                    m_externalGroupsDM.AddExternalGroup(extGrp.GroupName, extGrp.DomainName, extGrp.SecurityId);
                }
                else
                {
                    if (m_logger.SystemLogger.IsDebugEnabled)
                    {
                        Log("    Modifying External Group association");
                        Log("      UniqueID   = ", groupDTO.UniqueID);
                        Log("      GroupName  = ", extGrp.GroupName);
                        Log("      DomainName = ", extGrp.DomainName);
                        Log("      SecurityId = ", extGrp.SecurityId);
                    }
                    m_externalGroupsDM.ModifyExternalGroup(groupDTO.UniqueID.Value, extGrp.GroupName, extGrp.DomainName, extGrp.SecurityId);
                }
            }

            foreach (GlobalUserGroupToExternalUserGroup gugteug in globalUserGroupToExternalUserGroups)
            {
                // Both ends must already exist locally. The external group may come from the loop
                // above in this same batch, which is why that loop runs first.
                GlobalSecurityGroupDTO gsgdto = m_securityGroupDM.GetGlobalSecurityGroupDTOByExternalID(gugteug.GlobalUserGroupId);
                if (gsgdto == null)
                {
                    throw new NullException("Unable to retrive the GlobalUseGroup associated to the GlobalUserGroupToExternalUserGroup.  MSSGroup id: " + gugteug.GlobalUserGroupId);
                }
            
                ExternalGroupDTO externalGroupDTO = m_externalGroupsDM.GetExternalGroupBySID(gugteug.ExternalGroupSecurityId);
                if (externalGroupDTO == null)
                {
                    throw new NullException("Unable to retrive the ExternalGroup associated to the GlobalUserGroupToExternalUserGroup.  Security id: " + gugteug.ExternalGroupSecurityId);
                }

                if (m_logger.SystemLogger.IsDebugEnabled)
                {
                    Log("    Adding External Group to Global Group association");
                    Log("      GlobalGroupId   = ", gsgdto.UniqueID);
                    Log("      ExternalGroupId = ", externalGroupDTO.UniqueID);
                    Log("      SiteGuid        = ", gugteug.SiteGuid);
                }
                // The association is stored with local IDs for both groups and the site GUID from
                // the record.
                m_securityGroupDM.AddExternalGroupAssociationToGlobalGroup(gsgdto.UniqueID.Value, externalGroupDTO.UniqueID.Value, gugteug.SiteGuid);
            }

		    m_logger.SystemLogger.Debug("----  End of SaveOrUpdateMssData to local DB.");

            // Listeners are told with a null argument, and only when the batch held users or
            // global groups. If no publisher is available, the notification is skipped.
            if (needMssDataPublished)
            {
                IConfigurationChangedEvents configurationChangedEvents = GetRecipientGroupChangedPublisher();
                if (configurationChangedEvents != null)
                {
                    configurationChangedEvents.OnRecipientGroupChange(null);
                }
            }
		}

        #endregion SaveOrUpdateMssData
	}
}
