/*
 * Declares player synchronization groups, extending IPlayerSynchronizationServiceContract. Groups
 * are created by name, optionally with players, and looked up by name through an indexer or
 * GetSyncGroupByName. Their start, end and current frame time are updated together. Players are
 * added to a group, removed, or put on a waiting list with or without a group name.
 */
using System;
using System.Collections.Generic;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Services.Interface.Services;

namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
    public interface IPlayerSynchronizationManagerService : IPlayerSynchronizationServiceContract
    {
        IReviewSynchronizationGroup CreateSynchronizationGroup(string syncGroupName);
        void CreateSynchronizationGroup(string syncGroupName, List<IPlayer> players);

        void AddPlayerToSyncGroup(string syncGroup, IPlayer player);
        void UpdateTimeSyncGroup(string syncGroup, DateTime start, DateTime end, DateTime currentFrameTime);

        bool RemovePlayerFromGroup(IPlayer player);
        bool RemovePlayerFromGroupOnly(IPlayer player);

        bool Contains(string syncGroup, IPlayer player);
        bool Contains(string syncGroupName);

        IEnumerable<IReviewSynchronizationGroup> Groups { get; }
        IReviewSynchronizationGroup this[string syncGroupName] { get; }
        IReviewSynchronizationGroup GetSyncGroupByName(string groupname);
        void AddToWaitingList(List<IPlayer> players);
        void AddToWaitingList(List<IPlayer> players, string GroupName);

        /// <summary>
        /// The includeLive flag decides whether live players are counted as available.
        /// </summary>
        List<IPlayer> GetAvailablePlayersForSynchronization(bool includeLive);
        List<IReviewSynchronizationGroup> GetAllGroups();

        void FireSynchronizationItemsChanged();
    }
}
