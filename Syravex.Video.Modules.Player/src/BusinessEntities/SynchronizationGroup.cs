using System;
using System.Collections.Generic;
using Syravex.Video.Modules.Infrastructure.UI;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using System.Diagnostics;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using VS=Syravex.VideoSolutions.Business.Client;

namespace Syravex.Video.Modules.Player.BusinessEntities
{
    /// <summary>
    /// Keeps a list of player tiles plus the shared time range and playback mode of the group; the
    /// times and the mode are plain values and are not pushed to the players here.
    /// </summary>
    public class SynchronizationGroup
    {
        // List Of Players
        private List<IExtendedPlayerTileView> m_ListPlayers;

        // Name of group
        private string m_SyncGroupName;

        // Start time
        private DateTime m_StartTime;

        // End time
        private DateTime m_EndTime;

        // Current frame time
        private DateTime m_CurrentFrameTime;

        //Is continuous playback ON
        private bool m_ContinuousPlayback;

        /// <summary> 
        /// Class Constructor
        /// Initialize the Synchronization Group With Empty Name And Empty List Of Players
        /// </summary>
        public SynchronizationGroup()
        {
            m_SyncGroupName = string.Empty;
            this.m_ListPlayers = new List<IExtendedPlayerTileView>();
        }

        /// <summary> 
        /// Class Constructor
        /// Initialize the Synchronization Group With Empty Name And The List Of Players
        /// </summary>
        /// <param name="players">List of players</param>
        public SynchronizationGroup(List<IExtendedPlayerTileView> players)
        {
            m_SyncGroupName = string.Empty;
            // The caller's list is kept by reference, not copied, so later changes to that list
            // show up in the group and the other way round.
            this.m_ListPlayers = players;
        }

        /// <summary> 
        /// Class Constructor
        /// Initialize the Synchronization Group With Specified Name And the List Of Players
        /// </summary>
        /// <param name="players">List of players</param>
        /// <param name="syncGroupName">Name of the group</param>
        public SynchronizationGroup(List<IExtendedPlayerTileView> players, string syncGroupName)
        {
            m_SyncGroupName = syncGroupName;
            this.m_ListPlayers = players;
        }

        /// <summary> 
        /// Class Constructor
        /// Initialize the Synchronization Group Only With Specified Name
        /// </summary>
        /// <param name="syncGroupName">Name of the group</param>
        public SynchronizationGroup(string syncGroupName)
        {
            m_SyncGroupName = syncGroupName;
            this.m_ListPlayers = new List<IExtendedPlayerTileView>();
        }

        /// <summary>
        /// Name of the group
        /// </summary>
        public string SyncGroupName
        {
            get { return m_SyncGroupName; }
        }

        /// <summary>
        /// List of players
        /// </summary>
        public List<IExtendedPlayerTileView> Players
        {
            get { return m_ListPlayers; }
        }

        /// <summary>
        /// End time
        /// </summary>
        public DateTime EndTime
        {
            get { return m_EndTime; }
            set { m_EndTime = value; }
        }


        /// <summary>
        /// Current frame time
        /// </summary>
        public DateTime CurrentFrameTime
        {
            get { return m_CurrentFrameTime; }
            set { m_CurrentFrameTime = value; }
        }

        /// <summary>
        /// Indicates whether the continuous playback is ON or OFF
        /// </summary>
        public bool ContinuousPlayback
        {
            get { return m_ContinuousPlayback; }
            set { m_ContinuousPlayback = value; }
        }

  
        /// <summary>
        /// Start time
        /// </summary>
        public DateTime StartTime
        {
            get { return m_StartTime; }
            set { m_StartTime = value; }
        }

        #region Methods

        /// <summary>
        /// Add new player to Synchronization Group
        /// </summary>
        /// <param name="player">Player To Add</param>
        public virtual void Add(IPlayer player)
        {
            // The null check is covered by the type test, since "is" is false for null; anything
            // that is not an IExtendedPlayerTileView is logged and dropped without an exception.
            if (player != null && player is IExtendedPlayerTileView)
            {
                IExtendedPlayerTileView SyncGroupPlayer = player as IExtendedPlayerTileView;
                // Duplicates are not checked, so adding the same tile twice lists it twice and
                // Count counts it twice.
                m_ListPlayers.Add(SyncGroupPlayer);
            }
            else
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, String.Format("Failed To Add Player To Sync Group. Only IExtendedPlayerTileView Supported "));
            }
        }

        /// <summary>
        /// Removes Player From Synchronization Group
        /// </summary>
        /// <param name="player">Player To Remove</param>
        /// <returns>True if succeeded otherwise false</returns>
        public virtual bool Remove(IPlayer player)
        {
            bool Succeeded = false;
            if (player != null && player is IExtendedPlayerTileView)
            {
                IExtendedPlayerTileView SyncGroupPlayer = player as IExtendedPlayerTileView;
                // Succeeded is true even when the tile was not in the list, because the result of
                // List.Remove is ignored.
                m_ListPlayers.Remove(SyncGroupPlayer);
                Succeeded = true;
            }
            else
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, String.Format("Failed To Remove Player From Sync Group. Only IExtendedPlayerTileView Supported "));
            }
            return Succeeded;
        }

        /// <summary>
        /// Clear the synchronization group
        /// </summary>
        public virtual void Clear()
        {
            // Loops until the list is empty and always removes the first item, so no index is ever
            // out of range; a subclass Remove that fails to take the item out would keep this loop
            // running.
            while (m_ListPlayers.Count > 0)
                Remove(m_ListPlayers[0]);
            ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, String.Format("Synchronization group cleared"));
        }


        /// <summary>
        /// Check whether the sync group contains the specified player
        /// </summary>
        /// <param name="player">Player to check</param>
        /// <returns>true if succeeded otherwise false</returns>
        public virtual bool Contains(IPlayer player)
        {
            // A player that is not an IExtendedPlayerTileView, or null, gives false instead of an
            // exception.
            IExtendedPlayerTileView SyncGroupPlayer = player as IExtendedPlayerTileView;
            return (SyncGroupPlayer != null && m_ListPlayers.Contains(SyncGroupPlayer));
        }

        /// <summary>
        /// Number of players In Synchronization Group
        /// </summary>
        /// <returns>Players number</returns>
        public int Count
        {
            get
            {
                return m_ListPlayers.Count;
            }
        }
        #endregion

    }
}
