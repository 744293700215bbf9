/*
 * Keeps a stack of pre-built player tiles so that opening a video tile can reuse one instead of
 * building it, and relays remote play, pause, rate, seek and image requests to tiles found through
 * the workspace service. Injecting the WorkItem must come first: it stores the work item, sets the
 * video quality preference and fills the stack with an initial batch. Tiles leave the stack
 * through GetPlayerTileFromCache and come back through the PlayerTileClosing subscription, which
 * returns them to the stack or disposes them once the stack is at its cap. Every method that
 * touches the stack first moves itself onto the UI thread of ReviewHelper's sync control, so the
 * stack is only read or changed on that thread.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Microsoft.Practices.ObjectBuilder;
using schemas.syravex.com._2010._04._12.NextivaWS;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Services.Interface.Data;
using Syravex.Video.Modules.Services.Interface.Services;
using Syravex.Video.Modules.Player.Properties;
using Syravex.VideoSolutions.Business.Client;
using Syravex.VideoSolutions.Business.Common;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using System.Collections.Generic;


namespace Syravex.Video.Modules.Player.Services
{
    public class PlayerService :  IPlayerService ,IPlayerServiceContract 
    {
         /// <summary>
         /// Lets CreateCachedPlayers pass itself to Control.Invoke when it is called off the UI
         /// thread.
         /// </summary>
         private delegate void CreateCachedPlayersHandler(int count);
        private Microsoft.Practices.CompositeUI.WorkItem m_WorkItem;


        /// <summary>
        /// Lets GetPlayerTileFromCache run itself on the UI thread through Control.Invoke and hand
        /// its result back.
        /// </summary>
        private delegate IPlayerTile GetPlayerTileFromCacheHandler();

        /// <summary>
        /// Holds the idle, ready-made tiles. Because it is a stack, the tile returned most recently
        /// is the first one handed out again.
        /// </summary>
        private Stack<ExtendedPlayerTileView> m_ExtendedCachedPlayers;

        /// <summary>
        /// Number of tiles built in one batch when the WorkItem is injected.
        /// </summary>
        private const int INITIAL_CACHED_PLAYERS_COUNT = 16;

        /// <summary>
        /// Upper bound on cached tiles. It stops idle-time growth, and closed tiles stop going back
        /// into the stack once the count reaches it.
        /// </summary>
        private const int MAX_CACHED_PLAYERS_COUNT = 64;

        public PlayerService()
        {
            
            m_ExtendedCachedPlayers = new Stack<ExtendedPlayerTileView>();
            
        }

       

        /// <summary>
        /// Adds one tile per idle event until the stack holds 64. At that point the handler removes
        /// itself from Application.Idle so that later idle events cost nothing.
        /// </summary>
        void Application_Idle(object sender, EventArgs e)
        {
           if (GetPlayerCount() < MAX_CACHED_PLAYERS_COUNT)
                    {
                CreateCachedPlayers(1);
            }
            else
            {
                Application.Idle -= Application_Idle;
            }
        }

        /// <summary>
        /// Current number of idle tiles in the stack; this does not count tiles that are in use.
        /// </summary>
        private int GetPlayerCount()
        {
           int playerCount = 0;
                playerCount = m_ExtendedCachedPlayers.Count;
            return playerCount;
        }

        /// <summary>
        /// Builds count new tiles and pushes them. Control.Invoke is synchronous, so a caller on
        /// another thread blocks until every tile has been built on the UI thread.
        /// </summary>
        private void CreateCachedPlayers(int count)
        {  
            if(ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                CreateCachedPlayersHandler dlg = new CreateCachedPlayersHandler(CreateCachedPlayers);
                ReviewHelper.Instance.UISyncContextControl.Invoke(dlg , new object[] {count});
                return;
            }

            for (int i = 0; i < count; i++)
            {
                // GetNewPlayerTile always constructs an ExtendedPlayerTileView, so this cast never
                // yields null.
                m_ExtendedCachedPlayers.Push(GetNewPlayerTile() as ExtendedPlayerTileView);

                ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, string.Format("Creating cached player {0}", GetPlayerCount()));

                // Progress is only reported for batch builds. For the initial batch of 16,
                // ModuleLoadProgressChanged fires 16 times, each with 5; single-tile idle growth
                // fires nothing.
                if (count > 1)
                {
                    //Send messages of loading
                    m_WorkItem.RootWorkItem.RootWorkItem.EventTopics["ModuleLoadProgressChanged"].Fire(
                        this,
                        new EventArgs<int>(5),
                        this.m_WorkItem.RootWorkItem, PublicationScope.Global);
                }
            }
        }

         /// <summary>
         /// Injected by the CompositeUI container. Everything else in the class reads m_WorkItem,
         /// so this setter has to run before any other member is used.
         /// </summary>
         [ServiceDependency]
         public WorkItem WorkItem
        {
            

            set
            {
                // Assigned before CreateCachedPlayers below, which uses m_WorkItem for SmartParts
                // and for the event topics.
                m_WorkItem = value;

                var propertyService  = m_WorkItem.Services.Get<IPropertyService>();
                if (propertyService != null && propertyService.Contains("Video Quality Mode"))
                    {
                    // The static preference is true only when the stored value is exactly "Best
                    // Quality". It is set before the initial tiles are built.
                    NextivaVideoControlPreferences.IsImprovedVideoQuality = propertyService["Video Quality Mode"] == "Best Quality";
                }
                else
                {
                    // With no property service or no stored setting, the preference defaults to
                    // false.
                    NextivaVideoControlPreferences.IsImprovedVideoQuality = false;
                }
                


                CreateCachedPlayers(INITIAL_CACHED_PLAYERS_COUNT);
              
            }
        }

      

       
        /// <summary>
        /// Takes back a closing tile. A tile is kept only if it is an ExtendedPlayerTileView, the
        /// stack is below 64, it is not already in the stack, and its inner player chain is not
        /// null. Otherwise it is removed from SmartParts and disposed.
        /// </summary>
        [ EventSubscription("PlayerTileClosing", ThreadOption.UserInterface) ]
        public void OnPlayerClose(object sender, Syravex.Video.Modules.Infrastructure.Interface.EventArgs<IPlayerTile> p)
        {
            // The subscription already asks for the UI thread. This check covers direct calls from
            // other threads by re-invoking on the sync control with the same arguments.
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                Syravex.Video.Modules.Infrastructure.Interface.GenericEventHandler<object, Syravex.Video.Modules.Infrastructure.Interface.EventArgs<IPlayerTile>> dlg = this.OnPlayerClose;
                ReviewHelper.Instance.UISyncContextControl.Invoke(dlg, new object[] { sender, p });
                return;
            }
            // A tile of any other type, or null, is only logged; it is neither cached nor
            // disposed.
            if (p.Data as ExtendedPlayerTileView != null)
            {
                if (GetPlayerCount() < MAX_CACHED_PLAYERS_COUNT)
                {

                        //'ve been cached, so no need to do anything
                    if (m_ExtendedCachedPlayers.Contains(p.Data as ExtendedPlayerTileView))
                    {
                        // Pushing the same instance twice would let two callers later pop the same
                        // tile, so the duplicate is logged and ignored.
                        ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Error!trying to put a tile that is cached in the cache!!");
                        return;
                    }
                    // Only tiles with a working inner player are worth reusing.
                    if ((p.Data as ExtendedPlayerTileView).Player != null && (p.Data as ExtendedPlayerTileView).Player.Player != null)
                    {
                        ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "Returning player to cache");
                        // The tile is pushed first, then deselected and its tooltips cleared, so
                        // it comes out of the stack in a neutral state.
                        m_ExtendedCachedPlayers.Push(p.Data as ExtendedPlayerTileView);
                        (p.Data as ExtendedPlayerTileView).Selected = false;
                        ReviewHelper.Instance.WriteToLog(TraceLevel.Info, string.Format("The cache now have {0} players.", GetPlayerCount()));

                        NextivaVideoControlUtils.DisposeToolTips((p.Data as ExtendedPlayerTileView).Player.Player);

                    }
                    else
                    {
                        ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Invalid inner player, the inner player is null.");
                        // An unusable tile is taken out of the work item before it is disposed, so
                        // the work item keeps no reference to a disposed control.
                        m_WorkItem.SmartParts.Remove(p.Data);
                        (p.Data as ExtendedPlayerTileView).UnregisterFromEvents();
                        (p.Data as ExtendedPlayerTileView).Dispose();
                    }
                }
                else 
                {
                    // if we reached here , the queue have reached the Max items.
                    //don't add any more, simply clear the tile.
                    if (!m_ExtendedCachedPlayers.Contains(p.Data as ExtendedPlayerTileView))
                    {
                        // At the cap, the tile and its player, when present, are both removed from
                        // SmartParts before unregistering and disposing.
                        m_WorkItem.SmartParts.Remove(p.Data);
                        if ((p.Data as ExtendedPlayerTileView).Player  != null )
                        {
                            m_WorkItem.SmartParts.Remove((p.Data as ExtendedPlayerTileView).Player);
                        }
                        (p.Data as ExtendedPlayerTileView).UnregisterFromEvents();
                        (p.Data as ExtendedPlayerTileView).Dispose();
                    }
                    else
                    {
                        // A tile that is already cached is not disposed here, because the stack
                        // still holds it for reuse.
                        ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Error!trying to dispose tile that is cached!!");
                    }
                }
            }
            else
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Invalid player, the player is null.");
            }
        }

        /// <summary>
        /// Players outside tiles are never cached. A PlayerView is unregistered and disposed
        /// straight away, and any other IPlayer is ignored.
        /// </summary>
        [EventSubscription("NonTilePlayerClosing", ThreadOption.UserInterface)]
        public void OnNonTilePlayerClose(object sender, Syravex.Video.Modules.Infrastructure.Interface.EventArgs<IPlayer> e)
        {
            if (e.Data as PlayerView != null)
            {
                (e.Data as PlayerView).UnregisterFromEvents();
                (e.Data as PlayerView).Dispose();
            }
            
        }

        /// <summary>
        /// Picks the PTZ command from the three speeds. For example, (0, 0, 3) calls Zoom(3); (2,
        /// 0, 0) calls PanTiltZoom(2, 0, 0); (0, 0, 0) sends nothing.
        /// </summary>
        public void DigitalPanTiltZoom(IPlayerTile player, int panSpeed, int tiltSpeed, int zoomSpeed)
        {
            try
            {
                var ptzManager = player.PtzOverlay.PtzManager;

                // If only ZOOM is requested then call the Zoom command in order to hide the digital overlay control
                if (panSpeed == 0 && tiltSpeed == 0)
                {
                    if (zoomSpeed != 0)
                    {
                        ptzManager.Commands.Zoom(zoomSpeed);
                    }
                }
                else
                {
                    ptzManager.Commands.PanTiltZoom(panSpeed, tiltSpeed, zoomSpeed);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                // A bare throw rethrows the original exception with its stack trace after it has
                // been logged.
                throw;
            }

        }


        /// <summary>
        /// Stops all digital PTZ movement on the tile's overlay. Failures are logged and rethrown
        /// unchanged.
        /// </summary>
        public void DigitalStopAll(IPlayerTile player)
        {
            try
            {
                var ptzManager = player.PtzOverlay.PtzManager;
                ptzManager.Commands.StopAll();
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                throw;
            }
        }

        #region IPlayerService Members

        /// <summary>
        /// Hands out the most recently cached tile. If the stack is empty it builds a fresh tile,
        /// which is returned directly and not pushed. The Invoke result is cast back to IPlayerTile
        /// for callers off the UI thread.
        /// </summary>
        public IPlayerTile GetPlayerTileFromCache()
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GetPlayerTileFromCacheHandler dlg = GetPlayerTileFromCache;
                return (IPlayerTile)ReviewHelper.Instance.UISyncContextControl.Invoke(dlg);
            }

            var count = GetPlayerCount();
            ReviewHelper.Instance.WriteToLog(TraceLevel.Info, string.Format("Cache Count: {0}", count));
            
            if (count > 0)
            {
                
                // Logs the count the stack will have after the Pop that follows; with 5 cached it
                // logs 4.
                ReviewHelper.Instance.WriteToLog(TraceLevel.Info, string.Format("The cache now have {0} players.", (GetPlayerCount() - 1).ToString()));
                return m_ExtendedCachedPlayers.Pop();
            }
            else
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "Recieved request for a cached player, but not more players left in the cache. Creting a new one");
                return GetNewPlayerTile();
            }
        }

        public IPlayer GetNewPlayer()
        {
            // AddNew both constructs the PlayerView and registers it in the work item's
            // SmartParts.
            return m_WorkItem.SmartParts.AddNew<PlayerView>();
        }

        /// <summary>
        /// Wraps a new player in an ExtendedPlayerTileView and registers the tile as a smart part.
        /// Going past 64 only logs a warning; the tile is still created.
        /// </summary>
        private IPlayerTile GetNewPlayerTile()
        {
            IPlayer player = GetNewPlayer();
            ExtendedPlayerTileView tile = new ExtendedPlayerTileView(player as PlayerView);
            m_WorkItem.SmartParts.Add(tile);
            ReviewHelper.Instance.WriteToLog(TraceLevel.Info, string.Format("Pre ADD To Cache player Count: {0}", GetPlayerCount()));
            if (ExtendedPlayerTileView.Counter > MAX_CACHED_PLAYERS_COUNT)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Warning, "The number of PLayer exceeded the maximum cache");
            }
            return tile;
        }


        /// <summary>
        /// Failures while saving the image are logged and rethrown unchanged.
        /// </summary>
        public void SavePlayerImage(IPlayer player, string path)
        {
            try
            {
                player.SaveImage(path);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                throw;
            }
        }

        #endregion

        #region IPlayerServiceContract Members

        /// <summary>
        /// An explicit interface implementation, so it can only be called through
        /// IPlayerServiceContract. It returns an empty array when the ID matches no player tile.
        /// </summary>
        byte[] IPlayerServiceContract.GetImage(WorkspaceTileID tile)
        {
            var workspaceService = m_WorkItem.Services.Get<IWorkSpaceService>();
            var t = workspaceService.GetTileByID(tile.ResourceID) as IPlayerTile;

            if (t != null)
            {
                return t.GetBitmap();
            }

            return new byte[0];
        }

        /// <summary>
        /// Play, Pause, SetRate and SeekTo share a pattern. A null ID throws; an ID that matches no
        /// player tile only logs a warning and returns normally.
        /// </summary>
        public void Play(WorkspaceTileID tile)
        {
            if (tile == null)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "WorkspaceTileID cannot be null");
                throw new Exception("WorkspaceTileID cannot be null");
            }

            try
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "Play tile from WCF service. Tile id: " + tile.ResourceID);
                var workspaceService = m_WorkItem.Services.Get<IWorkSpaceService>();
                var t = workspaceService.GetTileByID(tile.ResourceID) as IPlayerTile;
                if (t != null)
                {
                    t.Play();
                }
                else
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Warning, "Could not retrieve player from given tile.");
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Could not invoke 'play' method due to this error: " + ex.Message);
                // The new exception carries only the original message text, not the original
                // exception or its stack trace.
                throw new Exception("Could not invoke 'play' method due to this error: " + ex.Message);
            }
        }

        public void Pause(WorkspaceTileID tile)
        {
            if (tile == null)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "WorkspaceTileID cannot be null");
                throw new Exception("WorkspaceTileID cannot be null");
            }

            try
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "Pause tile from WCF service. Tile id: " + tile.ResourceID);
                var workspaceService = m_WorkItem.Services.Get<IWorkSpaceService>();
                var t = workspaceService.GetTileByID(tile.ResourceID) as IPlayerTile;
                if (t != null)
                {
                    t.Pause();
                }
                else
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Warning, "Could not retrieve player from given tile.");
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Could not invoke 'Pause' method due to this error: " + ex.Message);
                throw new Exception("Could not invoke 'Pause' method due to this error: " + ex.Message);
            }
        }

        /// <summary>
        /// The rate is passed to the tile's Rate property as given.
        /// </summary>
        public void SetRate(WorkspaceTileID tile, double rate)
        {
            if (tile == null)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "WorkspaceTileID cannot be null");
                throw new Exception("WorkspaceTileID cannot be null");
            }

            try
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "Set rate of tile from WCF service. Tile id: " + tile.ResourceID);
                var workspaceService = m_WorkItem.Services.Get<IWorkSpaceService>();
                var t = workspaceService.GetTileByID(tile.ResourceID) as IPlayerTile;
                if (t != null)
                {
                    t.Rate = rate;
                }
                else
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Warning, "Could not retrieve player from given tile.");
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Could not invoke 'SetRate' method due to this error: " + ex.Message);
                throw new Exception("Could not invoke 'SetRate' method due to this error: " + ex.Message);
            }
        }

        /// <summary>
        /// Moves the tile's playback position to the given time through IPlayerTile.Seek.
        /// </summary>
        public void SeekTo(WorkspaceTileID tile, DateTime time)
        {
            if (tile == null)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "WorkspaceTileID cannot be null");
                throw new Exception("WorkspaceTileID cannot be null");
            }

            try
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "Set Time of tile from WCF service. Tile id: " + tile.ResourceID);
                var workspaceService = m_WorkItem.Services.Get<IWorkSpaceService>();
                var t = workspaceService.GetTileByID(tile.ResourceID) as IPlayerTile;
                if (t != null)
                {
                    t.Seek(time);
                }
                else
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Warning, "Could not retrieve player from given tile.");
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Could not invoke 'SetRate' method due to this error: " + ex.Message);
                throw new Exception("Could not invoke 'SetRate' method due to this error: " + ex.Message);
            }
        }
        #endregion
    }
}
