/*
 * Keeps an in-memory, change-tracking copy of multisite data and builds the settings tree that
 * exposes it. The data covers sites, site groups, global groups, global users and the two kinds of
 * membership link. LoadSiteGroupData fetches everything from the multisite management service,
 * sorts the returned MultiSiteDelta entries into six lists by payload type and checks them. The
 * Create, Modify, Delete, Rename and Move methods then only add or mark entries, and
 * SaveSiteGroupDeltas sends every modified entry in one batch and reloads. The cached current site
 * must be set, through GetCurrentSite or Initialize, before loading, synchronizing or building the
 * tree. Listeners hear of changes through three events whose handler exceptions are logged rather
 * than rethrown.
 */
using System;
using System.Collections.Generic;
using Syravex.Logging;
using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.ControlCenter.Workspaces;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.ControlCenter.DataAccesslayer;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
    /// <summary>
    /// Subject supplies the CreateTree and GetTree calls used here to hold the navigation tree that
    /// LoadTree fills. One instance owns all six delta lists and the cached current site. Every
    /// query and edit goes through those lists, so callers must not keep list references across a
    /// LoadSiteGroupData call, which replaces the lists.
    /// </summary>
    public class MultiSitesManager : Subject
    {
        /// <summary>
        /// Carries which kind of load just finished, so one handler can refresh only the view that
        /// matches that kind.
        /// </summary>
        public delegate void DataInitializedEventHandler(object sender, MultiSiteDataEventArgs e);
        /// <summary>
        /// Receives only the changed object, which may be a site group, a global group, a global
        /// user or the current SiteEntity, so handlers must test its type.
        /// </summary>
        public delegate void EntityChangedEventHandler(object entity);

        /// <summary>
        /// There are only four distinct values, 0 to 3. The later members are aliases that share
        /// those values, so Configuration equals CurrentSite at run time, and a switch statement
        /// cannot have case labels for both names.
        /// </summary>
        public enum LoadDataType
        {
            Tree = 0,
            CurrentSite = 1,
            SiteGroups = 2,
            UserGroups = 3,
            // The names the Global Settings pages use for the same loads.
            Configuration = CurrentSite,
            Sites = Tree,
            LoadSiteGroups = SiteGroups,
            GlobalGroups = UserGroups
        }

        /// <summary>
        /// Immutable payload for DataInitialized; the load kind is fixed at construction and
        /// exposed read-only.
        /// </summary>
        public class MultiSiteDataEventArgs : EventArgs
        {
            private LoadDataType m_dataType;

            public MultiSiteDataEventArgs(LoadDataType dataType)
            {
                m_dataType = dataType;
            }

            public LoadDataType DataType
            {
                get { return m_dataType; }
            }
        }

        /// <summary>
        /// Raised after the tree is rebuilt, after the current site is fetched or saved, and after
        /// site-group and user-group data are loaded or synchronized.
        /// </summary>
        public event DataInitializedEventHandler DataInitialized;
        /// <summary>
        /// Raised after an edit to a single entity or after a membership transition of the current
        /// site; it is not raised for every list change (Move methods raise nothing).
        /// </summary>
        public event EntityChangedEventHandler EntityChanged;

        /// <summary>
        /// Node IDs that LoadTree assigns to the tree nodes. They are independent of the
        /// LoadDataType numbers (site groups are "3" here but 2 in the enum), so the two must not
        /// be mapped onto each other by value.
        /// </summary>
        public const string MULTISITES_CURRENTSITE_ID = "0";
        public const string MULTISITES_SITESMANAGEMENT_ID = "1";
        public const string MULTISITES_USERGROUPS_ID = "2";
        public const string MULTISITES_SITEGROUPS_ID = "3";

        /// <summary>
        /// Localized display names, read once when the type is first initialized, so a later
        /// language change does not alter them for this process.
        /// </summary>
        public static readonly string MULTISITES_TREE = AssemblyStrings.UserInterface.TreeMultisite;
        public static readonly string MULTISITES_CURRENTSITE = AssemblyStrings.UserInterface.ExplorerCurrentSite;
        public static readonly string MULTISITES_SITESMANAGEMENT = AssemblyStrings.UserInterface.ExplorerSitesManagement;
        public static readonly string MULTISITES_USERGROUPS = AssemblyStrings.UserInterface.ExplorerUserGroups;
        public static readonly string MULTISITES_SITEGROUPS = AssemblyStrings.UserInterface.ExplorerSiteGroups;

        public static bool IsMultisiteTesting = false;

        /// <summary>
        /// Per-class logger; every failure path below logs through it instead of throwing.
        /// </summary>
        private IExtendedLog m_logger = GlobalLogManager.GetClassLogger();

        /// <summary>
        /// Cached current site: null until GetCurrentSite succeeds, replaced by ModifyCurrentSite
        /// on success, and updated in place by the synchronization handler. LoadSiteGroupData,
        /// Synchronize and the MSS handler dereference it without a null check.
        /// </summary>
        private SiteEntity m_currentSite;

        /// <summary>
        /// Source of temporary IDs for entities created locally. Handing out -1, -2, -3 and so on
        /// keeps them apart from loaded IDs, which ValidateIds expects to be non-negative. The
        /// counter is never reset, not even by a reload.
        /// </summary>
        private int m_nextId = -1;

        /// <summary>
        /// Each list holds MultiSiteDelta wrappers of one payload type, and lookups and queries
        /// skip entries that are not IsCurrent. Entries whose Operation is Create are removed
        /// outright when deleted, while other entries are marked with Delete so the removal is
        /// included in the next save.
        /// </summary>
        private List<MultiSiteDelta> m_sites = new List<MultiSiteDelta>();
        private List<MultiSiteDelta> m_siteGroups = new List<MultiSiteDelta>();
        private List<MultiSiteDelta> m_globalGroups = new List<MultiSiteDelta>();
        private List<MultiSiteDelta> m_globalUsers = new List<MultiSiteDelta>();
        private List<MultiSiteDelta> m_globalGroup2globalUsersMembership = new List<MultiSiteDelta>();
        private List<MultiSiteDelta> m_globalGroup2siteGroupMembership = new List<MultiSiteDelta>();

        /// <summary>
        /// Only creates the empty tree; Initialize must be called to fill it and to subscribe to
        /// MSS synchronization notifications.
        /// </summary>
        public MultiSitesManager()
        {
            CreateTree(MULTISITES_TREE);
        }

        /// <summary>
        /// Rebuilds the tree, notifies Tree listeners and subscribes to synchronization. Removing
        /// the handler before adding it keeps exactly one subscription even when Initialize runs
        /// again, as it does after a join or leave in ModifyCurrentSite. Removing a delegate that
        /// was never added does nothing.
        /// </summary>
        public void Initialize()
        {
            LoadTree();
            FireDataInitialized(LoadDataType.Tree);
            BusinessServicesSubscriber.Instance.MssDataSynchronizedEvent -= new BusinessServicesSubscriber.MssDataSynchronizedEventHandler(BusinessService_MssDataSynchronized);
            BusinessServicesSubscriber.Instance.MssDataSynchronizedEvent += new BusinessServicesSubscriber.MssDataSynchronizedEventHandler(BusinessService_MssDataSynchronized);
        }

        /// <summary>
        /// Stores the sync result on the cached current site before forwarding it, so
        /// MssDataSynchronized listeners already see the new LastSync and SyncError. m_currentSite
        /// is set by then because Initialize builds the tree through GetCurrentSite before
        /// subscribing.
        /// </summary>
        private void BusinessService_MssDataSynchronized(DateTime when, bool changesApplied, MultiSiteError error)
        {
            m_currentSite.MultiSiteMembership.SyncError = error;
            m_currentSite.MultiSiteMembership.LastSync = when;
            FireMssDataSynchronized(when, changesApplied, error);
        }

        /// <summary>
        /// Re-raised form of the business-service notification, with the same arguments, fired
        /// after the cached site has been updated.
        /// </summary>
        public event BusinessServicesSubscriber.MssDataSynchronizedEventHandler MssDataSynchronized;

        /// <summary>
        /// A throwing subscriber is logged and does not reach the service callback. As with any
        /// multicast delegate, subscribers after the failing one are not called for that
        /// notification.
        /// </summary>
        private void FireMssDataSynchronized(DateTime when, bool changesApplied, MultiSiteError error)
        {
            if (MssDataSynchronized != null)
            {
                try
                {
                    MssDataSynchronized(when, changesApplied, error);
                }
                catch (Exception ex)
                {
                    m_logger.Error(string.Format("Cannot complete notification of MSS data synchronization in Multisite manager."), ex);
                }
            }
        }

        /// <summary>
        /// Wraps the event so a failing handler cannot abort the caller. For example,
        /// ModifyCurrentSite still reloads site groups after a CurrentSite handler throws. The
        /// exception is logged together with the load type.
        /// </summary>
        private void FireDataInitialized(LoadDataType type)
        {
            if (DataInitialized != null)
            {
                try
                {
                    DataInitialized(this, new MultiSiteDataEventArgs(type));
                }
                catch (Exception ex)
                {
                    m_logger.Error(string.Format("Cannot complete notification of data change ({0}) in Multisite manager.", type), ex);
                }
            }
        }

        /// <summary>
        /// Same guard as above; the entity's ToString() goes into the log message when a handler
        /// throws.
        /// </summary>
        private void FireEntityChanged(object entity)
        {
            if (EntityChanged != null)
            {
                try
                {
                    EntityChanged(entity);
                }
                catch (Exception ex)
                {
                    m_logger.Error(string.Format("Cannot complete notification of entity change ({0}) in Multisite manager.", entity), ex);
                }
            }
        }

        /// <summary>
        /// Builds "name (remoting address)" from the main-site row, for example a site named Hub
        /// gives "Hub (" + address + ")". The result stays empty when no main site row exists, and
        /// also when the lookup throws, in which case the exception is published to the UI instead
        /// of rethrown.
        /// </summary>
        public string GetMasterSiteNameAndIP()
        {
            string masterSiteAndIp = string.Empty;
            try
            {
                Video.Data.TypedDataSet.SitesTwoDS.sites2Row row = VulcanSdkDalManager.Instance.GetMainSite();
                if (row != null)
                {
                    masterSiteAndIp = (row.site_name + " (" + row.RemotingAddress + ")");
                }

            }
            catch (Exception ex)
            {
                Syravex.VideoSolutions.ControlCenter.Shared.UIExceptionManager.PublishNow(this, ex, ex.Message);
            }
            return masterSiteAndIp;
        }

        /// <summary>
        /// Returns the cached site unless a reload is forced or nothing is cached yet. Service
        /// exceptions are published and swallowed. A failed forced reload therefore returns the old
        /// cached value, and an exception is thrown only when no site has ever been obtained,
        /// whether because the service was unavailable or because the call failed.
        /// </summary>
        public SiteEntity GetCurrentSite(bool forceReload)
        {
            if (forceReload || m_currentSite == null)
            {
                try
                {
                    IMultisiteManagement service = ServiceFactory.GetService(typeof(IMultisiteManagement), "BusinessLogicService", Syravex.VideoSolutions.ControlCenter.Shared.NextivaSDKConnector.NextivaSite) as IMultisiteManagement;

                    if (service != null)
                    {
                        m_currentSite = service.GetCurrentSite();
                        // Only an exactly empty Country is defaulted to the display name of the
                        // machine's current region; a null Country is left as is.
                        if (m_currentSite.Premises.Country == string.Empty)
                        {
                            m_currentSite.Premises.Country = System.Globalization.RegionInfo.CurrentRegion.DisplayName;
                        }
                        // Fired on every successful fetch, including the forced reloads made by
                        // ModifyCurrentSite and Synchronize.
                        FireDataInitialized(LoadDataType.CurrentSite);
                    }
                }
                catch (Exception ex)
                {
                    Syravex.VideoSolutions.ControlCenter.Shared.UIExceptionManager.PublishNow(this, ex);
                }

                if (m_currentSite == null)
                {
                    throw new Exception("Current site cannot be determined (not found in database).");
                }
            }

            return m_currentSite;
        }

        /// <summary>
        /// Applies the desired membership first (join or leave), then saves the site's other
        /// fields, then refreshes local state. It returns ServiceNotAvailable when the service
        /// cannot be resolved, the first service error otherwise, and None on success.
        /// </summary>
        public MultiSiteError ModifyCurrentSite(SiteEntity site)
        {
            MultiSiteError error = MultiSiteError.ServiceNotAvailable;

            // The plain passkey is captured before it is blanked below, so the caller's object
            // gets it back at the end whatever the outcome.
            string passkey = (site != null && site.MultiSiteMembership != null) ? site.MultiSiteMembership.Passkey : null;

            try
            {

                IMultisiteManagement service = ServiceFactory.GetService(typeof(IMultisiteManagement), "BusinessLogicService", Syravex.VideoSolutions.ControlCenter.Shared.NextivaSDKConnector.NextivaSite) as IMultisiteManagement;

                if (service != null)
                {
                    bool wasNotMember = false;
                    bool becameNotMemberThroughThisAction = false;

                    // Only the encrypted passkey is present on the site when it is passed to the
                    // join and update calls, because the plain value is cleared first.
                    site.MultiSiteMembership.EncryptedPasskey = BusinessLogicDalManager.Instance.EncryptString(site.MultiSiteMembership.Passkey);
                    site.MultiSiteMembership.Passkey = string.Empty;

                    // IsMember is the requested state and IsMemberEffective the state in force.
                    // For example, IsMember true with IsMemberEffective false calls JoinMultiSite,
                    // the reverse calls LeaveMultiSite, and equal values skip straight to the
                    // update.
                    bool actCalled = site.MultiSiteMembership.IsMember != site.MultiSiteMembership.IsMemberEffective;
                    if (actCalled)
                    {
                        if (site.MultiSiteMembership.IsMember)
                        {
                            error = service.JoinMultiSite(site);
                            // Set only after the join call returns, whatever its error. The later
                            // branches read it only when error is None.
                            wasNotMember = true;
                        }
                        else
                        {
                            error = service.LeaveMultiSite();
                            becameNotMemberThroughThisAction = true;
                        }
                    }
                    else
                    {
                        error = MultiSiteError.None;
                    }

                    if (error == MultiSiteError.None)
                    {
                        // After a join, or on a plain update, a VMSiteId of -1 is replaced with
                        // the value from a fresh read of the current site. That read also replaces
                        // the cache and fires CurrentSite; it is skipped after leaving.
                        if (!becameNotMemberThroughThisAction && site.VMSiteId == -1)
                        {
                            SiteEntity currentSite = GetCurrentSite(true);

                            site.VMSiteId = currentSite.VMSiteId;
                        }

                        // Runs only when the join or leave succeeded or was not needed, so a
                        // failed join never saves the other fields.
                        error = service.UpdateCurrentSite(site);
                    }

                    if (error == MultiSiteError.None)
                    {
                        // The caller's object becomes the cache, and its effective membership now
                        // follows the requested one. LoadSiteGroupData below relies on that
                        // because it checks IsMemberEffective.
                        m_currentSite = site;
                        m_currentSite.MultiSiteMembership.IsMemberEffective = m_currentSite.MultiSiteMembership.IsMember;

                        if (actCalled)
                        {
                            // Rebuilds the tree because LoadTree adds the site-management nodes
                            // only while IsMemberEffective is true, which has just changed.
                            Initialize();
                        }

                        FireDataInitialized(LoadDataType.CurrentSite);

                        // Reloads the site-group data after a join and after any save while still
                        // a member. After leaving, IsMember is false and wasNotMember is false, so
                        // nothing loads.
                        if (wasNotMember || site.MultiSiteMembership.IsMember)
                        {
                            LoadSiteGroupData();
                        }

                        // EntityChanged marks only membership transitions; a plain field update
                        // raises DataInitialized alone.
                        if (wasNotMember || becameNotMemberThroughThisAction)
                        {
                            FireEntityChanged(m_currentSite);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_logger.Error("Could not update current site information in Multisite server.", ex);
                // An exception after the service returned None, for example inside
                // LoadSiteGroupData, is reported as CommunicationError. An error the service
                // already returned is kept.
                if (error == MultiSiteError.None)
                {
                    error = MultiSiteError.CommunicationError;
                }
            }

            // Restores the plain passkey on the caller's object on every path, including failures,
            // so the caller's form still shows it.
            if (passkey != null)
            {
                site.MultiSiteMembership.Passkey = passkey;
            }
            return error;
        }

        /// <summary>
        /// Requires a cached current site. It asks the service to synchronize only when membership
        /// is effective and returns NotAMember otherwise. The local lists are not reloaded here;
        /// listeners are only notified.
        /// </summary>
        public MultiSiteError Synchronize()
        {
            MultiSiteError error = MultiSiteError.ServiceNotAvailable;
            if (m_currentSite.MultiSiteMembership.IsMemberEffective)
            {
                m_logger.Info("Synchronizing the MSS data.");

                IMultisiteManagement service = ServiceFactory.GetService(typeof(IMultisiteManagement), "BusinessLogicService", Syravex.VideoSolutions.ControlCenter.Shared.NextivaSDKConnector.NextivaSite) as IMultisiteManagement;

                if (service != null)
                {
                    error = service.SynchronizeMultiSiteData();
                }

                if (error == MultiSiteError.None)
                {
                    // MSSSync would only fire if anything changed (site itself, user groups, site groups)
                    FireDataInitialized(LoadDataType.CurrentSite);
                    // Every data kind is announced because the synchronization may have changed
                    // any of them, and the cached site is also passed to EntityChanged.
                    FireDataInitialized(LoadDataType.SiteGroups);
                    FireDataInitialized(LoadDataType.UserGroups);
                    FireEntityChanged(m_currentSite);

                }
                else if (error == MultiSiteError.MasterSiteEntryNotFound && m_currentSite.MultiSiteMembership.IsMember)
                {
                    GetCurrentSite(true);
                }
            }
            else
            {
                m_logger.Warn("Can't synchronize a Multisite server since we have not joined one. Ignored.");
                error = MultiSiteError.NotAMember;
            }
            return error;
        }

        /// <summary>
        /// Linear scan of current group-user links; true when one links exactly this group Id and
        /// this user Id.
        /// </summary>
        public bool IsChildOf(GlobalUserEntity user, GlobalGroupEntity group)
        {
            foreach (MultiSiteDelta multiSiteDelta in m_globalGroup2globalUsersMembership)
            {
                if (multiSiteDelta.IsCurrent)
                {
                    GlobalGroupGlobalUserMembership membership = multiSiteDelta.Data as GlobalGroupGlobalUserMembership;
                    if (membership != null)
                    {
                        if (membership.GlobalGroupId == group.Id && membership.GlobalUserId == user.Id)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// New groups get the first free generated name and a negative temporary ID, and become
        /// top-level when parentGroup is null. Only the new delta is added; nothing reaches the
        /// service before SaveSiteGroupDeltas.
        /// </summary>
        public SiteGroupEntity CreateSiteGroup(SiteGroupEntity parentGroup)
        {
            string name = GenerateUniqueSiteGroupName();
            SiteGroupEntity newSiteGroup = new SiteGroupEntity(GetNextTemporaryId(), name);
            if (parentGroup != null)
            {
                newSiteGroup.ParentSiteGroupId = parentGroup.Id;
            }
            MultiSiteDelta multiSiteDelta = new MultiSiteDelta(newSiteGroup, true);
            m_siteGroups.Add(multiSiteDelta);

            return newSiteGroup;
        }

        /// <summary>
        /// Adds a new global group with a generated unique name and a temporary negative ID; no
        /// site-group link is created here.
        /// </summary>
        public GlobalGroupEntity CreateGlobalGroup()
        {
            string name = GenerateUniqueGlobalGroupName();
            GlobalGroupEntity newGlobalGroup = new GlobalGroupEntity(GetNextTemporaryId(), name, false);
            MultiSiteDelta multiSiteDelta = new MultiSiteDelta(newGlobalGroup, true);
            m_globalGroups.Add(multiSiteDelta);

            return newGlobalGroup;
        }

        /// <summary>
        /// Adds the user and, when a parent is given, a link from that group to the new user's
        /// temporary ID. A null parent leaves the user without any group link.
        /// </summary>
        public GlobalUserEntity CreateGlobalUser(GlobalGroupEntity parentGlobalGroup)
        {
            string name = GenerateUniqueGlobalUserName();
            GlobalUserEntity newGlobalUser = new GlobalUserEntity(GetNextTemporaryId(), name, false);
            MultiSiteDelta multiSiteDelta = new MultiSiteDelta(newGlobalUser, true);
            m_globalUsers.Add(multiSiteDelta);
            if (parentGlobalGroup != null)
            {
                GlobalGroupGlobalUserMembership membership = new GlobalGroupGlobalUserMembership(parentGlobalGroup.Id, newGlobalUser.Id);
                MultiSiteDelta multiSiteDeltaMembership = new MultiSiteDelta(membership, true);
                m_globalGroup2globalUsersMembership.Add(multiSiteDeltaMembership);
            }

            return newGlobalUser;
        }

        /// <summary>
        /// Adds a link to one more group without touching existing links. An existing deleted link
        /// to that group is revived rather than duplicated.
        /// </summary>
        public void Copy(GlobalUserEntity user, GlobalGroupEntity parentGroup)
        {
            this.AddGroup2UserAssociation(parentGroup, user);
            
        }

        /// <summary>
        /// Records the edited entity on its delta and notifies listeners. An unknown or non-current
        /// Id is only logged, so callers get no failure signal.
        /// </summary>
        public void Modify(SiteGroupEntity siteGroup)
        {
            MultiSiteDelta mdSiteGroup = FindSiteGroup(siteGroup.Id);
            if (mdSiteGroup != null)
            {
                mdSiteGroup.Update(siteGroup);
                FireEntityChanged(siteGroup);
            }
            else
            {
                m_logger.Error("Cannot find SiteGroup with Id: " + siteGroup.Id);
            }
        }

        /// <summary>
        /// Makes the site group's links exactly match globalGroupIds in two passes. For example,
        /// links {5,7} with list {7,9} drop 5, keep 7 and add 9. Listeners are notified once at the
        /// end.
        /// </summary>
        public void ModifyGlobalGroupAssociations(SiteGroupEntity siteGroup, List<int> globalGroupIds)
        {
            // Remove all associations we have that are not in the list of global groups
            for (int i = 0; i < m_globalGroup2siteGroupMembership.Count; i++)
            {
                MultiSiteDelta mdAssociation = m_globalGroup2siteGroupMembership[i];
                if (mdAssociation.IsCurrent)
                {
                    SiteGroupGlobalGroupMembership association = mdAssociation.Data as SiteGroupGlobalGroupMembership;
                    if (association.SiteGroupId == siteGroup.Id)
                    {
                        bool assocFound = false;
                        foreach (int globalGroupId in globalGroupIds)
                        {
                            if (globalGroupId == association.ChildUserGroupId)
                            {
                                assocFound = true;
                                break;
                            }
                        }
                        if (!assocFound)
                        {
                            // Unsaved links (Operation Create) leave the list entirely, since
                            // there is nothing to remove on the service. Other links are marked
                            // with Delete so the next save sends the removal.
                            if (mdAssociation.Operation == DataModification.Create)
                            {
                                m_globalGroup2siteGroupMembership.RemoveAt(i);
                                // RemoveAt shifts the next entry into slot i, so the index is
                                // stepped back to avoid skipping it.
                                i--;
                            }
                            else
                            {
                                mdAssociation.Delete();
                            }
                        }
                    }
                }
            }

            // Add associations we didn't have that are in the list
            foreach (int globalGroupId in globalGroupIds)
            {
                // This pass also looks at deleted entries. A matching link marked Delete is Reset
                // and reused, so re-adding a link removed in the same session does not create a
                // second entry for the same pair.
                bool associationFound = false;
                foreach (MultiSiteDelta mdAssociation in m_globalGroup2siteGroupMembership)
                {
                    SiteGroupGlobalGroupMembership association = mdAssociation.Data as SiteGroupGlobalGroupMembership;
                    if (association.SiteGroupId == siteGroup.Id && association.ChildUserGroupId == globalGroupId)
                    {
                        associationFound = true;
                        if (mdAssociation.Operation == DataModification.Delete)
                        {
                            mdAssociation.Reset();
                            break;
                        }
                    }
                }
                // A new link is created only when no entry for the pair exists at all, deleted or
                // not.
                if (!associationFound)
                {
                    SiteGroupGlobalGroupMembership association = new SiteGroupGlobalGroupMembership(siteGroup.Id, globalGroupId);
                    MultiSiteDelta mdAssociation = new MultiSiteDelta(association, true);
                    m_globalGroup2siteGroupMembership.Add(mdAssociation);
                }
            }

            FireEntityChanged(siteGroup);
        }

        /// <summary>
        /// Same flow as the site-group overload: record the edit on the matching current delta, or
        /// log when there is none.
        /// </summary>
        public void Modify(GlobalGroupEntity globalGroup)
        {
            MultiSiteDelta mdGlobalGroup = FindGlobalGroup(globalGroup.Id);
            if (mdGlobalGroup != null)
            {
                mdGlobalGroup.Update(globalGroup);
                FireEntityChanged(globalGroup);
            }
            else
            {
                m_logger.Error("Cannot find GlobalUser with Id: " + globalGroup.Id);
            }
        }

        /// <summary>
        /// Same flow for users, matched by Id among current entries only.
        /// </summary>
        public void Modify(GlobalUserEntity globalUser)
        {
            MultiSiteDelta mdGlobalUser = FindGlobalUser(globalUser.Id);
            if (mdGlobalUser != null)
            {
                mdGlobalUser.Update(globalUser);
                FireEntityChanged(globalUser);
            }
            else
            {
                m_logger.Error("Cannot find GlobalUser with Id: " + globalUser.Id);
            }
        }

        /// <summary>
        /// Refuses when the group or any descendant holds a current site. Otherwise DeleteSiteGroup
        /// marks the whole subtree and its links, and the Ignore entries it produced for unsaved
        /// groups are purged here. Purging waits until then because DeleteSiteGroup walks
        /// m_siteGroups with foreach, which would fail if the list changed during the walk.
        /// </summary>
        public bool Delete(SiteGroupEntity siteGroup)
        {
            if (DoesSiteGroupContainsASite(siteGroup.Id))
            {
                m_logger.Warn(string.Format("Cannot delete group '{0}' (#{1}) because it (or a child groups) contains a site.", siteGroup.Name, siteGroup.Id));
                return false;
            }

            // The result is false when the group or any descendant could not be found among
            // current entries.
            bool deletionOk = DeleteSiteGroup(siteGroup.Id);

            // Entries left with Operation Ignore are exactly the groups created and deleted in
            // this session; dropping them keeps them out of the next save.
            for (int i = 0; i < m_siteGroups.Count; i++)
            {
                MultiSiteDelta mdSiteGroup = m_siteGroups[i];
                if (mdSiteGroup.Operation == DataModification.Ignore)
                {
                    m_siteGroups.RemoveAt(i);
                    i--;
                }
            }
            return deletionOk;
        }

        /// <summary>
        /// Sites are matched by Guid among current entries and always marked with Delete, never
        /// removed; false means no current entry had that Guid.
        /// </summary>
        public bool Delete(BasicSiteEntity siteToDelete)
        {
            bool deletionOk = false;
            MultiSiteDelta mdSite = FindSite(siteToDelete.Guid);
            if (mdSite != null)
            {
                mdSite.Delete();
                deletionOk = true;
            }
            return deletionOk;
        }

        /// <summary>
        /// Refuses while any current user link points to the group. Otherwise it removes or marks
        /// the group and then every current site-group link pointing to it, and always returns true
        /// after that check, even when the Id was not found.
        /// </summary>
        public bool Delete(GlobalGroupEntity group)
        {
            if (DoesGlobalGroupContainsAUser(group.Id))
            {
                m_logger.Warn(string.Format("Cannot delete group '{0}' (#{1}) because it contains at least one user", group.Name, group.Id));
                return false;
            }

            for (int i = 0; i < m_globalGroups.Count; i++)
            {
                MultiSiteDelta mdGlobalGroup = m_globalGroups[i];
                if (mdGlobalGroup.IsCurrent)
                {
                    GlobalGroupEntity globalGroup = mdGlobalGroup.Data as GlobalGroupEntity;
                    if (globalGroup.Id == group.Id)
                    {
                        // An unsaved group is simply dropped. The loop exits right after, so the
                        // stepped-back index is not used again.
                        if (mdGlobalGroup.Operation == DataModification.Create)
                        {
                            m_globalGroups.RemoveAt(i);
                            i--;
                            break;
                        }
                        else
                        {
                            mdGlobalGroup.Delete();
                        }
                        break;
                    }
                }
            }
            // Site-group links to the deleted group are cleaned up the same way, so no saved link
            // points to a group marked for deletion.
            for (int i = 0; i < m_globalGroup2siteGroupMembership.Count; i++)
            {
                MultiSiteDelta mdMembership = m_globalGroup2siteGroupMembership[i];
                if (mdMembership.IsCurrent)
                {
                    SiteGroupGlobalGroupMembership membership = mdMembership.Data as SiteGroupGlobalGroupMembership;
                    if (membership != null && membership.ChildUserGroupId == group.Id)
                    {
                        if (mdMembership.Operation == DataModification.Create)
                        {
                            m_globalGroup2siteGroupMembership.RemoveAt(i);
                            i--;
                        }
                        else
                        {
                            mdMembership.Delete();
                        }
                    }
                }
            }

            FireEntityChanged(group);

            return true;
        }

        /// <summary>
        /// Removes one group-user link, then removes or marks the user when no other current link
        /// remains. For example, a user in A and B removed from A keeps the user, and a later
        /// removal from B also deletes the user. The last administrator pairing is refused.
        /// </summary>
        public bool Delete(GlobalUserEntity user, GlobalGroupEntity group)
        {

            if ((user.IsAdministratorUser && group.IsAdministratorGroup))
            {
                return false;
            }
            
            // Count the number of references to this user in the different groups
            int nbUserToGroupLinksToKeepOnUser = 0;
            for (int i = 0; i < m_globalGroup2globalUsersMembership.Count; i++)
            {
                MultiSiteDelta mdGlobalGroupGlobalUserMembership = m_globalGroup2globalUsersMembership[i];
                if (mdGlobalGroupGlobalUserMembership.IsCurrent)
                {
                    GlobalGroupGlobalUserMembership globalGroupGlobalUserMembership = mdGlobalGroupGlobalUserMembership.Data as GlobalGroupGlobalUserMembership;
                    if (globalGroupGlobalUserMembership != null)
                    {
                        if (globalGroupGlobalUserMembership.GlobalUserId == user.Id)
                        {
                            if (globalGroupGlobalUserMembership.GlobalGroupId == group.Id)
                            {
                                // Within the same pass the matching link is removed or marked,
                                // while links to other groups are counted.
                                if (mdGlobalGroupGlobalUserMembership.Operation == DataModification.Create)
                                {
                                    m_globalGroup2globalUsersMembership.RemoveAt(i);
                                    i--;
                                }
                                else
                                {
                                    mdGlobalGroupGlobalUserMembership.Delete();
                                }
                            }
                            else
                            {
                                // Counts only current links to other groups, so links already
                                // marked deleted do not keep the user alive.
                                nbUserToGroupLinksToKeepOnUser++;
                            }
                        }
                    }
                }
            }
            // Delete the user if it's not referenced anymore
            if (nbUserToGroupLinksToKeepOnUser == 0)
            {
                // Reached only when no other current group still references the user.
                for (int i = 0; i < m_globalUsers.Count; i++)
                {
                    MultiSiteDelta mdGlobalUser = m_globalUsers[i];
                    if (mdGlobalUser.IsCurrent)
                    {
                        GlobalUserEntity globalUser = mdGlobalUser.Data as GlobalUserEntity;
                        if (globalUser != null)
                        {
                            if (globalUser.Id == user.Id)
                            {
                                if (mdGlobalUser.Operation == DataModification.Create)
                                {
                                    m_globalUsers.RemoveAt(i);
                                    break;
                                }
                                else
                                {
                                    mdGlobalUser.Delete();
                                }
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Unlike the global-entity overloads, there is no uniqueness or permission check. When the
        /// Id is not among current entries, nothing changes, not even the entity's Name.
        /// </summary>
        public void Rename(SiteGroupEntity group, string newName)
        {
            MultiSiteDelta mdGroup = FindSiteGroup(group.Id);
            if (mdGroup != null)
            {
                group.Name = newName;
                mdGroup.Update(group);
                FireEntityChanged(group);
            }
        }

        /// <summary>
        /// Returns true whenever CanRename allows the name, even if the group is not found among
        /// current entries and so nothing is recorded.
        /// </summary>
        public bool Rename(GlobalGroupEntity group, string newName)
        {
            if (CanRename(group, newName))
            {
                MultiSiteDelta mdGroup = FindGlobalGroup(group.Id);
                if (mdGroup != null)
                {
                    group.Name = newName;
                    mdGroup.Update(group);
                    FireEntityChanged(group);
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Same flow as the group rename, but on LoginName with CanRename's user rules
        /// (administrator and backslash checks).
        /// </summary>
        public bool Rename(GlobalUserEntity user, string newName)
        {
            if (CanRename(user, newName))
            {
                MultiSiteDelta mdUser = FindGlobalUser(user.Id);
                if (mdUser != null)
                {
                    user.LoginName = newName;
                    mdUser.Update(user);
                    FireEntityChanged(user);
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// There are three cases: a child is re-parented or made top-level, a top-level group gets
        /// a parent, or a top-level group with a null target is logged as no change and returns
        /// false. The hierarchy is not inspected, so callers must keep the target outside the
        /// group's own subtree. ValidateIntegrity on the next load logs any groups no longer
        /// reachable from a root.
        /// </summary>
        public bool Move(SiteGroupEntity siteGroup, SiteGroupEntity parentSiteGroup)
        {
            // Source:
            //   http://en.wikipedia.org/wiki/Adjacency_list

            bool returnValue = true;

            try
            {
                // Update the target group
                if (siteGroup.ParentSiteGroupId != null)
                {
                    // Update the child group;
                    if (parentSiteGroup != null)
                    {
                        // The entity is changed before its delta is looked up.
                        siteGroup.ParentSiteGroupId = parentSiteGroup.Id;
                    }
                    else
                    {
                        siteGroup.ParentSiteGroupId = null;
                    }
                    // When the group is not among current entries, the null delta throws and the
                    // catch below returns false.
                    MultiSiteDelta mdSiteGroup = FindSiteGroup(siteGroup.Id);
                    mdSiteGroup.Update(siteGroup);
                }
                else
                {
                    // Update the orphan group
                    if (siteGroup.ParentSiteGroupId == null && parentSiteGroup != null)
                    {
                        siteGroup.ParentSiteGroupId = parentSiteGroup.Id;
                        MultiSiteDelta mdSiteGroup = FindSiteGroup(siteGroup.Id);
                        mdSiteGroup.Update(siteGroup);
                    }
                    else
                    {
                        m_logger.Error("No change is required to parent of site group #" + siteGroup.Id);
                        returnValue = false;
                    }
                }

            }
            catch
            {
                m_logger.Error("Could not change membership for SiteGroup id: " + siteGroup.Id);
                returnValue = false;
            }

            return returnValue;
        }

        /// <summary>
        /// The site's SiteGroupId is set before the lookup. A null parentSiteGroup throws at once
        /// and lands in the catch, returning false, and an unknown Guid is logged and also returns
        /// false.
        /// </summary>
        public bool Move(BasicSiteEntity site, SiteGroupEntity parentSiteGroup)
        {
            bool returnValue = true;

            try
            {
                site.SiteGroupId = parentSiteGroup.Id;
                MultiSiteDelta mdSite = FindSite(site.Guid);
                if (mdSite != null)
                {
                    mdSite.Update(site);
                }
                else
                {
                    m_logger.Error("Cannot find Site with guid: '" + site.Guid + "' in SiteGroup with id: " + parentSiteGroup.Id);
                    returnValue = false;
                }
            }
            catch
            {
                m_logger.Error("Could not find original membership for Site guid: " + site.Guid);
                returnValue = false;
            }
            return returnValue;
        }


        /// <summary>
        /// Adds the destination link before removing the source, so a failure part way still leaves
        /// the user in at least one group. Neither step raises EntityChanged.
        /// </summary>
        public bool Move(GlobalUserEntity globalUser, GlobalGroupEntity fromGlobalGroup, GlobalGroupEntity toGlobalGroup)
        {
            bool returnValue = true;

            try
            {
                // Avoid a sorce loss when destination already exist
                if (AddGroup2UserAssociation(toGlobalGroup, globalUser))
                {
                    RemoveGroup2UserAssociation(fromGlobalGroup, globalUser);
                }
            }
            catch
            {
                m_logger.Error("Could not move global user: " + globalUser.LoginName);
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// Collects every modified entry in a fixed order: site groups, sites, global groups,
        /// global users, site-group links, then group-user links. They are sent as one batch only
        /// after a successful synchronization. The result is CommunicationError when the service is
        /// missing or throws, and the local lists then keep their pending edits.
        /// </summary>
        public MultiSiteError SaveSiteGroupDeltas()
        {
            MultiSiteError error = MultiSiteError.CommunicationError;

            List<MultiSiteDelta> modifications = new List<MultiSiteDelta>();

            foreach (MultiSiteDelta message in m_siteGroups)
            {
                if (message.IsModified)
                {
                    modifications.Add(message);

                    if (m_logger.IsDebugEnabled)
                    {
                        string parentSiteGroup = (message.Data as SiteGroupEntity).ParentSiteGroupId == null ? "<none>" : (message.Data as SiteGroupEntity).ParentSiteGroupId.Value.ToString();
                        m_logger.Debug(string.Format("Saving {0} group '{1}' (#{2}); parent group #{3}", message.Operation, (message.Data as SiteGroupEntity).Name, (message.Data as SiteGroupEntity).Id, parentSiteGroup));
                    }
                }
            }

            foreach (MultiSiteDelta message in m_sites)
            {
                if (message.IsModified)
                {
                    modifications.Add(message);

                    if (m_logger.IsDebugEnabled)
                    {
                        m_logger.Debug(string.Format("Saving {0} site '{1}' ('{2}'); parent group #{3}", message.Operation, (message.Data as BasicSiteEntity).Name, (message.Data as BasicSiteEntity).Guid, (message.Data as BasicSiteEntity).SiteGroupId));
                    }
                }
            }

            foreach (MultiSiteDelta message in m_globalGroups)
            {
                if (message.IsModified)
                {
                        modifications.Add(message);
                        if (m_logger.IsDebugEnabled)
                        {
                            m_logger.Debug(string.Format("Saving {0} global group '{1}' (#{2})", message.Operation, (message.Data as GlobalGroupEntity).Name, (message.Data as GlobalGroupEntity).Id));
                        }                    
                }
            }

            foreach (MultiSiteDelta message in m_globalUsers)
            {
                if (message.IsModified)
                {
                    modifications.Add(message);
                    if (m_logger.IsDebugEnabled)
                    {
                        m_logger.Debug(string.Format("Saving {0} global users '{1}' (#{2})", message.Operation, (message.Data as GlobalUserEntity).LoginName, (message.Data as GlobalUserEntity).Id));
                    }
                }
            }
            foreach (MultiSiteDelta message in m_globalGroup2siteGroupMembership)
            {
                if (message.IsModified)
                {
                    modifications.Add(message);

                    if (m_logger.IsDebugEnabled)
                    {
                        m_logger.Debug(string.Format("Saving {0} relation site group #{1} to global group #{2}", message.Operation, (message.Data as SiteGroupGlobalGroupMembership).SiteGroupId, (message.Data as SiteGroupGlobalGroupMembership).ChildUserGroupId));
                    }
                }
            }

            foreach (MultiSiteDelta message in m_globalGroup2globalUsersMembership)
            {
                if (message.IsModified)                {
                    modifications.Add(message);

                    if (m_logger.IsDebugEnabled)
                    {
                        m_logger.Debug(string.Format("Saving {0} relation global group #{1} to global user #{2}", message.Operation, (message.Data as GlobalGroupGlobalUserMembership).GlobalGroupId, (message.Data as GlobalGroupGlobalUserMembership).GlobalUserId));
                    }
                }
            }




            // With nothing modified, the service is not contacted at all and the method reports
            // success.
            if (modifications.Count > 0)
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info(string.Format("Saving a total of {0} diffs.", modifications.Count));
                }

                try
                {
                    IMultisiteManagement service = ServiceFactory.GetService(typeof(IMultisiteManagement), "BusinessLogicService", Syravex.VideoSolutions.ControlCenter.Shared.NextivaSDKConnector.NextivaSite) as IMultisiteManagement;

                    if (service != null)
                    {
                        // Synchronizes first and sends the deltas only when that succeeds;
                        // otherwise the synchronization error is returned.
                        error = service.SynchronizeMultiSiteData();
                        if (error == MultiSiteError.None)
                        {
                            error = service.SetMultiSiteDelta(modifications);
                        }
                    }
                }
                catch (Exception ex)
                {
                    m_logger.Error("Exception while calling SaveSiteGroupDeltas.", ex);
                }

                // After a successful save everything is reloaded, which replaces the lists, so
                // saved entries come back with server IDs in place of the temporary negative ones.
                if (error == MultiSiteError.None)
                {
                    // Reload the data now that it's updated. 
                    // When joining a multisite, modifications are saved, retrieved from server, since LoadSiteGroupData calls get site status 
                    // and modifies site's sync status and last tag.
                    LoadSiteGroupData();
                }
            }
            else
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("No diffs to save. Skipped call to MSS.");
                }
                error = MultiSiteError.None;
            }
            return error;
        }

        // Simple approach that just reloads ALL the data
        public MultiSiteError LoadSiteGroupData()
        {
            MultiSiteError error = MultiSiteError.ServiceNotAvailable;

            if (m_currentSite.MultiSiteMembership.IsMemberEffective)
            {
                IMultisiteManagement service = ServiceFactory.GetService(typeof(IMultisiteManagement), "BusinessLogicService", Syravex.VideoSolutions.ControlCenter.Shared.NextivaSDKConnector.NextivaSite) as IMultisiteManagement;

                if (service != null)
                {

                    List<MultiSiteDelta> data = service.GetMultiSiteData();

                    m_sites = new List<MultiSiteDelta>();
                    m_siteGroups = new List<MultiSiteDelta>();
                    m_globalGroups = new List<MultiSiteDelta>();
                    m_globalUsers = new List<MultiSiteDelta>();
                    m_globalGroup2globalUsersMembership = new List<MultiSiteDelta>();
                    m_globalGroup2siteGroupMembership = new List<MultiSiteDelta>();

                    if (data != null)
                    {
                        // Get the sites status, it adjust the LastSyncTime
                        // We do not call Transact_SetMSSDelta - Sites which update their sync time are NOT the master site.
                        Dictionary<string, long> sitesStatus;

                        // When the status call fails, the sites keep the LastSyncTime the data
                        // call returned.
                        if (service.GetSitesStatus(out sitesStatus) == MultiSiteError.None)
                        {
                            AdjustSitesStatus(data, sitesStatus);
                        }

                        // Separate the data by type
                        Populate(data);

                        // Not fatal, log any data integrity defaults
                        try
                        {
                            // Checks only log problems; an exception inside them, such as a
                            // duplicate site-group Id, is caught below so loading still completes.
                            ValidateIntegrity();
                            ValidateIds();
                        }
                        catch (Exception ex)
                        {
                            m_logger.Error("Cannot validate multisite data integrity.", ex);
                        }
                    }

                    // Listeners are told about both site groups and user groups because the reload
                    // replaced every list at once.
                    FireDataInitialized(LoadDataType.SiteGroups);
                    FireDataInitialized(LoadDataType.UserGroups);
                    
                    error = MultiSiteError.None;
                }
            }
            else
            {
                m_logger.Warn("Can't load Multisite server data since we have not joined one. Ignored.");
                error = MultiSiteError.NotAMember;
            }
            return error;
        }

        /// <summary>
        /// Routes each delta into its list by payload type and Resets it so loaded entries start
        /// unmodified. Anything of another type is logged and dropped, with the MultiSiteDelta's
        /// own type name in the message rather than the payload's.
        /// </summary>
        private void Populate(List<Business.Services.Common.MultiSiteDelta> data)
        {
            foreach (MultiSiteDelta message in data)
            {
                if (message.Data is SiteGroupEntity)
                {
                    message.Reset();
                    m_siteGroups.Add(message);
                }
                else if (message.Data is BasicSiteEntity)
                {
                    // A site without a group is only logged; it is still added, and
                    // ValidateIntegrity reports it again.
                    if ((message.Data as BasicSiteEntity).SiteGroupId == null)
                    {
                        string strError = "Every site must belong to a group. That one doesn't: " + (message.Data as BasicSiteEntity).Name;
                        m_logger.Error(strError);
                    }
                    message.Reset();
                    m_sites.Add(message);
                }
                else if (message.Data is GlobalGroupEntity)
                {
                    message.Reset();
                    m_globalGroups.Add(message);
                }
                else if (message.Data is GlobalUserEntity)
                {
                    message.Reset();
                    m_globalUsers.Add(message);
                }
                else if (message.Data is GlobalGroupGlobalUserMembership)
                {
                    message.Reset();
                    m_globalGroup2globalUsersMembership.Add(message);
                }
                else if (message.Data is SiteGroupGlobalGroupMembership)
                {
                    message.Reset();
                    m_globalGroup2siteGroupMembership.Add(message);
                }
                else
                {
                    m_logger.Error(string.Format("An object of unexpected type '{0}' from Multisite server was discarded", message.GetType().Name));
                }
            }

            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info(string.Format("We loaded {0} SiteGroups, {1} Sites, {2} GlobalGroup(s), {3} GlobalUser(s), {4} GlobalGroup <-> GlobalUser, {5} GlobalGroup <-> SiteGroup from Multisite server.",  m_siteGroups.Count, m_sites.Count, m_globalGroups.Count, m_globalUsers.Count, m_globalGroup2globalUsersMembership.Count, m_globalGroup2siteGroupMembership.Count));
            }

        }

        // The server doesn't return the sync status of all sites. We need to adjust the sync status for each site.
        private void AdjustSitesStatus(List<MultiSiteDelta> data, Dictionary<string, long> sitesStatus)
        {
            foreach (var t in data)
            {
                if (t.Data is BasicSiteEntity && sitesStatus.ContainsKey(((BasicSiteEntity) t.Data).Guid))
                {
                    ((BasicSiteEntity) t.Data).LastSyncTime = sitesStatus[((BasicSiteEntity) t.Data).Guid];
                }
            }
        }

        /// <summary>
        /// Finds site groups not reachable from a top-level group by growing the reachable set one
        /// layer per pass until a pass adds nothing. For example, with root A, B under A, C under B
        /// and D under a missing X, D is reported. With no top-level group, every group is
        /// reported. Dictionary.Add throws on a duplicate Id, which LoadSiteGroupData catches.
        /// </summary>
        private void ValidateIntegrity()
        {
            Dictionary<int, SiteGroupEntity> siteGroups = new Dictionary<int, SiteGroupEntity>(m_siteGroups.Count);

            // Copy all the sites in an temporary array
            List<MultiSiteDelta> unconnectedSiteGroups = new List<MultiSiteDelta>(m_siteGroups);

            // Remove all orphan/root sites and put them in the final "valid" array
            for (int i = 0; i < unconnectedSiteGroups.Count; i++)
            {
                MultiSiteDelta mdSiteGroup = unconnectedSiteGroups[i];
                if (mdSiteGroup.Data is SiteGroupEntity)
                {
                    SiteGroupEntity siteGroup = mdSiteGroup.Data as SiteGroupEntity;
                    // A null parent marks a root; roots start the reachable set and leave the
                    // unconnected list.
                    if (siteGroup.ParentSiteGroupId == null)
                    {
                        siteGroups.Add(siteGroup.Id, siteGroup);
                        unconnectedSiteGroups.RemoveAt(i);
                        i--;
                    }
                }
            }

            bool stillSomethingLeft = siteGroups.Count > 0;

            // Slowly but surely fill the final array with valid children.
            while (stillSomethingLeft)
            {
                stillSomethingLeft = false;

                for (int i = 0; i < unconnectedSiteGroups.Count; i++)
                {
                    MultiSiteDelta mdSiteGroup = unconnectedSiteGroups[i];
                    if (mdSiteGroup.Data is SiteGroupEntity)
                    {
                        SiteGroupEntity siteGroup = mdSiteGroup.Data as SiteGroupEntity;
                        // Check if the parent exist
                        if (siteGroups.ContainsKey(siteGroup.ParentSiteGroupId.Value))
                        {
                            // The child can be added
                            siteGroups.Add(siteGroup.Id, siteGroup);
                            // Remove it from the temporary array
                            unconnectedSiteGroups.RemoveAt(i);
                            i--;
                            // One attachment is enough to run another pass, since a newly
                            // reachable group may be the parent of entries already passed over in
                            // this pass.
                            stillSomethingLeft = true;
                        }
                    }
                }
            }

            if (unconnectedSiteGroups.Count > 0)
            {
                string strErrors = string.Format("Multisite data integrity break; {0} site groups are not part of the hierarchy:{1}\t", unconnectedSiteGroups.Count, Environment.NewLine);
                foreach (MultiSiteDelta mdSiteGroup in unconnectedSiteGroups)
                {
                    SiteGroupEntity siteGroup = mdSiteGroup.Data as SiteGroupEntity;
                    strErrors += siteGroup.Name + "(" + siteGroup.Id + "), ";
                }
                m_logger.Error(strErrors);
            }

            // Check for site to site group link integrity
            foreach (MultiSiteDelta mdSite in m_sites)
            {
                BasicSiteEntity site = mdSite.Data as BasicSiteEntity;
                if (site != null)
                {
                    bool foundMatchingSiteGroup = false;
                    foreach (MultiSiteDelta mdSiteGroup in m_siteGroups)
                    {
                        SiteGroupEntity siteGroup = mdSiteGroup.Data as SiteGroupEntity;
                        if (siteGroup != null)
                        {
                            if (site.SiteGroupId != null && site.SiteGroupId == siteGroup.Id)
                            {
                                foundMatchingSiteGroup = true;
                                break;
                            }
                        }
                    }
                    if (!foundMatchingSiteGroup)
                    {
                        m_logger.Error(string.Format("The site '{0}' does not belong to a valid site group ({1})", site.Name, (site.SiteGroupId != null ? site.SiteGroupId.Value.ToString() : "<null>")));
                    }
                }
            }

            // Check for global group to site group link duplicates
            foreach (MultiSiteDelta mdSiteGroupGlobalGroupMembership1 in m_globalGroup2siteGroupMembership)
            {
                foreach (MultiSiteDelta mdSiteGroupGlobalGroupMembership2 in m_globalGroup2siteGroupMembership)
                {
                    if ((mdSiteGroupGlobalGroupMembership1 != mdSiteGroupGlobalGroupMembership2))
                    {
                        SiteGroupGlobalGroupMembership siteGroupGlobalGroupMembership1 = mdSiteGroupGlobalGroupMembership1.Data as SiteGroupGlobalGroupMembership;
                        SiteGroupGlobalGroupMembership siteGroupGlobalGroupMembership2 = mdSiteGroupGlobalGroupMembership2.Data as SiteGroupGlobalGroupMembership;
                        if (siteGroupGlobalGroupMembership1.SiteGroupId == siteGroupGlobalGroupMembership2.SiteGroupId && siteGroupGlobalGroupMembership1.ChildUserGroupId == siteGroupGlobalGroupMembership2.ChildUserGroupId)
                        {
                            m_logger.Error(string.Format("Duplicate relation for 'site group ({0}) <-> global group ({1})'", siteGroupGlobalGroupMembership1.SiteGroupId, siteGroupGlobalGroupMembership1.ChildUserGroupId));
                        }
                    }
                }
            }

            // Check for global user to global group link duplicates
            foreach (MultiSiteDelta mdGlobalGroupGlobalUserMembership1 in m_globalGroup2globalUsersMembership)
            {
                foreach (MultiSiteDelta mdGlobalGroupGlobalUserMembership2 in m_globalGroup2globalUsersMembership)
                {
                    if ((mdGlobalGroupGlobalUserMembership1 != mdGlobalGroupGlobalUserMembership2))
                    {
                        GlobalGroupGlobalUserMembership globalGroupGlobalUserMembership1 = mdGlobalGroupGlobalUserMembership1.Data as GlobalGroupGlobalUserMembership;
                        GlobalGroupGlobalUserMembership globalGroupGlobalUserMembership2 = mdGlobalGroupGlobalUserMembership2.Data as GlobalGroupGlobalUserMembership;
                        if (globalGroupGlobalUserMembership1.GlobalGroupId == globalGroupGlobalUserMembership2.GlobalGroupId && globalGroupGlobalUserMembership1.GlobalUserId == globalGroupGlobalUserMembership2.GlobalUserId)
                        {
                            m_logger.Error(string.Format("Duplicate relation for 'global user ({0}) <-> global group ({1})'", globalGroupGlobalUserMembership1.GlobalGroupId, globalGroupGlobalUserMembership1.GlobalUserId));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loaded IDs must not be negative, since negative IDs are the range GetNextTemporaryId
        /// uses for local creations. For nullable fields, the lifted &lt; comparison is false when
        /// the value is null.
        /// </summary>
        private void ValidateIds()
        {
            // Check for negative values
            foreach (MultiSiteDelta mdSite in m_sites)
            {
                BasicSiteEntity site = mdSite.Data as BasicSiteEntity;
                if (site != null)
                {
                    if (site.SiteGroupId < 0 && site.SiteGroupId != null)
                    {
                        m_logger.Error(string.Format("A site's ('{0}') site group ID (#{1}) cannot be negative at loading", site.Name, site.SiteGroupId));
                    }
                }
            }
            foreach (MultiSiteDelta mdSiteGroup in m_siteGroups)
            {
                SiteGroupEntity siteGroup = mdSiteGroup.Data as SiteGroupEntity;
                if (siteGroup != null)
                {
                    if ((siteGroup.Id < 0) || (siteGroup.ParentSiteGroupId < 0 && siteGroup.ParentSiteGroupId != null))
                    {
                        m_logger.Error(string.Format("A site group ('{0}') ID (#{1}) or parent group ID (#{2}) cannot be negative at loading", siteGroup.Name, siteGroup.Id, siteGroup.ParentSiteGroupId));
                    }
                }
            }
            foreach (MultiSiteDelta mdGlobalGroup in m_globalGroups)
            {
                GlobalGroupEntity globalGroup = mdGlobalGroup.Data as GlobalGroupEntity;
                if (globalGroup != null)
                {
                    if (globalGroup.Id < 0)
                    {
                        m_logger.Error(string.Format("A global group ('{0}') ID (#{1}) cannot be negative at loading", globalGroup.Name, globalGroup.Id));
                    }
                }
            }
            foreach (MultiSiteDelta mdGlobalUser in m_globalUsers)
            {
                GlobalUserEntity globalUser = mdGlobalUser.Data as GlobalUserEntity;
                if (globalUser != null)
                {
                    if (globalUser.Id < 0)
                    {
                        m_logger.Error(string.Format("A global user ('{0}') ID (#{1}) cannot be negative at loading", globalUser.LoginName, globalUser.Id));
                    }
                }
            }
            foreach (MultiSiteDelta mdGlobalGroupGlobalUserMembership in m_globalGroup2globalUsersMembership)
            {
                GlobalGroupGlobalUserMembership membership = mdGlobalGroupGlobalUserMembership.Data as GlobalGroupGlobalUserMembership;
                if (membership != null)
                {
                    if (membership.GlobalGroupId < 0 || membership.GlobalUserId < 0)
                    {
                        m_logger.Error(string.Format("A global group ID (#{0}) or global user ID (#{1}) cannot be negative at loading", membership.GlobalGroupId, membership.GlobalUserId));
                    }
                }
            }
            foreach (MultiSiteDelta mdSiteGroupGlobalGroupMembership in m_globalGroup2siteGroupMembership)
            {
                SiteGroupGlobalGroupMembership membership = mdSiteGroupGlobalGroupMembership.Data as SiteGroupGlobalGroupMembership;
                if (membership != null)
                {
                    if (membership.ChildUserGroupId < 0 || membership.SiteGroupId < 0)
                    {
                        m_logger.Error(string.Format("A global group ID (#{0}) or site group ID (#{1}) cannot be negative at loading", membership.ChildUserGroupId, membership.SiteGroupId));
                    }
                }
            }
        }

        /// <summary>
        /// Looks at the first entry for the pair, deleted or not. Only a current entry is changed:
        /// an unsaved one is removed and a saved one is marked with Delete. The result is true
        /// whenever an entry for the pair exists, even one already deleted.
        /// </summary>
        private bool RemoveGroup2UserAssociation(GlobalGroupEntity globalGroup, GlobalUserEntity globalUser)
        {
            bool foundMatchingLink = false;
            for (int i = 0; i < m_globalGroup2globalUsersMembership.Count; i++)
            {
                MultiSiteDelta mdGlobalGroupGlobalUserMembership = m_globalGroup2globalUsersMembership[i];
                GlobalGroupGlobalUserMembership globalGroupGlobalUserMembership = mdGlobalGroupGlobalUserMembership.Data as GlobalGroupGlobalUserMembership;
                if (globalGroupGlobalUserMembership != null)
                {
                    if (globalGroupGlobalUserMembership.GlobalGroupId == globalGroup.Id && globalGroupGlobalUserMembership.GlobalUserId == globalUser.Id)
                    {
                        if (mdGlobalGroupGlobalUserMembership.IsCurrent)
                        {
                            if (mdGlobalGroupGlobalUserMembership.Operation != DataModification.Create)
                            {
                                mdGlobalGroupGlobalUserMembership.Delete();
                            }
                            else
                            {
                                m_globalGroup2globalUsersMembership.RemoveAt(i);
                                i--;
                            }
                        }
                        foundMatchingLink = true;
                        break;
                    }
                }
            }

            return foundMatchingLink;
        }

        /// <summary>
        /// Revives a deleted entry for the pair or adds a new link. Both paths return true, so Move
        /// always goes on to remove the source link.
        /// </summary>
        private bool AddGroup2UserAssociation(GlobalGroupEntity globalGroup, GlobalUserEntity globalUser)
        {

            bool foundMatchingLink = false;
            foreach (MultiSiteDelta mdGlobalGroupGlobalUserMembership in m_globalGroup2globalUsersMembership)
            {
                GlobalGroupGlobalUserMembership globalGroupGlobalUserMembership = mdGlobalGroupGlobalUserMembership.Data as GlobalGroupGlobalUserMembership;
                if (globalGroupGlobalUserMembership != null)
                {
                    if (globalGroupGlobalUserMembership.GlobalGroupId == globalGroup.Id && globalGroupGlobalUserMembership.GlobalUserId == globalUser.Id)
                    {
                        if (!mdGlobalGroupGlobalUserMembership.IsCurrent)
                        {
                            mdGlobalGroupGlobalUserMembership.Reset();
                        }
                        foundMatchingLink = true;
                        break;
                    }
                }
            }

            if (!foundMatchingLink)
            {
                GlobalGroupGlobalUserMembership membership = new GlobalGroupGlobalUserMembership(globalGroup.Id, globalUser.Id);
                m_globalGroup2globalUsersMembership.Add(new MultiSiteDelta(membership, true));
                foundMatchingLink = true;
            }

            return foundMatchingLink;
        }

        /// <summary>
        /// The administrator group can never be renamed. A null name or a name equal to the current
        /// one ignoring case passes without checks. Otherwise the name must not match another
        /// current group ignoring case, so renaming to "OPS" fails while a group "Ops" exists.
        /// </summary>
        public bool CanRename(GlobalGroupEntity group, string newName)
        {
            if (group.IsAdministratorGroup)
            {
                return false;
            }

            if (newName != null && string.Compare(group.Name, newName, true) != 0)
            {
                foreach (MultiSiteDelta mdOtherGlobalGroup in m_globalGroups)
                {
                    if (mdOtherGlobalGroup.IsCurrent)
                    {
                        GlobalGroupEntity otherGlobalGroup = mdOtherGlobalGroup.Data as GlobalGroupEntity;
                        if (otherGlobalGroup != null)
                        {
                            if (otherGlobalGroup.Id != group.Id && string.Compare(otherGlobalGroup.Name, newName, true) == 0)
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Same rules as the group overload, applied to LoginName, plus a rule that the new name
        /// must not contain a backslash.
        /// </summary>
        public bool CanRename(GlobalUserEntity user, string newName)
        {
            if (user.IsAdministratorUser)
            {
                return false;
            }

            if (newName != null && string.Compare(user.LoginName, newName, true) != 0)
            {
                if (newName.Contains("\\"))
                    return false;
                foreach (MultiSiteDelta mdOtherGlobalUser in m_globalUsers)
                {
                    if (mdOtherGlobalUser.IsCurrent)
                    {
                        GlobalUserEntity otherGlobalUser = mdOtherGlobalUser.Data as GlobalUserEntity;
                        if (otherGlobalUser != null)
                        {
                            if (otherGlobalUser.Id != user.Id && string.Compare(otherGlobalUser.LoginName, newName, true) == 0)
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// False for null arguments, and false when unlinking the administrator group from a
        /// top-level site group; every other pairing may be unlinked.
        /// </summary>
        public bool CanUnlink(GlobalGroupEntity globalGroup, SiteGroupEntity siteGroup)
        {
            if (globalGroup == null || siteGroup == null)
            {
                return false;
            }

            if (globalGroup.IsAdministratorGroup)
            {
                if (siteGroup.ParentSiteGroupId == null)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// True only when some other current group with CanChangeMssData still has at least one
        /// current user link. For example, if B holds that right and has one member, A's right may
        /// be removed, and if B has no members it may not.
        /// </summary>
        public bool CanRemoveAdminPermission(GlobalGroupEntity globalGroup)
        {
            foreach (MultiSiteDelta mdOtherGlobalGroup in m_globalGroups)
            {
                if (mdOtherGlobalGroup.IsCurrent)
                {
                    GlobalGroupEntity otherGlobalGroup = mdOtherGlobalGroup.Data as GlobalGroupEntity;
                    if (otherGlobalGroup.Id != globalGroup.Id && otherGlobalGroup.CanChangeMssData)
                    {
                        foreach (MultiSiteDelta mdOtherGlobalGroupGlobalUserMembership in m_globalGroup2globalUsersMembership)
                        {
                            if (mdOtherGlobalGroupGlobalUserMembership.IsCurrent)
                            {
                                GlobalGroupGlobalUserMembership otherGlobalGroupGlobalUserMembership = mdOtherGlobalGroupGlobalUserMembership.Data as GlobalGroupGlobalUserMembership;
                                if (otherGlobalGroupGlobalUserMembership != null)
                                {
                                    if (otherGlobalGroupGlobalUserMembership.GlobalGroupId == otherGlobalGroup.Id)
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Depth-first search: a current site directly in the group answers at once, otherwise each
        /// current child group is searched recursively.
        /// </summary>
        private bool DoesSiteGroupContainsASite(int groupId)
        {
            bool siteFound = false;

            foreach (MultiSiteDelta mdSite in m_sites)
            {
                if (mdSite.IsCurrent)
                {
                    BasicSiteEntity site = mdSite.Data as BasicSiteEntity;
                    if (site.SiteGroupId != null && site.SiteGroupId == groupId)
                    {
                        return true;
                    }
                }
            }

            foreach (MultiSiteDelta mdSiteGroup in m_siteGroups)
            {
                if (mdSiteGroup.IsCurrent)
                {
                    SiteGroupEntity siteGroup = mdSiteGroup.Data as SiteGroupEntity;
                    if (siteGroup != null)
                    {
                        if (siteGroup.ParentSiteGroupId != null && siteGroup.ParentSiteGroupId == groupId)
                        {
                            if (DoesSiteGroupContainsASite(siteGroup.Id))
                            {
                                siteFound = true;
                                break;
                            }
                        }
                    }
                }
            }

            return siteFound;
        }

        /// <summary>
        /// True as soon as any current link references the group Id; the linked user's own state is
        /// not consulted.
        /// </summary>
        private bool DoesGlobalGroupContainsAUser(int groupId)
        {
            bool globalUserFound = false;

            foreach (MultiSiteDelta mdGlobalGroupGlobalUserMembership in m_globalGroup2globalUsersMembership)
            {
                if (mdGlobalGroupGlobalUserMembership.IsCurrent)
                {
                    GlobalGroupGlobalUserMembership membership = mdGlobalGroupGlobalUserMembership.Data as GlobalGroupGlobalUserMembership;
                    if (membership != null)
                    {
                        if (membership.GlobalGroupId == groupId)
                        {
                            globalUserFound = true;
                            break;
                        }
                    }
                }
            }

            return globalUserFound;
        }

        // Do not call this function ouside the Delete(SiteGroupEntity siteGroup)
        private bool DeleteSiteGroup(int siteGroupId)
        {
            bool deletionOk = true;
            MultiSiteDelta mdSiteGroup = FindSiteGroup(siteGroupId);
            if (mdSiteGroup != null)
            {
                foreach (MultiSiteDelta childSiteGroup in m_siteGroups)
                {
                    SiteGroupEntity siteGroup = childSiteGroup.Data as SiteGroupEntity;
                    if (siteGroup.ParentSiteGroupId != null && siteGroup.ParentSiteGroupId == siteGroupId)
                    {
                        deletionOk = DeleteSiteGroup(siteGroup.Id);
                    }
                }
                for (int i = 0; i < m_globalGroup2siteGroupMembership.Count; i++)
                {
                    MultiSiteDelta mdMembership = m_globalGroup2siteGroupMembership[i];
                    SiteGroupGlobalGroupMembership membership = mdMembership.Data as SiteGroupGlobalGroupMembership;
                    if (membership != null && membership.SiteGroupId == siteGroupId && mdMembership.IsCurrent)
                    {
                        if (mdMembership.Operation == DataModification.Create)
                        {
                            m_globalGroup2siteGroupMembership.RemoveAt(i);
                            i--;
                        }
                        else
                        {
                            mdMembership.Delete();
                        }
                    }
                }
                // An unsaved group becomes Ignore instead of being removed, because the caller is
                // still inside the walk; Delete(SiteGroupEntity) purges Ignore entries afterwards.
                if (mdSiteGroup.Operation == DataModification.Create)
                {
                    mdSiteGroup.Ignore();
                }
                else
                {
                    mdSiteGroup.Delete();
                }
            }
            else
            {
                m_logger.Error("Cannot find SiteGroup with Id: " + siteGroupId);
                deletionOk = false;
            }
            return deletionOk;
        }

                
        //-----------------------------------------------------------------
        // Utilities
        //-----------------------------------------------------------------

        private MultiSiteDelta FindSiteGroup(int id)
        {
            foreach (MultiSiteDelta message in m_siteGroups)
            {
                if (message.IsCurrent)
                {
                    SiteGroupEntity siteGroup = message.Data as SiteGroupEntity;
                    if (siteGroup != null)
                    {
                        if (siteGroup.Id == id)
                        {
                            return message;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Same lookup for global groups: first current match or null.
        /// </summary>
        private MultiSiteDelta FindGlobalGroup(int id)
        {
            foreach (MultiSiteDelta message in m_globalGroups)
            {
                if (message.IsCurrent)
                {
                    GlobalGroupEntity globalGroup = message.Data as GlobalGroupEntity;
                    if (globalGroup != null)
                    {
                        if (globalGroup.Id == id)
                        {
                            return message;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Same lookup for global users, used by Modify, Rename and QueryChildUsers.
        /// </summary>
        private MultiSiteDelta FindGlobalUser(int id)
        {
            foreach (MultiSiteDelta message in m_globalUsers)
            {
                if (message.IsCurrent)
                {
                    GlobalUserEntity globalUser = message.Data as GlobalUserEntity;
                    if (globalUser != null)
                    {
                        if (globalUser.Id == id)
                        {
                            return message;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Sites are matched by their Guid string with ordinal equality, among current entries
        /// only.
        /// </summary>
        private MultiSiteDelta FindSite(string guid)
        {
            foreach (MultiSiteDelta message in m_sites)
            {
                if (message.IsCurrent)
                {
                    BasicSiteEntity site = message.Data as BasicSiteEntity;
                    if (site != null)
                    {
                        if (site.Guid == guid)
                        {
                            return message;
                        }
                    }
                }
            }
            return null;
        }

        // For memory management. IDs must be unique only in the delta list, not the official DB.
        private int GetNextTemporaryId()
        {
            // The post-decrement returns the current value and then moves down, so successive
            // calls give -1, -2, -3 and so on.
            return m_nextId--;
        }

        /// <summary>
        /// Current site groups with no parent, in list order.
        /// </summary>
        public List<SiteGroupEntity> QueryTopLevelSiteGroups()
        {
            List<SiteGroupEntity> topLevelSiteGroups = new List<SiteGroupEntity>();

            foreach (MultiSiteDelta message in m_siteGroups)
            {
                if (message.IsCurrent)
                {
                    SiteGroupEntity siteGroup = message.Data as SiteGroupEntity;
                    if (siteGroup != null)
                    {
                        if (siteGroup.ParentSiteGroupId == null)
                        {
                            topLevelSiteGroups.Add(siteGroup);
                        }
                    }
                }
            }

            return topLevelSiteGroups;
        }

        /// <summary>
        /// Collects the direct children, then, when recursive, appends each child's descendants
        /// after all direct children. For example, A with children B and C, and D under B, gives
        /// [B, C, D].
        /// </summary>
        public List<SiteGroupEntity> QueryChildGroups(SiteGroupEntity group, bool recursively)
        {
            List<SiteGroupEntity> childSiteGroups = new List<SiteGroupEntity>();

            foreach (MultiSiteDelta message in m_siteGroups)
            {
                if (message.IsCurrent)
                {
                    SiteGroupEntity siteGroup = message.Data as SiteGroupEntity;
                    if (siteGroup != null)
                    {
                        if (siteGroup.ParentSiteGroupId != null)
                        {
                            if (siteGroup.ParentSiteGroupId.Value == group.Id)
                            {
                                childSiteGroups.Add(siteGroup);
                            }
                        }
                    }
                }
            }

            if (recursively && childSiteGroups.Count > 0)
            {
                List<SiteGroupEntity> childGroupsRecursively = new List<SiteGroupEntity>();
                foreach (SiteGroupEntity childSiteGroup in childSiteGroups)
                {
                    childGroupsRecursively.AddRange(QueryChildGroups(childSiteGroup, true));
                }
                if (childGroupsRecursively.Count > 0)
                {
                    childSiteGroups.AddRange(childGroupsRecursively);
                }
            }

            return childSiteGroups;
        }

        /// <summary>
        /// All current global groups in list order, including unsaved ones with temporary IDs.
        /// </summary>
        public List<GlobalGroupEntity> QueryGlobalGroups()
        {
            List<GlobalGroupEntity> globalGroups = new List<GlobalGroupEntity>();

            foreach (MultiSiteDelta message in m_globalGroups)
            {
                if (message.IsCurrent)
                {
                    GlobalGroupEntity globalGroup = message.Data as GlobalGroupEntity;
                    if (globalGroup != null)
                    {
                        globalGroups.Add(globalGroup);
                    }
                }
            }

            return globalGroups;
        }

        /// <summary>
        /// Resolves each current link of the group to its user through FindGlobalUser, so a user
        /// appears once per current link.
        /// </summary>
        public List<GlobalUserEntity> QueryChildUsers(GlobalGroupEntity globalGroup)
        {
            List<GlobalUserEntity> globalUsers = new List<GlobalUserEntity>();

            foreach (MultiSiteDelta mdGlobalGroupGlobalUserMembership in m_globalGroup2globalUsersMembership)
            {
                if (mdGlobalGroupGlobalUserMembership.IsCurrent)
                {
                    GlobalGroupGlobalUserMembership globalGroupGlobalUserMembership = mdGlobalGroupGlobalUserMembership.Data as GlobalGroupGlobalUserMembership;
                    if (globalGroupGlobalUserMembership != null)
                    {
                        if (globalGroupGlobalUserMembership.GlobalGroupId == globalGroup.Id)
                        {
                            MultiSiteDelta mdGlobalUser = FindGlobalUser(globalGroupGlobalUserMembership.GlobalUserId);
                            GlobalUserEntity globalUser = mdGlobalUser.Data as GlobalUserEntity;
                            if (globalUser != null)
                            {
                                globalUsers.Add(globalUser);
                            }
                        }
                    }
                }
            }

            return globalUsers;
        }

        /// <summary>
        /// All current sites, with no filtering by group.
        /// </summary>
        public List<BasicSiteEntity> QuerySites()
        {
            List<BasicSiteEntity> sites = new List<BasicSiteEntity>();

            foreach (MultiSiteDelta message in m_sites)
            {
                if (message.IsCurrent)
                {
                    BasicSiteEntity site = message.Data as BasicSiteEntity;
                    if (site != null)
                    {
                        sites.Add(site);
                    }
                }
            }

            return sites;
        }

        /// <summary>
        /// Current sites directly in the group; sites in descendant groups are not included.
        /// </summary>
        public List<BasicSiteEntity> QueryChildSites(SiteGroupEntity group)
        {
            List<BasicSiteEntity> childSites = new List<BasicSiteEntity>();

            foreach (MultiSiteDelta message in m_sites)
            {
                if (message.IsCurrent)
                {
                    BasicSiteEntity site = message.Data as BasicSiteEntity;
                    if (site != null)
                    {
                        if (site.SiteGroupId != null && site.SiteGroupId == group.Id)
                        {
                            childSites.Add(site);
                        }
                    }
                }
            }

            return childSites;
        }

        /// <summary>
        /// Checks only a direct current link between this pair; links inherited through parent
        /// groups do not count.
        /// </summary>
        public bool AreLinked(SiteGroupEntity siteGroup, GlobalGroupEntity globalGroup)
        {
            foreach (MultiSiteDelta mdSiteGroupGlobalGroupMembership in m_globalGroup2siteGroupMembership)
            {
                if (mdSiteGroupGlobalGroupMembership.IsCurrent)
                {
                    SiteGroupGlobalGroupMembership siteGroupGlobalGroupMembership = mdSiteGroupGlobalGroupMembership.Data as SiteGroupGlobalGroupMembership;
                    if (siteGroupGlobalGroupMembership != null)
                    {
                        if (siteGroupGlobalGroupMembership.SiteGroupId == siteGroup.Id && siteGroupGlobalGroupMembership.ChildUserGroupId == globalGroup.Id)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Walks up from the group's parent and returns the name of the nearest ancestor directly
        /// linked to the global group. For example, with C under B under A and a link on A,
        /// querying C returns "A". The result is empty when no ancestor is linked and null when a
        /// parent entry is not current.
        /// </summary>
        public string QueryParentLink(SiteGroupEntity siteGroup, GlobalGroupEntity globalGroup)
        {
            SiteGroupEntity parentLinkedGroup = null;
            SiteGroupEntity currentGroup = siteGroup;

            while (currentGroup.ParentSiteGroupId != null)
            {

                MultiSiteDelta mdParentSiteGroup = FindSiteGroup(currentGroup.ParentSiteGroupId.Value);
                if (!mdParentSiteGroup.IsCurrent)
                {
                    m_logger.Error(string.Format("Corrupted data: parent (id={0}) of a non-deleted site group ('{1}') is deleted", currentGroup.ParentSiteGroupId, currentGroup.Name));
                    return null;
                }
                currentGroup = mdParentSiteGroup.Data as SiteGroupEntity;

                if (AreLinked(currentGroup, globalGroup))
                {
                    parentLinkedGroup = currentGroup;
                    break;
                }
            }

            if (parentLinkedGroup == null)
            {
                return string.Empty;
            }
            else
            {
                return parentLinkedGroup.Name;
            }
        }

        /// <summary>
        /// Clears and rebuilds the tree. The current-site node needs the view permission for
        /// multisite settings, and the site-management node with its site-group and user-group
        /// children also needs effective membership and the users view permission.
        /// GetCurrentSite(false) may throw here, and that propagates out of Initialize.
        /// </summary>
        private void LoadTree()
        {
            DataNode rootNode = GetTree(MULTISITES_TREE);
            rootNode.Clear();

            if (NextivaSDKConnector.AdministrationPermissions.HasAnyPermission(AdministrationPermission.View_SettingsMultisites))
            {
                DataNode currentsitenode = new DataNode();
                currentsitenode.NodeName = MULTISITES_CURRENTSITE;
                currentsitenode.NodeID = MULTISITES_CURRENTSITE_ID;
                rootNode.AddChild(currentsitenode);
            }
            if (GetCurrentSite(false).MultiSiteMembership.IsMemberEffective && NextivaSDKConnector.AdministrationPermissions.HasAnyPermission(AdministrationPermission.View_UsersAndUserGroups))
            {
                // Workaround for the missing "global security" node
                // Since we must reask the server for sites, we may as well ask the server for sites/global objects together
                // and create the tree once for all.

                DataNode nodeSiteManagement = new DataNode();
                nodeSiteManagement.NodeName = MULTISITES_SITESMANAGEMENT;
                nodeSiteManagement.NodeID = MULTISITES_SITESMANAGEMENT_ID;

                DataNode nodeSiteGroups = new DataNode();
                nodeSiteGroups.NodeName = MULTISITES_SITEGROUPS;
                nodeSiteGroups.NodeID = MULTISITES_SITEGROUPS_ID;
                nodeSiteManagement.AddChild(nodeSiteGroups);

                DataNode nodeUserGroups = new DataNode();
                nodeUserGroups.NodeName = MULTISITES_USERGROUPS;
                nodeUserGroups.NodeID = MULTISITES_USERGROUPS_ID;

                nodeSiteManagement.AddChild(nodeUserGroups);
                rootNode.AddChild(nodeSiteManagement);
            }
        }

        /// <summary>
        /// Formats the localized pattern with 1, 2, 3 and so on until the name matches no current
        /// group ignoring case. For example, with "#0001" and "#0002" taken the pattern "{0:0000}"
        /// gives "#0003". A pattern without a placeholder formats to itself, which the test below
        /// detects, and the method then logs and falls back to a new GUID string.
        /// </summary>
        private string GenerateUniqueGlobalGroupName()
        {
            string strName = AssemblyStrings.UserInterface.NewGlobalGroup;

            // Languages that need double-byte characters use a fixed pattern instead of the
            // localized one.
            if (Localization.IsLanguageRequireDoubleBytes())
            {
                strName = "New global group #{0:0000}";
            }

            if (string.Format(strName, 1) != strName)
            {
                for (int i = 1; i < Int32.MaxValue; i++)
                {
                    bool nameFound = false;
                    string strPotentialName = string.Format(strName, i);
                    foreach (MultiSiteDelta message in m_globalGroups)
                    {
                        if (message.IsCurrent)
                        {
                            GlobalGroupEntity group = message.Data as GlobalGroupEntity;
                            if (group != null)
                            {
                                if (string.Compare(group.Name, strPotentialName, true) == 0)
                                {
                                    nameFound = true;
                                    break;
                                }
                            }
                        }
                    }
                    if (!nameFound)
                    {
                        return strPotentialName;
                    }
                }
            }
            else
            {
                m_logger.Error("Multisite manager could not properly generate a global group name.");
            }

            return Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Same algorithm as the group version, but checked against current users' LoginName
        /// values.
        /// </summary>
        private string GenerateUniqueGlobalUserName()
        {
            string strName = AssemblyStrings.UserInterface.NewGlobalUser;

            if (Localization.IsLanguageRequireDoubleBytes())
            {
                strName = "New global user #{0:0000}";
            }

            if (string.Format(strName, 1) != strName)
            {
                for (int i = 1; i < Int32.MaxValue; i++)
                {
                    bool nameFound = false;
                    string strPotentialName = string.Format(strName, i);
                    foreach (MultiSiteDelta message in m_globalUsers)
                    {
                        if (message.IsCurrent)
                        {
                            GlobalUserEntity group = message.Data as GlobalUserEntity;
                            if (group != null)
                            {
                                if (string.Compare(group.LoginName, strPotentialName, true) == 0)
                                {
                                    nameFound = true;
                                    break;
                                }
                            }
                        }
                    }
                    if (!nameFound)
                    {
                        return strPotentialName;
                    }
                }
            }
            else
            {
                m_logger.Error("Multisite manager could not properly generate a global user name.");
            }

            return Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Same algorithm again, checked against the names of current site groups.
        /// </summary>
        private string GenerateUniqueSiteGroupName()
        {
            string strName = AssemblyStrings.UserInterface.NewSiteGroup;

            if (Localization.IsLanguageRequireDoubleBytes())
            {
                strName = "New site group #{0:0000}";
            }

            if (string.Format(strName, 1) != strName)
            {
                for (int i = 1; i < Int32.MaxValue; i++)
                {
                    bool nameFound = false;
                    string strPotentialName = string.Format(strName, i);
                    foreach (MultiSiteDelta message in m_siteGroups)
                    {
                        if (message.IsCurrent)
                        {
                            SiteGroupEntity group = message.Data as SiteGroupEntity;
                            if (group != null)
                            {
                                if (string.Compare(group.Name, strPotentialName, true) == 0)
                                {
                                    nameFound = true;
                                    break;
                                }
                            }
                        }
                    }
                    if (!nameFound)
                    {
                        return strPotentialName;
                    }
                }
            }
            else
            {
                m_logger.Error("Multisite manager could not properly generate a site group name.");
            }

            return Guid.NewGuid().ToString();
        }
    }
}
