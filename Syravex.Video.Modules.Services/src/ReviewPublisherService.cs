/*
 * Relays workspace, tile, player and layout events from the Composite UI event broker to
 * subscribers of the review subscription callback contract. Each broker handler runs on the thread
 * its EventSubscription attribute names. It turns the UI-side argument (tiles, players, mouse
 * events, workspace config) into a data object and calls the matching callback-contract overload.
 * That overload passes the object to the inherited FireEvent. Most handlers catch their own
 * exceptions and write them to the review log, so a failing relay does not reach the broker's
 * publisher.
 */
using System;
using System.ServiceModel;
using System.Diagnostics;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Services.Interface;
using Syravex.Video.Modules.Services.Interface.Data;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using ServiceModelEx;
using Microsoft.Practices.CompositeUI.Services;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;


namespace Syravex.Video.Modules.Services
{

    /// <summary>
    /// The class is both the publishing service and an implementation of the callback contract it
    /// publishes. The contract methods in the region below are the single point where every event
    /// is handed to FireEvent.
    /// </summary>
    public class ReviewPublisherService : PublishService<IReviewSubscriptionServiceCallback>, IReviewSubscriptionServiceCallback
    {
		/// <summary>
		/// Runs once per type, before any instance exists, and assigns the nested handler to the
		/// inherited static exception helper slot.
		/// </summary>
		static ReviewPublisherService()
		{
            s_ExceptionHelper = new ExceptionHandler();
        }
		/// <summary>
		/// Sends exceptions given to the publisher helper to the review log at error level instead
		/// of the helper's default handling.
		/// </summary>
		private class ExceptionHandler : ExceptionPublisherHelper
		{
			/// <summary>
			/// Writes two entries per exception: a fixed marker line, then the full exception text
			/// with its stack trace.
			/// </summary>
			public override void PublishException(Exception ex)
			{
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "OnAttachVideoReqeusted #7");
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
			}
		}

        /// <summary>
        /// Injected through the WorkItem property; the Translator lookup dereferences it, so it
        /// must be set before a layout change is relayed.
        /// </summary>
        private WorkItem m_WorkItem;
        /// <summary>
        /// Running sum of the progress values reported per module, in percentage points across all
        /// modules.
        /// </summary>
        private int m_Progress;
        /// <summary>
        /// Upper bound for m_Progress, fixed on the first progress report while m_Progress is still
        /// zero.
        /// </summary>
        private int m_Total;
        /// <summary>
        /// Name of the most recently loaded module assembly, sent as the progress description.
        /// </summary>
        private string m_LoadingModule = string.Empty;
        public ReviewPublisherService()
        {
        }

        private void RegisterToEvents()
        {

        }

        /// <summary>
        /// Background means the broker calls this on a worker thread, not the UI thread.
        /// </summary>
        [EventSubscription("LiveTaskChanged", ThreadOption = ThreadOption.Background)]
        public void OnLiveTaskChanged(object sender, EventArgs<TaskChangedEventInfo> e)
        {	
            // Overload resolution picks the single-argument contract method, which publishes the
            // unchanged payload.
            OnLiveTaskChanged(e.Data);
        }

        [EventSubscription("RecordedTaskChanged", ThreadOption = ThreadOption.Background)]
        public void OnRecordedTaskChanged(object sender, EventArgs<TaskChangedEventInfo> e)
        {
            OnRecordedTaskChanged(e.Data);
        }

        [EventSubscription("VideoDisplayTaskChanged", ThreadOption = ThreadOption.Background)]
        public void OnVideoDisplayTaskChanged(object sender, EventArgs<TaskChangedEventInfo> e)
        {
            OnVideoDisplayTaskChanged(e.Data);
        }

        /// <summary>
        /// A tile-closed event with no tile data is dropped; otherwise the tile info is wrapped and
        /// published.
        /// </summary>
        [EventSubscription("WorkspaceTileClosed", ThreadOption = ThreadOption.Background)]
        public void OnTileClosed(object sender, EventArgs<WorkspaceTileInfo> e)
        {
            try
            {
                // Without this check a closed event with no tile would publish an empty
                // TileEventInfo.
                if (e.Data != null)
                {
                    TileEventInfo eventInfo = new TileEventInfo();
                    eventInfo.Tile = e.Data;
                    OnTileClosed(eventInfo);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Only tiles that also implement IWorkspaceTile are published; other ITile kinds are
        /// ignored.
        /// </summary>
        [EventSubscription("TileOpened", ThreadOption = ThreadOption.Background)]
        public void OnTileOpened(object sender,EventArgs<Infrastructure.Interface.ITile> e)
        {
            try
            {
                // The 'as' cast yields null for non-workspace tiles, which skips the publish
                // without throwing.
                IWorkspaceTile workspaceTile = e.Data as IWorkspaceTile;
                if (workspaceTile != null)
                {
                    TileEventInfo eventInfo = new TileEventInfo();
                    WorkspaceTileInfo tileInfo = workspaceTile.WorkspaceTileInformation;
                    eventInfo.Tile = tileInfo;
                    OnTileOpened(eventInfo);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// The tile must be both a workspace tile and a player, because the info needs the tile
        /// description plus the player's frame time and picture.
        /// </summary>
        [EventSubscription("AttachPlayerImageRequested", ThreadOption = ThreadOption.Background)]
        public void OnAttachPlayerImageRequested(object sender, EventArgs<Infrastructure.Interface.ITile> args)
        {
            try
            {
                // Both casts run on the same object, so a tile implementing only one interface is
                // ignored.
                IWorkspaceTile workspaceTile = args.Data as IWorkspaceTile;
                IPlayer player = args.Data as IPlayer;

                if (workspaceTile != null && player != null)
                {
                    // The frame time and bitmap are read on the broker's background thread at the
                    // moment of the event, so they reflect the player's state then.
                    TileAttachmanetInfo eventArgument = new TileAttachmanetInfo(workspaceTile.WorkspaceTileInformation, player.CurrentFrameTime, player.GetBitmap());
                    OnAttachPlayerImageRequested(eventArgument);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Same tile/player requirement as the image request, but only the frame time is captured,
        /// with no bitmap.
        /// </summary>
        [EventSubscription("AttachVideoRequested", ThreadOption = ThreadOption.Background)]
        public void OnAttachVideoReqeusted(object sender, EventArgs<Infrastructure.Interface.ITile> args)
        {
            try
            {
                // Numbered log entries trace how far a request got, from entry through
                // construction to the contract call.
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "OnAttachVideoReqeusted");
                IWorkspaceTile workspaceTile = args.Data as IWorkspaceTile;
                IPlayer player = args.Data as IPlayer;
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "OnAttachVideoReqeusted #1");
                if (workspaceTile != null && player != null)
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "OnAttachVideoReqeusted #2");
                    TileAttachmanetInfo eventArgument = new TileAttachmanetInfo(workspaceTile.WorkspaceTileInformation, player.CurrentFrameTime);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "OnAttachVideoReqeusted #3");
                    OnAttachVideoRequested(eventArgument);
                }
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "OnAttachVideoReqeusted #4");
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// UserInterface makes the broker marshal this call to the UI thread.
        /// </summary>
        [EventSubscription("SeletectedTileChangedEvent", ThreadOption = ThreadOption.UserInterface)]
        public void OnTileSelectedChanged(object sender, SelectedTileChangedEventArgs e)
        {
            try
            {
                TileEventInfo eventInfo = new TileEventInfo();
                // A null new tile still publishes, with Tile set to null, so subscribers learn
                // that no tile is selected.
                if (e.NewTile == null)
                {
                    eventInfo.Tile = null;
                }
                else
                {
                    WorkspaceTileInfo tileInfo = new WorkspaceTileInfo();
                    eventInfo.Tile = e.NewTile.WorkspaceTileInformation; 
                }

                OnTileSelectedChanged(eventInfo);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// The payload arrives as plain EventArgs, so its type is checked here rather than by the
        /// broker.
        /// </summary>
        [EventSubscription("LayoutChangedEvent", ThreadOption = ThreadOption.Background)]
        public void OnLayoutChanged(object sender, System.EventArgs e)
        {
            try
            {
                // Any other payload type, or a null config, yields no publish.
                EventArgs<IWorkSpaceConfig> workSpaceConfigEvent = e as EventArgs<IWorkSpaceConfig>;
                if (workSpaceConfigEvent != null && workSpaceConfigEvent.Data != null)
                {
                    // Converts the workspace configuration into the data contract through the
                    // WorkItem's translator service.
                    LayoutInfo arg = Translator.Translate<LayoutInfo>(workSpaceConfigEvent.Data);
                    OnLayoutChanged(arg);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// The tile comes from the sender, not the event arguments, so the broker publisher must be
        /// the clicked player tile.
        /// </summary>
        [EventSubscription("PlayerMouseClicked", ThreadOption = ThreadOption.Background)]
        public void OnPlayerMouseClicked(object sender, ExtendedMouseEventArgs e)
        {
            try
            {
                // A sender that is not a player tile makes tile null; the next line then throws,
                // and the catch logs it.
                IPlayerTile tile = sender as IPlayerTile;
                PlayerTileInfo info = tile.WorkspaceTileInformation as PlayerTileInfo;
                // Maps the mouse button by enum name, so MouseButtonsInfo needs a member with the
                // same name; an unknown name makes Enum.Parse throw, and the catch logs it.
                MouseButtonsInfo mouseButton = (MouseButtonsInfo)Enum.Parse(typeof(MouseButtonsInfo), e.Button.ToString());
                MouseEventInfo sendArgs = new MouseEventInfo(mouseButton, e.Clicks, e.X, e.Y, e.Delta);
                OnPlayerMouseClicked(info, sendArgs);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// A string payload, the view's resource ID, is wrapped in ReviewWorkspaceID before
        /// publishing.
        /// </summary>
        [EventSubscription("WorkspaceViewChanged", ThreadOption = ThreadOption.Background)]
        public void OnWorskapceViewChanged(object sender, System.EventArgs e)
        {
            try
            {
                EventArgs<string> workSpaceEvent = e as EventArgs<string>;
                if (workSpaceEvent != null && workSpaceEvent.Data != null)
                {
                    // Only ResourceID is set; other members keep their defaults.
                    ReviewWorkspaceID reviewWorkspaceID = new ReviewWorkspaceID { ResourceID = workSpaceEvent.Data };

                    OnWorskapceViewChanged(reviewWorkspaceID);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Stores the loaded module's assembly simple name so the next progress report can describe
        /// it.
        /// </summary>
        public void OnModuleLoaded(object sender, EventArgs<LoadedModuleInfo> eArgs)
        {
            m_LoadingModule = eArgs.Data.Assembly.GetName().Name;
        }

        /// <summary>
        /// Combines per-module progress into one application-wide percentage.
        /// </summary>
        public void OnModuleLoadProgressChanged(object sender, EventArgs<int> eArgs)
        {
            try
            {
                IModuleLoaderService moduleService = WorkItem.Services.Get<IModuleLoaderService>();
                if (moduleService != null)
                {
                    // Fixing the total only at zero progress keeps it stable for the rest of the
                    // load, even if more modules load later.
                    if (m_Progress == 0)
                    {
                        // Budgets 100 points per loaded module except one; with 5 loaded modules
                        // m_Total is (5 - 1) * 100 = 400.
                        m_Total = (moduleService.LoadedModules.Count - 1) * 100;
                    }
                }
                // Progress values add up across modules rather than replacing each other, so each
                // report adds that much progress.
                m_Progress += eArgs.Data;
                // Integer division rounds down: with m_Progress 50 and m_Total 400, Precentage is
                // 5000 / 400 = 12, on a fixed Total of 100.
                ApplicationLoadingProgressChangedEventInfo info = new ApplicationLoadingProgressChangedEventInfo { Total = 100, Precentage = (m_Progress * 100) / m_Total, Description = m_LoadingModule };
                OnApplicationLoadingProgressChanged(info);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());	
            }
        }

        /// <summary>
        /// Builds the same tile-plus-frame-time argument as the video attach request and publishes
        /// it as an incident request.
        /// </summary>
        [EventSubscription("CreateIncidentRequested", ThreadOption = ThreadOption.Background)]
        public void OnCreateIncidentRequested(object sender, EventArgs<ITile> args)
        {
            try
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "OnCreateIncidentReqeusted");
                IWorkspaceTile workspaceTile = args.Data as IWorkspaceTile;
                IPlayer player = args.Data as IPlayer;

                if (workspaceTile != null && player != null)
                {
                    TileAttachmanetInfo eventArgument = new TileAttachmanetInfo(workspaceTile.WorkspaceTileInformation, player.CurrentFrameTime);
                    OnCreateIncidentRequested(eventArgument);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }


        /// <summary>
        /// The payload is typed as IPlayerTile, but the workspace-tile and player views are still
        /// obtained by casting it.
        /// </summary>
        [EventSubscription("StartTrackingSession", ThreadOption = ThreadOption.Background)]
        public void OnStartTrackingSessionRequested(object sender, EventArgs<IPlayerTile> args)
        {
            // A missing event or tile publishes nothing.
            if (args == null || args.Data == null)
                return;
            var workspaceTile = args.Data as IWorkspaceTile;
            var player = args.Data as IPlayer;

            TileAttachmanetInfo eventArgument = new TileAttachmanetInfo(workspaceTile.WorkspaceTileInformation, player.CurrentFrameTime);
            try
            {
                OnStartTrackingSessionRequested(eventArgument);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        #region IReviewSubscriptionServiceCallback Members
        /// <summary>
        /// The contract methods pass their arguments unchanged to FireEvent; the broker handlers
        /// above call them, and they can also be called directly.
        /// </summary>
        public void OnTileClosed(TileEventInfo args)
        {
            	FireEvent(args);
        }

        public void OnTileOpened(TileEventInfo args)
        {
            FireEvent(args);
        }

        public void OnTileSelectedChanged(TileEventInfo args)
        {
            FireEvent(args);
        }

        public void OnLayoutChanged(LayoutInfo args)
        {
            FireEvent(args);
        }

        public void OnLiveTaskChanged(TaskChangedEventInfo args)
        {
            FireEvent(args);
        }

        public void OnCamerasTaskChanged(TaskChangedEventInfo args)
        {
            FireEvent(args);
        }

        public void OnAlarmsTaskChanged(TaskChangedEventInfo args)
        {
            FireEvent(args);
        }

        public void OnRecordedTaskChanged(TaskChangedEventInfo args)
        {
            FireEvent(args);
        }

        /// <summary>
        /// Publishes the tile and the mouse data together as one two-argument callback.
        /// </summary>
        public void OnPlayerMouseClicked(PlayerTileInfo tile, MouseEventInfo args)
        {
            FireEvent(tile, args);
        }

        public void OnApplicationStatusChanged(ApplicationStatusChangedEventInfo args)
        {
            FireEvent(args);
        }

        public void OnTourTaskChanged(TaskChangedEventInfo args)
        {
            FireEvent(args);
        }
        public void OnBookmarkTaskChanged(TaskChangedEventInfo args)
        {
            FireEvent(args);
        }

        public void OnMapTaskChanged(TaskChangedEventInfo args)
        {
            FireEvent(args);
        }

        public void OnMonitorTaskChanged(TaskChangedEventInfo args)
        {
            FireEvent(args);
        }

        public void OnExportTaskChanged(TaskChangedEventInfo args)
        {
            FireEvent(args);
        }

        public void OnTrackingTaskChanged(TaskChangedEventInfo args)
        {
            FireEvent(args);
        }

        public void OnWorskapceViewChanged(ReviewWorkspaceID args)
        {
            FireEvent(args);
        }

        public void OnAddSiteTaskChanged(TaskChangedEventInfo args)
        {
            FireEvent(args);
        }

        public void OnApplicationLoadingProgressChanged(ApplicationLoadingProgressChangedEventInfo args)
        {
        }

        public void OnVideoDisplayTaskChanged(TaskChangedEventInfo args)
        {
            FireEvent(args);
        }

        /// <summary>
        /// Wraps FireEvent in its own try, so a publish failure is logged here and the closing
        /// marker entry is still written.
        /// </summary>
        public void OnAttachVideoRequested(TileAttachmanetInfo args)
        {
            ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "OnAttachVideoReqeusted #5");
            try
            {
                FireEvent(args);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
            ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "OnAttachVideoReqeusted #6");
        }

        public void OnCreateIncidentRequested(TileAttachmanetInfo args)
        {
            FireEvent(args);
        }

        public void OnStartTrackingSessionRequested(TileAttachmanetInfo args)
        {
            FireEvent(args);
        }

        public void OnAttachPlayerImageRequested(TileAttachmanetInfo args)
        {
            FireEvent(args);
        }
        #endregion

        /// <summary>
        /// Looks up the translator from the WorkItem's services on every access rather than caching
        /// it.
        /// </summary>
        private IEntityTranslatorService Translator
        {
            get
            {
                return m_WorkItem.Services.Get<IEntityTranslatorService>();
            }
        }

        /// <summary>
        /// ServiceDependency makes Composite UI inject the owning WorkItem when the service is
        /// built.
        /// </summary>
        [ServiceDependency]
        public WorkItem WorkItem
        {
            get
            {
                return m_WorkItem;
            }
            set
            {
                // Stores the WorkItem before calling RegisterToEvents, so that call can use it.
                m_WorkItem = value;
                RegisterToEvents();
            }
        }
    }
}
