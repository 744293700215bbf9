/*
 * Keeps named groups of video players that play in step, plus a waiting list of player sets whose
 * videos have not all finished loading. Callers queue players through AddToWaitingList, either
 * directly or through SynchronizePlayer, which first retimes followers to a recorded master. A
 * one-second WinForms timer then runs CheckWaitingLists, which moves each fully loaded set into an
 * existing named group or a new "SyncGroupN" group and fires SynchronizationItemsChanged. Groups
 * are held in a KeyedCollection keyed by name, and removing players dissolves a group once fewer
 * than two remain. The timer is switched on when a set is queued and off when the waiting list
 * empties.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using System.Diagnostics;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Player.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Services.Interface.Services;
using Syravex.Video.Modules.Services.Interface.Data;
using System.Security.Principal;
using System.Collections.ObjectModel;
using System.Security.Permissions;
using System.Windows.Forms;
using schemas.syravex.com._2010._04._12.NextivaWS;

namespace Syravex.Video.Modules.Player.Services
{
    /// <summary>
    /// Serves both the in-process synchronization service and the contract entry points that
    /// address players by PlayerTileInfo.
    /// </summary>
    public class PlayerSynchronizationManagerService : IPlayerSynchronizationManagerService, IPlayerSynchronizationServiceContract
    {
        /// <summary>
        /// Generated group names are this prefix plus the lowest free number, so they run
        /// SyncGroup1, SyncGroup2 and so on.
        /// </summary>
        const string SYNC_GROUP_PREFIX = "SyncGroup";
        #region Fields
        WorkItem m_WorkItem = null;
        /// <summary>
        /// Active groups, looked up by SyncGroupName through SynchronizationGroupsCollection, so
        /// one name maps to at most one group.
        /// </summary>
        SynchronizationGroupsCollection m_SynchronizationGroups;
        /// <summary>
        /// Player sets still waiting for every video to load; CheckWaitingLists drains this list on
        /// each timer tick.
        /// </summary>
        List<SynchronizationGroup> m_WaitingLists;
        /// <summary>
        /// A System.Windows.Forms.Timer, so Tick runs on the UI thread; it is enabled only while
        /// m_WaitingLists has entries.
        /// </summary>
        Timer m_Timer;
        IWorkSpaceService m_WorkspaceService;
        #endregion

        /// <summary>
        /// Injected by CompositeUI; WorkspaceService, the event firing and the contract methods all
        /// resolve through it, so it must be set before they are used.
        /// </summary>
        [ServiceDependency]
        public WorkItem WorkItem
        {
            get { return m_WorkItem; }
            set { m_WorkItem = value; }
        }

        IWorkSpaceService WorkspaceService
        {
            get
            {
                // Resolved once on first use and cached; later calls reuse the same service
                // instance.
                if (m_WorkspaceService == null)
                {
                    m_WorkspaceService = WorkItem.Services.Get<IWorkSpaceService>();
                }
                return m_WorkspaceService;
            }
        }
        
        /// <summary>
        /// Guards m_WaitingLists and the timer flag in both AddToWaitingList overloads and in
        /// CheckWaitingLists.
        /// </summary>
        object lockobject = new object();
        public PlayerSynchronizationManagerService()
        {
            m_Timer = new Timer();
            m_Timer.Enabled = false;
            // 1000 ms, so a queued set becomes a group within about a second after its last player
            // reports VideoLoaded.
            m_Timer.Interval = 1000;
            m_Timer.Tick += new EventHandler(m_Timer_Tick);
            m_WaitingLists = new List<SynchronizationGroup>();
            m_SynchronizationGroups = new SynchronizationGroupsCollection();
        }

        void m_Timer_Tick(object sender, EventArgs e)
        {
            CheckWaitingLists();
        }

        public void AddToWaitingList(List<IPlayer> players)
        {
            // A new group needs at least two players; an empty or one-player list is logged and
            // dropped.
            if (players.Count <= 1)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "AddToWaitingList - cannot create group with less then two players. players recieved:" + players.Count.ToString());
                return;
            }

            List<IExtendedPlayerTileView> extendedPlayers = new List<IExtendedPlayerTileView>();
            foreach (IPlayer p in players)
            {
                // Players that are not IExtendedPlayerTileView are added as null entries rather
                // than skipped.
                extendedPlayers.Add(p as IExtendedPlayerTileView);
            }
 
            lock (lockobject)
            {
                m_WaitingLists.Add(new SynchronizationGroup(extendedPlayers));
                // Turning the timer on starts the polling that later turns this set into a real
                // group.
                m_Timer.Enabled = true;
            }
        }

        /// <summary>
        /// Scans every waiting set and returns true as soon as one holds the player.
        /// </summary>
        public bool IsPlayerExistsInWaitingList(IExtendedPlayerTileView player)
        {
            foreach (SynchronizationGroup sg in m_WaitingLists)
            {
                if (sg.Players.Contains(player))
                    return true;
            }

            return false;
        }

        //This method is used when a syncgroup exists and players are added to it.
        public void AddToWaitingList(List<IPlayer> players, string groupName)
        {
            List<IExtendedPlayerTileView> extendedPlayers = new List<IExtendedPlayerTileView>();

            // If any single player is already queued, the whole request is rejected and nothing is
            // added. Unlike the other overload there is no minimum count, because these players
            // join a group that already exists.
            bool okToSync = true;
            //validate that none of these players is already in the waiting list
            IExtendedPlayerTileView p;
            foreach (IPlayer player in players)
            {
                p = player as IExtendedPlayerTileView;
                if (IsPlayerExistsInWaitingList(p))
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "got request to sync player while other request for same player in process. request is ignored");
                    okToSync = false;
                    break;
                }

                extendedPlayers.Add(player as IExtendedPlayerTileView);
            }

            if (okToSync)
            {
                lock (lockobject)
                {
                    // The group name travels with the set; CheckWaitingLists uses a non-empty name
                    // to add the players to that existing group instead of creating a new one.
                    m_WaitingLists.Add(new SynchronizationGroup(extendedPlayers, groupName));
                    m_Timer.Enabled = true;
                }
            }
        }

        public List<IReviewSynchronizationGroup> GetAllGroups()
        {
            // A fresh list is returned, so callers can change it without touching the internal
            // collection.
            List<IReviewSynchronizationGroup> groups = new List<IReviewSynchronizationGroup>();
            if (m_SynchronizationGroups != null)
            {
                foreach (ReviewSynchronizationGroup rsg in m_SynchronizationGroups)
                {
                    groups.Add(rsg);
                }
            }

            return groups;
        }

        public List<IPlayer> GetAvailablePlayersForSynchronization(bool includeLive)
        {
            // Docked tiles and tear-off tiles are merged into one list by appending to the list
            // the workspace service returned.
            IList<IPlayerTile> openTiles = WorkspaceService.GetOpenedTileItems<IPlayerTile>();
 
            IEnumerable<IPlayerTile> openTilesOnly = WorkspaceService.GetOpenedTearOffTiles<IPlayerTile>();

            foreach (IPlayerTile p in openTilesOnly)
                openTiles.Add(p);

            List<IPlayer> players = new List<IPlayer>();

            foreach (IPlayerTile p in openTiles)
            {
                // A tile is offered only if it is open, not in a group (empty SyncGroupName) and
                // has a bounded range per IsMediaFile. Live content needs includeLive; with
                // includeLive false it falls through to the second branch. File content also needs
                // StartTime different from EndTime, so a zero-length file is excluded.
                if (p.IsOpened)
                {
                    if (p.PlayingItem is IReviewLiveMediaContent && includeLive)
                    {
                        if (IsMediaFile(p) && string.IsNullOrEmpty(p.SyncGroupName))
                            players.Add(p);
                    }
                    else if (p.PlayingItem is IReviewRecordedMediaContent
                            || 
                            (
                            p.PlayingItem is IReviewFileMediaContent && p.StartTime != p.EndTime
                            )
                            ||    
                            p.PlayingItem is IReviewMediaBinderContent)
                    {
                        if (IsMediaFile(p) && string.IsNullOrEmpty(p.SyncGroupName))
                        {
                            players.Add(p);
                        }
                    }
                }
            }

            return players;
        }

        private bool IsMediaFile(IPlayerTile player)
        {
            // A start of DateTime.MinValue or an end of DateTime.MaxValue counts as an open range;
            // a tile running from 10:00 to DateTime.MaxValue is therefore rejected.
            return player.StartTime != DateTime.MinValue && player.EndTime != DateTime.MaxValue;
        }

        /// <summary>
        /// Creates a new synchronization group in the internal collection.
        /// </summary>
        /// <returns>Created ReviewSynchronizationGroup</returns>
        public IReviewSynchronizationGroup CreateSynchronizationGroup(string syncGroupName)
        {
            ReviewSynchronizationGroup group = null;
            //Create a new synchronization group and add it to the internal collection if a group with that name dows not exist,
            //else get the exsiting group.
            if (!m_SynchronizationGroups.Contains(syncGroupName))
            {
                group = new ReviewSynchronizationGroup(syncGroupName);
                m_SynchronizationGroups.Add(group);
            }
            else
            {
                group = m_SynchronizationGroups[syncGroupName];
            }

            return group;
        }

        //sync list is already checked in the bigger scope
        public void CreateSynchronizationGroup(string syncGroupName, List<IPlayer> players)
        {
            // Makes sure the target group exists before SwitchPlayerGroup adds to it, since
            // AddPlayerToSyncGroup throws for an unknown name. No event is fired here;
            // CheckWaitingLists fires one after the whole batch.
            CreateSynchronizationGroup(syncGroupName);

            foreach (IPlayer player in players)
            {
                SwitchPlayerGroup(player, syncGroupName);
            }
        }

        string GetSyncGroupName()
        {
            //sync names have to start with 1
            int newSyncGroupNumber = 1;
            // Picks the smallest unused number, so gaps are reused: with SyncGroup1 and SyncGroup3
            // present, the loop stops at 2 and returns "SyncGroup2".
            while (m_SynchronizationGroups.Contains(SYNC_GROUP_PREFIX + newSyncGroupNumber.ToString()))
                newSyncGroupNumber++;

            return SYNC_GROUP_PREFIX + newSyncGroupNumber.ToString();
        }

        /// <summary>
        /// Fallback for when a tile's SyncGroupName matches no group: it searches every group by
        /// membership instead.
        /// </summary>
        void Remove(IPlayer player)
        {
            RemovePlayerFromWaitingList(player);

            foreach (ReviewSynchronizationGroup group in m_SynchronizationGroups)
            {
                if (group.Contains(player))
                {
                    // A group of two or fewer cannot keep a pair after losing this player, so it
                    // is cleared and dropped. Each branch breaks right after changing the
                    // collection, so the enumeration does not continue over a changed collection.
                    if (group.Count < 3)
                    {
                        group.Clear();
                        m_SynchronizationGroups.Remove(group.SyncGroupName);
                        break;
                    }
                    group.Remove(player);
                        break;
                }
            }
        }

        /// <summary>
        /// remove the player from from the waiting list and group. if there are only 2 players
        /// when a player is removed we will clear the group and remove it
        /// </summary>
        public bool RemovePlayerFromGroup(IPlayer player)
        {
            RemovePlayerFromWaitingList(player);
            return RemovePlayerFromGroupOnly(player);
        }

        /// <summary>
        /// Finds the group through the tile's SyncGroupName. It returns true only when that group
        /// exists and its Remove succeeds; an empty name, a player that is not an extended tile, or
        /// the fallback path all return false.
        /// </summary>
        public bool RemovePlayerFromGroupOnly(IPlayer player)
        {
            bool retVal = false;
            IPlayerTile tile = player as IExtendedPlayerTileView;
            if (tile != null)
            {
                if (string.IsNullOrEmpty(tile.SyncGroupName))
                    return false;

                if (m_SynchronizationGroups.Contains(tile.SyncGroupName))
                {
                    ReviewSynchronizationGroup group = m_SynchronizationGroups[tile.SyncGroupName];
                    retVal = group.Remove(player);


                    // With fewer than two players left, the group is dissolved: it is cleared and
                    // taken out of the collection.
                    if (group.Count < 2)
                    {
                        //the group size is out auto sync is turning off and there are not enough players to continue
                        group.Clear();
                        m_SynchronizationGroups.Remove(group.SyncGroupName);
                    }
                }
                else
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Warning, "Remove Player From Group: Could not find group by player.syncGroupName, property was not initialized");
                    // The name is set but no group has it, so every group is scanned for the
                    // player instead.
                    Remove(player);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Throws for an unknown group. Passing fireSyncItemChanged as false lets batch callers
        /// fire the change event once at the end.
        /// </summary>
        void AddPlayerToSyncGroup(string groupName, IPlayer player, bool fireSyncItemChanged)
        {
            if (m_SynchronizationGroups.Contains(groupName))
            {
                m_SynchronizationGroups[groupName].Add(player);
                if (fireSyncItemChanged)
                {
                    FireSynchronizationItemsChanged();
                }
            }
            else
            {
                throw new Exception(string.Format("Error in AddPlayerToSyncGroup: Cannot find synchronization group {0}", groupName));
            }
        }

        public void UpdateTimeSyncGroup(string syncGroupName, DateTime start, DateTime end, DateTime currentFrameTime)
        {
            // Unknown group names are ignored without an error.
            if (m_SynchronizationGroups.Contains(syncGroupName))
            {
                m_SynchronizationGroups[syncGroupName].UpdateSyncGroupTime(start, end, currentFrameTime);
            }
        }

        /// <summary>
        /// Adds a player to a synchronization group.
        /// </summary>
        /// <param name="syncGroupName">Name of the synchronization group to of the player.</param>
        /// <param name="player">Player to add to the group.</param>

        public void AddPlayerToSyncGroup(string syncGroupName, IPlayer player)
        {
            // Single adds always notify subscribers, unlike the batch path in CheckWaitingLists.
            AddPlayerToSyncGroup(syncGroupName, player, true);
        }

        void SwitchPlayerGroup(IPlayer player, string newGroupName)
        {
            // Leaving the waiting list and any current group first keeps a player in one group at
            // most; this may dissolve the old group if it drops below two.
            RemovePlayerFromGroup(player);
            AddPlayerToSyncGroup(newGroupName, player, false);
        }

        public void FireSynchronizationItemsChanged()
        {
            // Published with global scope, so subscribers outside this WorkItem receive it too.
            WorkItem.EventTopics["SynchronizationItemsChanged"].Fire(this, EventArgs.Empty, WorkItem, PublicationScope.Global);
        }

        public IReviewSynchronizationGroup GetSyncGroupByName(string groupName)
        {
            // Returns null for an unknown name, whereas the indexer below throws.
            if (m_SynchronizationGroups.Contains(groupName))
            {
                return m_SynchronizationGroups[groupName];
            }
            else
            {
                return null;
            }
        }

        public bool Contains(string syncGroupName)
        {
            return m_SynchronizationGroups.Contains(syncGroupName);
        }

        public bool Contains(string syncGroupName, IPlayer player)
        {
            if (!m_SynchronizationGroups.Contains(syncGroupName))
            {
                return false;
            }

            return m_SynchronizationGroups[syncGroupName].Contains(player);
        }

        public IEnumerable<IReviewSynchronizationGroup> Groups
        {
            get
            {
                // A lazy iterator over the live collection, so adding or removing groups while a
                // caller is still enumerating breaks that enumeration.
                foreach (IReviewSynchronizationGroup group in m_SynchronizationGroups)
                {
                    yield return group;
                }
            }
        }

        public IReviewSynchronizationGroup this[string syncGroupName]
        {
            get
            {
                if (m_SynchronizationGroups.Contains(syncGroupName))
                {
                    return m_SynchronizationGroups[syncGroupName];
                }
                else
                {
                    // Unknown names throw here; GetSyncGroupByName returns null instead.
                    throw new Exception(string.Format("Cannot find synchronization group {0}", syncGroupName));
                }
            }
        }

        /// <summary>
        /// Runs under lockobject in two passes. The first collects sets with no unloaded player,
        /// and the second removes and processes them, because m_WaitingLists cannot be modified
        /// while it is being enumerated.
        /// </summary>
        private void CheckWaitingLists()
        {
            bool groupsChanged = false;
            try
            {
                lock (lockobject)
                {
                    List<SynchronizationGroup> removeGroups = new List<SynchronizationGroup>();

                    //go over all waiting lists. choose synchronization groups whose players are all loaded
                    foreach (SynchronizationGroup group in m_WaitingLists)
                    {
                        // Find returns null when no player has VideoLoaded false, which also holds
                        // for a set emptied by RemovePlayerFromWaitingList; such a set is then
                        // dropped without forming a group.
                        IPlayer pTile = group.Players.Find(player => !player.VideoLoaded);

                        if (pTile == null)
                        {
                            removeGroups.Add(group);
                        }
                    }

                    //if found any loaded group, remove from list, create or add to group and fire an event to update UI
                    if (removeGroups.Count > 0)
                    {
                        foreach (SynchronizationGroup group in removeGroups)
                        {
                            m_WaitingLists.Remove(group);

                            //we are synching this open tile to a pre-existing group
                            if (group.SyncGroupName != string.Empty)
                            {
                                foreach (IPlayer p in group.Players)
                                {
                                    AddPlayerToSyncGroup(group.SyncGroupName, p, false);
                                    groupsChanged = true;
                                }
                            }
                            else //create a new sync group because this consists of multiple files not yet synched
                            {
                                // Unnamed sets get a newly generated name; a set that has shrunk
                                // to one player is dropped without forming a group.
                                if (group.Players.Count > 1)
                                {
                                    List<IPlayer> players = new List<IPlayer>();
                                    foreach (IExtendedPlayerTileView pTile in group.Players)
                                    {
                                        players.Add(pTile);
                                    }
                                    CreateSynchronizationGroup(GetSyncGroupName(), players);
                                    groupsChanged = true;
                                }
                            }
                        }

                        // One event covers the whole batch, because the per-player adds above pass
                        // false for firing.
                        if (groupsChanged)
                        {
                            FireSynchronizationItemsChanged();
                        }
                    }

                    //check if other players are still in the lists
                    if (m_WaitingLists.Count == 0)
                    {
                        // Polling stops when nothing is waiting; the next AddToWaitingList
                        // switches the timer back on.
                        m_Timer.Enabled = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only logged; the timer stays enabled while sets remain, so the
                // work is retried on the next tick.
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.Message);
            }
        }
        #region EventBroker Handlers

        /// <summary>
        /// Runs on the UI thread and only takes the closed tile out of waiting sets; its group
        /// membership is not changed here.
        /// </summary>
        [EventSubscription("TileClosed", ThreadOption.UserInterface)]
        public void OnPlayerClosed(object sender, EventArgs<ITile> e)
        {
            IPlayer player = e.Data as IPlayer;
            RemovePlayerFromWaitingList(player);
        }

        void RemovePlayerFromWaitingList(IPlayer player)
        {
            lock (m_WaitingLists)
            {
                // Only the first set containing the player is changed, because the loop breaks
                // after the removal.
                foreach (SynchronizationGroup group in m_WaitingLists)
                {
                    if (group.Contains(player))
                    {
                        group.Remove(player);
                        break;
                    }
                }
            }
        }
        #endregion

        public void SynchronizePlayer(PlayerTileInfo player, PlayerTileInfo[] players)
        {
            // Contract calls can arrive on any thread. In that case the method re-invokes itself
            // on the UI control's thread, waits for it, and returns, so the body always runs on
            // the UI thread.
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<PlayerTileInfo, PlayerTileInfo[]> handler = new GenericEventHandler<PlayerTileInfo, PlayerTileInfo[]>(SynchronizePlayer);
                ReviewHelper.Instance.UISyncContextControl.Invoke(handler, new object[] { player, players });
                return;
            }
            IWorkSpaceService workspaceService = WorkItem.Services.Get<IWorkSpaceService>();
            IPlayerTile pTile = workspaceService.GetTileByID(player.ResourceID) as IPlayerTile;
            // The master tile must be playing recorded content; anything else throws before any
            // follower is changed.
            if (!(pTile.PlayingItem is IReviewRecordedMediaContent))
            {
                throw new Exception("Master video must be recorded video");
            }

            List<IPlayer> iPlayers = new List<IPlayer>();
            foreach (PlayerTileInfo p in players)
            {
                IPlayerTile pIt = workspaceService.GetTileByID(p.ResourceID) as IPlayerTile;
                iPlayers.Add(pIt);

                // Followers leave any current group before they join the new one.
                if (!string.IsNullOrEmpty(pIt.SyncGroupName))
                {
                    RemovePlayerFromGroup(pIt);
                }

                // A follower that is live or reaches outside the master's window is restarted as
                // recorded content from its camera with the master's exact start and end. For
                // example, a master at 10:00–10:30 and a follower at 09:50–10:30 give a follower
                // reloaded at 10:00–10:30.
                if ((pIt.PlayMode == ContentType.Live) ||
                    (pIt.StartTime < pTile.StartTime) ||
                    (pIt.EndTime > pTile.EndTime))
                {
                    IReviewCamera camera = pIt.PlayingItem.ContentItem as IReviewCamera;
                    ReviewRecordedMediaContent newPlayingItem = new ReviewRecordedMediaContent(camera, pTile.StartTime, pTile.EndTime, pTile.ContinuousPlayback);
                    pIt.PlayRecorded(newPlayingItem);
                }
            }

            // The master is placed first and the set is queued unnamed, so the group is formed on
            // a later tick with a generated name once every video has loaded.
            iPlayers.Insert(0, pTile);
            AddToWaitingList(iPlayers);
        }

        void SetPrincipal()
        {
            System.Threading.Thread.CurrentPrincipal = ReviewHelper.Instance.ApplicationPrincipal;
        }

        public void UnSynchronizePlayer(PlayerTileInfo player)
        {
            // Marshals to the UI thread the same way SynchronizePlayer does.
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<PlayerTileInfo> handler = new GenericEventHandler<PlayerTileInfo>(UnSynchronizePlayer);
                ReviewHelper.Instance.UISyncContextControl.Invoke(handler, new object[] { player });
                return;
            }
            IWorkSpaceService workspaceService = WorkItem.Services.Get<IWorkSpaceService>();
            IPlayerTile pTile = workspaceService.GetTileByID(player.ResourceID) as IPlayerTile;

            RemovePlayerFromGroup(pTile);
 
            // The change event fires even when the player was not in any group.
            FireSynchronizationItemsChanged();
        }

        public bool IsPlayerSynchronized(PlayerTileInfo player)
        {
            bool retVal = false;
            IWorkSpaceService workspaceService = WorkItem.Services.Get<IWorkSpaceService>();

            IPlayerTile pTile = workspaceService.GetTileByID(player.ResourceID) as IPlayerTile;

            // Treats any non-empty SyncGroupName on the tile as synchronized, without checking the
            // group collection.
            if (!string.IsNullOrEmpty(pTile.SyncGroupName))
            {
                retVal = true;
            }

            return retVal;
        }

        IEntityTranslatorService Translator
        {
            get
            {
                return WorkItem.Services.Get<IEntityTranslatorService>();
            }
        }
    }

    /// <summary>
    /// Keys groups by SyncGroupName, so Contains(string) and the string indexer look them up by
    /// name, and adding a second group with the same name throws.
    /// </summary>
    class SynchronizationGroupsCollection : KeyedCollection<string, Syravex.Video.Modules.Player.BusinessEntities.ReviewSynchronizationGroup>
    {
        public SynchronizationGroupsCollection()
        {
        }

        protected override string GetKeyForItem(ReviewSynchronizationGroup item)
        {
            return item.SyncGroupName;
        }
    }

}
