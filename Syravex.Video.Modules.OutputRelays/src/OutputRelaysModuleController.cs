/*
 * Puts a button on the tile top bar that opens a modal output relay toolbar for the camera playing
 * in a tile. When the selected tile changes, the button is disabled. If the new tile plays live
 * video from a camera, that camera's relays are fetched through the relay service on a background
 * delegate. The button is enabled again on the UI thread only when the result belongs to the
 * latest requested camera and holds at least one relay. m_requestedCamera, m_loadedCamera and
 * m_outputRelays are shared between the UI thread and the background load under
 * m_outputRelaysLock. Run creates the service and the button that both paths use, so it has to run
 * first.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Infrastructure.UI.WorkSpaces;
using Syravex.Video.Modules.OutputRelays.Constants;
using Syravex.Video.Modules.OutputRelays.Services;


namespace Syravex.Video.Modules.OutputRelays
{
    public class OutputRelaysModuleController : WorkItemController
    {

        #region Member Variables

        /// <summary>
        /// Holds the relays of m_loadedCamera. Each load replaces the whole list rather than
        /// changing it, and it starts empty so Count checks work before any load.
        /// </summary>
        private List<IReviewOutputRelay> m_outputRelays = new List<IReviewOutputRelay>();
        /// <summary>
        /// Guards m_requestedCamera, m_loadedCamera and m_outputRelays, which the UI thread and the
        /// thread-pool load both read and write.
        /// </summary>
        private readonly object m_outputRelaysLock = new object();
        /// <summary>
        /// Holds the camera of the currently selected live tile, or null when the selection has
        /// none; loads for any other camera are discarded.
        /// </summary>
        private IReviewCamera m_requestedCamera = null;
        /// <summary>
        /// Holds the camera whose relays m_outputRelays holds; the button is enabled only when it
        /// equals m_requestedCamera.
        /// </summary>
        private IReviewCamera m_loadedCamera = null;
        private IOutputRelayService m_outputRelayService = null;
        private NGImageButton m_toggleOutputRelaysButton;
        private ToggleOutputRelaysToolbarView m_outputRelaysToolbarView;
        #endregion //Member Variables

        #region IModuleController Members

        /// <summary>
        /// Registers the relay service before the button exists, so the service is in place before
        /// any tile change can start a load.
        /// </summary>
        public override void Run()
        {
            AddServices();

            ExtendMenu();
        }

        #endregion // IModuleController Members

        #region Private methods

        /// <summary>
        /// Adding proxy services
        /// </summary>
        private void AddServices()
        {
            
            //Add proxy services
            OutputRelayService = WorkItem.RootWorkItem.Services.AddNew<OutputRelayService, IOutputRelayService>();
         }


        #region menu items

        private void ExtendMenu()
        {

            #region ToggleOutputRelaysButton

            // The button is added as a smart part of this WorkItem, so it lives as long as the
            // WorkItem does.
            m_toggleOutputRelaysButton = WorkItem.SmartParts.AddNew<NGImageButton>();
            m_toggleOutputRelaysButton.DefaultImageName = "OutputRelays.png";
            m_toggleOutputRelaysButton.HoverImageName = "OutputRelays_Hover.png";
            m_toggleOutputRelaysButton.DisabledImageName = "OutputRelays_Disabled.png";
            // The chained assignment gives Name and AccessibleName the same value.
            m_toggleOutputRelaysButton.AccessibleName = m_toggleOutputRelaysButton.Name = "ToggleOutputRelay";
            
            // Shortcut is set before ToolTip, so if GetShortcut throws, the tooltip stays unset
            // and only the shortcut is reset below.
            try
            {
                m_toggleOutputRelaysButton.Shortcut = ShortCutHelper.GetShortcut("OutputRelays");
                m_toggleOutputRelaysButton.ToolTip = ReviewLocalizationManager.Instance.LocalizeString("toggle output relays");
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.Message);
                m_toggleOutputRelaysButton.Shortcut = System.Windows.Forms.Shortcut.None;
            }
            // Wraps the button as a header item so it can be placed on the shared top bar.
            ExtendedToolBarMenuItemWrapper OutputRelaysMenu = ExtendedToolBarMenuItemWrapper.CreateNewHeaderItem(m_toggleOutputRelaysButton, "OutputRelays");

            // The extension site is looked up on the root WorkItem, so the button appears in the
            // shell's tile top bar rather than in a site local to this module.
            WorkItem.RootWorkItem.UIExtensionSites["TileTopBar"].Add(OutputRelaysMenu);

            // Clicking the button executes ToggleOutputRelayCommand, and the CommandHandler
            // attribute below routes that command to ShowOutputRelaysCommand.
            WorkItem.Commands[CommandNames.ToggleOutputRelayCommand].AddInvoker(m_toggleOutputRelaysButton, "Click");
            #endregion // m_toggleOutputRelaysButton
        }

        /// <summary>
        /// button commands
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        [CommandHandler(CommandNames.ToggleOutputRelayCommand)]
        public void ShowOutputRelaysCommand(object sender, EventArgs args)
        {
            ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, "OutpuRelay - ShowToggleOutputRelayToolbar");
            try
            {
                // When args is not an EventArgs<ITile>, the selected tile from the workspace
                // service is used instead.
                IPlayer player = GetPlayerFromEventArgs(args as EventArgs<ITile>);
                // Nothing is shown for an empty tile or for content that is not a camera.
                if (player != null && player.PlayingItem != null)
                {
                    IReviewCamera camera = player.PlayingItem.ContentItem as IReviewCamera;
                    if (camera != null)
                    {
                        ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, String.Format("Show OutputRelays for camera {0}", camera.Name));
                        ExtendedWindowSmartPartInfo sm = new ExtendedWindowSmartPartInfo();
                        sm.Title = ReviewLocalizationManager.Instance.LocalizeString("output relay toolbar");
                        sm.Modal = true;
                        // CreateExtendedWindowSmartPartInfo changes and returns the same instance,
                        // so Title and Modal set above are kept.
                        sm = CreateExtendedWindowSmartPartInfo(sm);
                        // A new view is created for each opening; ShowORToolbarDialogUIThread
                        // removes it again after the dialog returns.
                        m_outputRelaysToolbarView = WorkItem.SmartParts.AddNew<ToggleOutputRelaysToolbarView>(SmartPartsNames.OutputRelaysToolBarView);
                        // The presenter gets the list that m_outputRelays references at this
                        // moment. A later load swaps the field to a new list, so the open view
                        // keeps this one.
                        m_outputRelaysToolbarView.Presenter.OutputRelays = m_outputRelays;
                        ExtendedWindowWorkSpace workSpace = WorkItem.Workspaces[WorkspaceNames.ExtendedModalWindowAutoDispose] as ExtendedWindowWorkSpace;
                        // The closing handler is attached on each opening and detaches itself when
                        // this view closes, so handlers do not pile up across openings.
                        WorkItem.Workspaces[WorkspaceNames.ExtendedModalWindowAutoDispose].SmartPartClosing += new EventHandler<WorkspaceCancelEventArgs>(OutputRelaysToolbar_SmartPartClosing);
                        ShowORToolbarDialogUIThread(camera, sm, workSpace);
                    }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                // The exception is logged and then rethrown with its stack intact, so the
                // command's caller still sees the failure.
                throw;
            }
        }

        /// <summary>
        /// Matches ShowORToolbarDialogUIThread so that method can post itself to the UI thread with
        /// BeginInvoke.
        /// </summary>
        private delegate void ShowDialogORToolbarUIThreadDelegate(IReviewCamera camera, ExtendedWindowSmartPartInfo sm, ExtendedWindowWorkSpace workSpace);
        

        #endregion

        /// <summary>
        /// ThreadOption.UserInterface makes the event broker call this on the UI thread, so the
        /// button can be changed directly.
        /// </summary>
        [EventSubscription(EventTopicNames.SeletectedTileChangedEvent, ThreadOption.UserInterface)]
        public void OnSeletectedTileChangedEvent(object sender, SelectedTileChangedEventArgs e)
        {
            try
            {
                // The button is disabled first so it stays off for tiles without a camera or
                // relays and while a load is still pending.
                m_toggleOutputRelaysButton.Enabled = false;
                // Clearing the requested camera makes a load still running for the previous tile
                // discard its result, and it keeps SetOutputRelaysButtonEnabledInUIThread from
                // enabling the button.
                lock (m_outputRelaysLock) { m_requestedCamera = null; }
                if (e != null)
                {
                    IPlayer tile = e.NewTile as IPlayer;
                    // Only live video with a playing item qualifies; tiles in any other play mode
                    // leave the button disabled.
                    if (tile != null && tile.PlayMode == ContentType.LiveVideo && tile.PlayingItem != null)
                    {
                        IReviewCamera camera = tile.PlayingItem.ContentItem as IReviewCamera;
                        if (camera != null)
                        {
                            // The requested camera is set before the load starts so the comparison
                            // in LoadSupportedOutputRelays sees it. Example: the user selects
                            // camera A and then camera B before A's load ends; A's result fails
                            // camera == m_requestedCamera and is dropped, and only B's is stored.
                            lock (m_outputRelaysLock) { m_requestedCamera = camera; }
                            CheckHasOutputRelaysAsync(camera);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.Message), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

            }

        }
        private void CheckHasOutputRelaysAsync(IReviewCamera camera)
        {
            //enumerate outputs form site
            GenericEventHandler<IReviewCamera> svr = new GenericEventHandler<IReviewCamera>(LoadSupportedOutputRelays);
            // The delegate's BeginInvoke runs LoadSupportedOutputRelays on a thread-pool thread.
            // The delegate itself is passed as AsyncState so the callback can call EndInvoke on
            // it.
            svr.BeginInvoke(camera, new AsyncCallback(OnLoadSupportedOutputRelaysCompleted), svr);
           

        }

        private void LoadSupportedOutputRelays(IReviewCamera camera)
        {
            // The service call runs outside the lock, so a slow fetch does not block the UI thread
            // when it takes the lock on a tile change.
            List<IReviewOutputRelay> relays = OutputRelayService.GetOutputRelaysFromCamera(camera);
            lock (m_outputRelaysLock)
            {
                // Reference comparison: only the result for the camera still requested is kept,
                // together with the camera it belongs to.
                if (camera == m_requestedCamera)
                {
                    m_outputRelays = relays;
                    m_loadedCamera = camera;
                }
            }
        }

        private void OnLoadSupportedOutputRelaysCompleted(IAsyncResult res)
        {
            try
            {
                GenericEventHandler<IReviewCamera> svr = res.AsyncState as GenericEventHandler<IReviewCamera>;
                // EndInvoke rethrows any exception from LoadSupportedOutputRelays, such as a
                // failed service call, and it is reported by the catch below. This callback runs
                // on the thread-pool thread.
                svr.EndInvoke(res);
                // This is only a first check; the deciding test against the current camera is made
                // under the lock on the UI thread.
                if (m_outputRelays.Count > 0)
                {
                    SetOutputRelaysButtonEnabledInUIThread();
                }
            }
            catch(Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("an error occurred while loading supported output relays"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        private void SetOutputRelaysButtonEnabledInUIThread()
        {
            // When called from the callback thread, InvokeRequired is true and the method posts
            // itself to the button's thread; that second call takes the else branch.
            if (m_toggleOutputRelaysButton.InvokeRequired)
            {
                GenericEventHandler sh = new GenericEventHandler(SetOutputRelaysButtonEnabledInUIThread);
                m_toggleOutputRelaysButton.BeginInvoke(sh, null);
            }
            else
            {
                lock (m_outputRelaysLock)
                {
                    // The check is repeated because the selection may change between the end of
                    // the load and this posted call. For example, moving to an empty tile sets
                    // m_requestedCamera to null and the button stays disabled.
                    if (m_requestedCamera != null && m_loadedCamera == m_requestedCamera && m_outputRelays.Count > 0)
                    {
                        m_toggleOutputRelaysButton.Enabled = true;
                    }
                }
            }

        }

        /// <summary>
        /// Prefers the tile carried in the event arguments; with null arguments it falls back to
        /// the workspace's selected tile.
        /// </summary>
        private IPlayer GetPlayerFromEventArgs(EventArgs<ITile> playerArgs)
        {
            IPlayer player = null;
            if (playerArgs != null)
            {
                player = playerArgs.Data as IPlayer;
            }
            else
            {
                player = GetSelectedPlayerFromTile();
            }
            return player;
        }

        private IPlayer GetSelectedPlayerFromTile()
        {
            IPlayer tile = null;
            // Returns null when no workspace service is registered or the selected tile is not a
            // player, and the command then shows nothing.
            IWorkSpaceService workSpaceService = WorkItem.Services.Get<IWorkSpaceService>();
            if (workSpaceService != null)
            {
                if (workSpaceService.SelectedTile != null)
                {
                    tile = workSpaceService.SelectedTile as IPlayer;
                }
            }
            return tile;
        }

        /// <summary>
        /// Fixes the dialog at 250 wide by 280 high with a fixed border and no maximize or minimize
        /// box, centered and topmost, and returns the same instance it was given.
        /// </summary>
        private ExtendedWindowSmartPartInfo CreateExtendedWindowSmartPartInfo(ExtendedWindowSmartPartInfo sm)
        {
            sm.MaximizeBox = false;
            sm.MinimizeBox = false;
            sm.Height = 280;
            sm.Width = 250;
            sm.TopMost = true;
            sm.Icon = SkinManager.Instance.GetIcon("ApplicationIcon.ico");
            sm.FormStartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            sm.DockStyle = System.Windows.Forms.DockStyle.Fill;
            sm.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;

            return sm;
        }

        private void ShowORToolbarDialogUIThread(IReviewCamera camera, ExtendedWindowSmartPartInfo sm, ExtendedWindowWorkSpace workSpace)
        {
            // Off the UI thread, the call is posted with its arguments to the UI sync control and
            // returns at once, without waiting for the dialog.
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                ShowDialogORToolbarUIThreadDelegate ui = new ShowDialogORToolbarUIThreadDelegate(ShowORToolbarDialogUIThread);
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(ui, new object[] { camera, sm, workSpace });
            }
            else
            {
                // Once ShowDialog returns, the view is taken out of SmartParts if it is still
                // registered under its name, which avoids removing it twice.
                workSpace.ShowDialog(m_outputRelaysToolbarView, sm);
                if (WorkItem.SmartParts.Contains(SmartPartsNames.OutputRelaysToolBarView))
                {
                    WorkItem.SmartParts.Remove(m_outputRelaysToolbarView);
                }
            }
        }

        /// <summary>
        /// Close smart part (Clean Up)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OutputRelaysToolbar_SmartPartClosing(object sender, WorkspaceCancelEventArgs e)
        {
            // SmartPartClosing is raised for every smart part in that workspace, so only this view
            // type triggers the notification and the unsubscribe.
            if (e.SmartPart is ToggleOutputRelaysToolbarView)
            {
                // Publishes OutputRelayViewClosed from the presenter's WorkItem with global scope,
                // so subscribers outside this WorkItem receive it too.
                m_outputRelaysToolbarView.Presenter.WorkItem.EventTopics[EventTopicNames.OutputRelayViewClosed].Fire(this, EventArgs.Empty, m_outputRelaysToolbarView.Presenter.WorkItem, PublicationScope.Global);

                // Removing with a new delegate instance works because delegates compare equal by
                // target and method.
                WorkItem.Workspaces[WorkspaceNames.ExtendedModalWindowAutoDispose].SmartPartClosing -= new EventHandler<WorkspaceCancelEventArgs>(OutputRelaysToolbar_SmartPartClosing);
            }
        }
        #endregion // Private methods

        /// <summary>
        /// Set once in AddServices and read by the background load.
        /// </summary>
        private IOutputRelayService OutputRelayService
        {
            get { return m_outputRelayService; }
            set { m_outputRelayService = value; }
        }
    }
}
