/*
 * Keeps a set of player tiles in step by pairing two collections: the inherited Players list holds
 * the tiles, while a NextivaVideoControlSyncGroup holds each tile's inner video control
 * (tile.Player.Player). Add and Remove change both together and stamp or clear the tile's
 * SyncGroupName, and the first member added seeds the group's start, end and current frame times
 * and its continuous-playback flag. Membership, Count and IsReadOnly come from the inner group,
 * while enumeration and CopyTo work on the tile list. Only IExtendedPlayerTileView players are
 * accepted; anything else is logged and ignored.
 */
using System;
using System.Collections.Generic;
using Syravex.Video.Modules.Infrastructure.UI;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using System.Diagnostics;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using VS=Syravex.VideoSolutions.Business.Client;
using Syravex.VideoSolutions.Business.Client;


namespace Syravex.Video.Modules.Player.BusinessEntities
{
    /// <summary>
    /// Adds a NextivaVideoControlSyncGroup on top of the base list; the inner video controls go
    /// into that group while the tiles stay in Players; Count and IsReadOnly read the inner group,
    /// and enumeration yields the tiles in Players.
    /// </summary>
    public class ReviewSynchronizationGroup : SynchronizationGroup, System.Collections.Generic.ICollection<IPlayer>, IReviewSynchronizationGroup
    {
        // Sync group
        private NextivaVideoControlSyncGroup m_SyncGroup;

        // Group id
        string m_GroupId;

        /// <summary> 
        /// Class Constructor
        /// Initialize the Synchronization Group With Specified Name
        /// </summary>
        /// <param name="syncGroupName">Name of the group</param>
        public ReviewSynchronizationGroup(string syncGroupName)
            : base(syncGroupName)
        {
            // Created here and not reassigned anywhere in the class, so every member method uses
            // it without a null check.
            this.m_SyncGroup = new NextivaVideoControlSyncGroup();
        }

    
        /// <summary>
        /// Group unique id
        /// </summary>
        public string GroupID
        {
            get
            {
                // Generated lazily on first read and then kept, so every later read returns the
                // same GUID text; there is no setter.
                if (string.IsNullOrEmpty(m_GroupId))
                    m_GroupId = System.Guid.NewGuid().ToString();
                return m_GroupId;
            }
        }

        /// <summary>
        /// Add new player to Synchronization Group
        /// </summary>
        /// <param name="player">Player To Add</param>
        public override void Add(IPlayer player)
        {
            // A null player, or one that is not a tile, is logged at error level and ignored
            // rather than thrown.
            if (player != null && player is IExtendedPlayerTileView)
            {
                try
                {
                    IExtendedPlayerTileView SyncGroupPlayer = player as IExtendedPlayerTileView;

                    // Duplicates are detected by the inner video control, not by the tile, so a
                    // second tile wrapping the same control counts as already present.
                    if (!m_SyncGroup.Contains(SyncGroupPlayer.Player.Player))
                    {
                        //
                        // Reset sync group properties
                        //
                        if (m_SyncGroup.Count == 0)
                        {
                            // Only the first member seeds the group's timing: while the inner
                            // group is empty, the start, end and current frame times and the
                            // playback flag are copied from this player, and later members leave
                            // them unchanged.
                            StartTime = SyncGroupPlayer.Player.StartTime;
                            EndTime = SyncGroupPlayer.Player.EndTime;
                            CurrentFrameTime = SyncGroupPlayer.Player.CurrentFrameTime;
                            ContinuousPlayback = SyncGroupPlayer.Player.ContinuousPlayback;
                        }

                        // Inform the player of the group name
                        SyncGroupPlayer.SyncGroupName = this.SyncGroupName;

                        // Guarded so the tile list stays free of duplicates even if it already
                        // held this tile while its control was missing from the inner group.
                        if (!Players.Contains(SyncGroupPlayer))
                            Players.Add(SyncGroupPlayer);

                        m_SyncGroup.Add(SyncGroupPlayer.Player.Player);

                        // Runs after both adds, so an exception while reading the camera name is
                        // caught below and logged as a failure although the player is already in
                        // the group.
                        ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, String.Format("Camera {0} was added to synchronization group.", player.PlayingItem.ContentItem.Name));
                    }
                    else
                    {
                        ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, String.Format("Camera {0} already in synchronization group.", player.PlayingItem.ContentItem.Name));
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions are logged and swallowed, so callers get no signal that Add
                    // failed.
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, String.Format("Failed To Add Player To Sync Group. " + ex.ToString()));
                }
            }
            else
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, String.Format("Failed To Add Player To Sync Group. Only IExtendedPlayerTileView Supported "));
            }
        }

        /// <summary>
        /// Update sync group time
        /// </summary>
        /// <param name="start">start datetime</param>
        /// <param name="end">end datetime</param>
        /// <param name="currentFrameTime">current frame datetime</param>
        public void UpdateSyncGroupTime(DateTime start, DateTime end, DateTime currentFrameTime)
        {
            // Changes only the three times; ContinuousPlayback and the members are left as they
            // are.
            StartTime = start;
            EndTime = end;
            CurrentFrameTime = currentFrameTime;
        }

        /// <summary>
        /// Returns true only when the player's inner control was in the inner group; the tile is
        /// then dropped from Players and its SyncGroupName set to empty.
        /// </summary>
        public override bool Remove(IPlayer player)
        {
            bool Succeeded = false;
            if (player != null && player is IExtendedPlayerTileView)
            {
                try
                {
                    IExtendedPlayerTileView SyncGroupPlayer = player as IExtendedPlayerTileView;
                    if (m_SyncGroup.Contains(SyncGroupPlayer.Player.Player))
                    {
                        m_SyncGroup.Remove(SyncGroupPlayer.Player.Player);

                        // Update group name property
                        SyncGroupPlayer.SyncGroupName = string.Empty;

                        // Remove from list
                        Players.Remove(SyncGroupPlayer);

                        ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, String.Format("Camera {0} was removed to synchronization group.", player.PlayingItem.ContentItem.Name));
                        Succeeded = true;
                    }
                    else
                    {
                        ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, String.Format("Can't remove player from synchronization group. Camera {0} is not preset in synchronization group.", player.PlayingItem.ContentItem.Name));
                    }
                }
                catch (Exception ex)
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, String.Format("Failed To Remove Player From Sync Group. " + ex.ToString()));
                    // Unlike Add, failures propagate: the exception is logged, then rethrown as a
                    // plain Exception carrying its text, so callers, Clear included, no longer see
                    // its original type.
                    throw new System.Exception(ex.ToString());
                }
            }
            else
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, String.Format("Failed To Remove Player From Sync Group. Only IExtendedPlayerTileView Supported "));
            }
            return Succeeded;
        }

        public void Clear()
        {
            // The count is read once, and each pass removes Players[0] so the next tile slides to
            // index 0; with three tiles, three passes empty the list. It is declared without
            // override, so a call through a SynchronizationGroup reference runs the base Clear
            // instead.
            int Count = Players.Count;
            for (int i = 0; i < Count; i++)
                this.Remove(Players[0]);
            ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, String.Format("Synchronization group cleared"));
        }

        public void CopyTo(IPlayer[] array, int arrayIndex)
        {
            // Every element of array is cast to a tile first, so a non-tile element already in
            // array throws InvalidCastException while nulls pass; Players.CopyTo then writes the
            // tiles into this copy starting at arrayIndex.
            IExtendedPlayerTileView[] playerTileArr = new IExtendedPlayerTileView[array.Length];
            for (int i = 0; i < array.Length; i++)
            {
                playerTileArr[i] = ((IExtendedPlayerTileView)array[i]);
            }

            Players.CopyTo(playerTileArr, arrayIndex);
            // Only the written range is copied back: with a length-5 array, arrayIndex 1 and two
            // tiles, slots 1 and 2 are overwritten and the rest keep their values.
            for (int i = arrayIndex; i < arrayIndex + Players.Count; i++)
            {
                array[i] = playerTileArr[i];
            }
        }

        public int Count
        {
            get
            {
                // Counts inner controls, not tiles, so it can differ from Players.Count if the two
                // collections fall out of step; it hides the base Count, which reads the tile
                // list.
                return m_SyncGroup.Count;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return m_SyncGroup.IsReadOnly;
            }
        }

        /// <summary>
        /// Check whether the sync group contains the specified player
        /// </summary>
        /// <param name="player">Player to check</param>
        /// <returns>true if succeeded otherwise false</returns>
        public override bool Contains(IPlayer player)
        {
            // Tile, tile.Player and tile.Player.Player are each null-checked before the inner
            // group is asked, so a non-tile or partly built tile returns false instead of
            // throwing.
            IExtendedPlayerTileView SyncGroupPlayer = player as IExtendedPlayerTileView;
            return (
                    SyncGroupPlayer != null &&
                    SyncGroupPlayer.Player != null &&
                    SyncGroupPlayer.Player.Player != null &&
                    m_SyncGroup.Contains(SyncGroupPlayer.Player.Player)
                   );
        }

        public System.Collections.Generic.IEnumerator<IPlayer> GetEnumerator()
        {
            // Yields the tiles held in Players.
            foreach (IExtendedPlayerTileView player in Players)
            {
                // Deferred iterator over the live list; adding or removing members while
                // enumerating makes the List enumerator throw InvalidOperationException.
                yield return player;
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
