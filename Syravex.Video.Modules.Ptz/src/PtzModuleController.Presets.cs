/*
 * Handles the PTZ preset commands for the module controller: opening the preset list, running a
 * preset, adding, editing, renaming and deleting presets, showing the PTZ menu and removing the
 * lock overlay from a player tile. Each command handler builds a modal window description and
 * creates its view in WorkItem.SmartParts. It keeps the view in a field (m_EditPresetView or
 * m_AddPresetView) and hands off to a helper that re-posts itself to the UI thread through
 * UISyncContextControl before showing the dialog. When an add or edit dialog closes with OK, the
 * entered number and name go to m_PtzPresetsService through an asynchronous delegate call. A
 * completion callback then calls EndInvoke and reports any failure. The presets list cached in
 * WorkItem.State under "PresetsList" is where the next free preset number is found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Windows.Forms;

using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Library;
using Syravex.Video.Modules.Infrastructure.UI;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Infrastructure.UI.WorkSpaces;
using Microsoft.Practices.CompositeUI.WorkItems;
using System.Diagnostics.CodeAnalysis;
using Syravex.Video.Modules.Ptz.Services;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business.Client;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Microsoft.Practices.CompositeUI.Collections;
using Syravex.Video.Modules.Services.Interface;


namespace Syravex.Video.Modules.Ptz
{
    public partial class PtzModuleController : WorkItemController
    {        
        /// <summary>
        /// Removes the lock overlay that was registered in WorkItem.SmartParts under
        /// "PtzLockOverlay" plus the tile's TileID. It detaches the overlay from the player,
        /// unregisters it and disposes it, in that order. If no overlay is registered for the tile,
        /// nothing happens.
        /// </summary>
        private void RemovePtzLockOverlay(IPlayerTile player)
        {
            // Called off the UI thread, the method queues itself on the UI control with the same
            // player and returns at once. The removal then happens later on the UI thread, not
            // before this call returns.
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired == true)
            {
                GenericEventHandler<IPlayerTile> callDelegate = new GenericEventHandler<IPlayerTile>(RemovePtzLockOverlay);

                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(callDelegate, new object[] { player });
                return;                
            }

            // The key is built from the tile ID, so each tile has at most one overlay entry, and a
            // second call for the same tile finds nothing.
            if (WorkItem.SmartParts.Contains("PtzLockOverlay" + player.TileID))
            {
                Control ctrlPtzLockOverlay = WorkItem.SmartParts["PtzLockOverlay" + player.TileID] as Control;
                if (ctrlPtzLockOverlay != null && player != null)
                {
                    player.RemoveOverlayControl(ctrlPtzLockOverlay);
                    WorkItem.SmartParts.Remove(ctrlPtzLockOverlay);
                    ctrlPtzLockOverlay.Dispose();
                }
            }
        }

        /// <summary>
        /// Opens the modal preset list for the camera carried in the event args. The view is stored
        /// in m_EditPresetView before the UI-thread helper runs, because the helper reads that
        /// field rather than taking the view as a parameter.
        /// </summary>
        [CommandHandler("PresetEditCommand")]
        public void OnPresetEditCommand(object sender, EventArgs args)
        {
            ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "PTZ - OnPresetEditCommand");
            try
            {
                // If args is not an EventArgs<IReviewCamera>, camArgs is null and the access to
                // camArgs.Data below throws. The exception is logged and rethrown to the command's
                // caller.
                EventArgs<IReviewCamera> camArgs = args as EventArgs<IReviewCamera>;
                ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "Show Edit Presset View");

                ExtendedWindowSmartPartInfo sm =new ExtendedWindowSmartPartInfo(); 
                sm.Title = ReviewLocalizationManager.Instance.LocalizeString("PTZ Presets");
                sm.Modal = true;

                // CreateExtendedWindowSmartPartInfo is applied after Title and Modal are set and
                // its result replaces sm, so the returned object is the one used for the dialog.
                sm = CreateExtendedWindowSmartPartInfo(sm);
                m_EditPresetView = WorkItem.SmartParts.AddNew<EditPresetView>("EditPresetView");
                m_EditPresetView.Presenter.Camera = camArgs.Data;

                // The "ExtendedModalWindowAutoDispose" workspace is the one used by all three
                // preset dialogs in this file.
                ExtendedWindowWorkSpace workSpace = WorkItem.Workspaces["ExtendedModalWindowAutoDispose"] as ExtendedWindowWorkSpace;
                ShowDialogEditPresetUIThread(camArgs, sm, workSpace);
            }
            catch (Exception exc)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
                throw;
            }
        }

        /// <summary>
        /// Shows the preset list dialog on the UI thread, then asks for the camera's presets to be
        /// reloaded and drops the view from SmartParts. ShowDialog blocks until the window closes,
        /// so the reload request is sent only after the user is done with the dialog.
        /// </summary>
        private void ShowDialogEditPresetUIThread(EventArgs<IReviewCamera> cameraArgs, ExtendedWindowSmartPartInfo sm, ExtendedWindowWorkSpace workSpace)
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired == true)
            {
                ShowDialogEditPresetUIThreadDelegate callDelegate = new ShowDialogEditPresetUIThreadDelegate(ShowDialogEditPresetUIThread);

                // The arguments are passed in the same order as the parameters, because the
                // re-posted call binds them by position.
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(callDelegate, new object[] { cameraArgs, sm, workSpace });
                return;
            }

            workSpace.ShowDialog(m_EditPresetView, sm);

            //Load camera presets
            WorkItem.EventTopics["LoadPresetsRequested"].Fire(this, new EventArgs<IReviewCamera>(cameraArgs.Data), WorkItem, PublicationScope.Global);

            // The Contains check stops Remove from being called when the view is no longer
            // registered under "EditPresetView".
            if (WorkItem.SmartParts.Contains("EditPresetView"))
            {
                WorkItem.SmartParts.Remove(m_EditPresetView);
            }
        }

        /// <summary>
        /// Moves the preset's own camera to the preset by calling GoToPreset. On failure the error
        /// is logged, a localized message box is shown, and the exception is rethrown to the
        /// command's caller.
        /// </summary>
        [CommandHandler("PresetRunCommands")]
        public void OnPresetRunCommand(object sender, EventArgs args)
        {
            ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "PTZ - OnPresetRunCommand");
            try
            {
                IReviewPreset preset = ((EventArgs<IReviewPreset>)args).Data;
                ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, string.Format("Run Preset {0}", preset.ToString()));
                m_PtzPresetsService.GoToPreset(preset.Camera, preset);
            }
            catch (Exception exc)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Unable to run preset"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                throw;
            }

        }

        /// <summary>
        /// Opens the add-preset dialog with the lowest unused preset number already filled in.
        /// Errors are logged and shown as the localized exception message and are not rethrown.
        /// </summary>
        [CommandHandler("PresetAddCommand")]
        public void OnAddPreset(object sender, EventArgs args)
        {
            ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "PTZ - OnAddPreset");
            try
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "Show add preset view");
                IReviewCamera reviewCamera = ((EventArgs<IReviewCamera>)args).Data;
                
                ExtendedWindowSmartPartInfo sm = new ExtendedWindowSmartPartInfo(); 
                sm.Title = ReviewLocalizationManager.Instance.LocalizeString("Add Preset");
                sm.Modal = true;
                sm = CreateExtendedWindowSmartPartInfo(sm);
                sm.FormStartPosition = FormStartPosition.CenterParent;
                sm.Height = 200;

                // The list cached under "PresetsList" is the only source used to choose the
                // number. If the entry is missing or is not an IList<IReviewPreset>, the cast
                // gives null, FindNextFreePresetID returns -1, and the message box is shown
                // instead of the dialog.
                IList<IReviewPreset> lstPresets = WorkItem.State["PresetsList"] as IList<IReviewPreset>;

                int freeID = FindNextFreePresetID(lstPresets);
                if (freeID == -1)
                {
                    //Show MessageBox
                    ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("the camera cannot add this preset. please override an existing preset in order to save it."), MessageBoxButtons.OK, MessageBoxIcon.Error);
                   
                    return;
                }

                // The view is created only after a free number is found, so the early return above
                // leaves nothing registered in SmartParts.
                m_AddPresetView = WorkItem.SmartParts.AddNew<AddPresetView>("AddPresetView");


                ExtendedWindowWorkSpace workSpace = WorkItem.Workspaces["ExtendedModalWindowAutoDispose"] as ExtendedWindowWorkSpace;
                m_AddPresetView.PresetNumber = freeID;

                // The closing handler is subscribed here and unsubscribed by
                // ShowDialogAddPresetUIThread once the dialog has returned. A delegate with the
                // same target and method is equal to this one, so the later removal matches this
                // subscription.
                workSpace.SmartPartClosing += new EventHandler<WorkspaceCancelEventArgs>(workSpace_SmartPartClosing);

                ShowDialogAddPresetUIThread(reviewCamera, sm, workSpace);
            }
            catch (Exception exc)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(exc.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

        }

        /// <summary>
        /// Reuses the add-preset dialog to edit an existing preset. The args carry a tuple of
        /// camera, presets list, current name and current number. The name and number are copied
        /// into the view before it is shown, and IsUpdate is set so that the result is sent as an
        /// edit or a rename rather than as a new preset.
        /// </summary>
        [CommandHandler("PresetEditDetailsCommand")]
        public void OnUpdatePreset(object sender, EventArgs args)
        {
            ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "PTZ - OnUpdatePreset");
            try
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "Show Update preset view");
                // A direct cast is used here, so args of any other shape throw
                // InvalidCastException. That exception lands in the catch below and is shown to
                // the user.
                Tuple<IReviewCamera, IList<IReviewPreset>, String, int> data = ((EventArgs<Tuple<IReviewCamera, IList<IReviewPreset>, String, int>>)args).Data;
                IReviewCamera reviewCamera = data.Item1;

                ExtendedWindowSmartPartInfo sm = new ExtendedWindowSmartPartInfo();
                sm.Title = ReviewLocalizationManager.Instance.LocalizeString("Edit Preset");
                sm.Modal = true;
                sm = CreateExtendedWindowSmartPartInfo(sm);
                sm.FormStartPosition = FormStartPosition.CenterParent;
                sm.Height = 200;

                String presetName = data.Item3;
                int presetNumber = data.Item4;

                m_AddPresetView = WorkItem.SmartParts.AddNew<AddPresetView>("AddPresetView");
                ExtendedWindowWorkSpace workSpace = WorkItem.Workspaces["ExtendedModalWindowAutoDispose"] as ExtendedWindowWorkSpace;

                m_AddPresetView.PresetName = presetName;
                m_AddPresetView.PresetNumber = presetNumber;
                m_AddPresetView.Presenter.IsUpdate = true;

                workSpace.SmartPartClosing += new EventHandler<WorkspaceCancelEventArgs>(workSpace_SmartPartClosing);

                ShowDialogAddPresetUIThread(reviewCamera, sm, workSpace);
            }
            catch (Exception exc)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(exc.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
        }
        
        /// <summary>
        /// Shows the add/edit dialog on the UI thread and, on OK, picks the service operation from
        /// the presenter flags. IsUpdate with IsSetPosition calls EditPreset, IsUpdate alone calls
        /// RenamePreset, and no IsUpdate calls AddPreset. The number and name are read from the
        /// presenter after the dialog closes, so any values the user changed are the ones sent.
        /// </summary>
        private void ShowDialogAddPresetUIThread(IReviewCamera camera, ExtendedWindowSmartPartInfo sm, ExtendedWindowWorkSpace workSpace)
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired == true)
            {
                ShowDialogAddPresetUIThreadDelegate callDelegate = new ShowDialogAddPresetUIThreadDelegate(ShowDialogAddPresetUIThread);

                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(callDelegate, new object[] { camera, sm, workSpace });
                return;
            }

            if (workSpace.ShowDialog(m_AddPresetView, sm) == DialogResult.OK)
            {
                if (m_AddPresetView.Presenter.IsUpdate)
                {
                    if (m_AddPresetView.Presenter.IsSetPosition)
                    {
                        EditPreset(m_AddPresetView.Presenter.PresetNumber, m_AddPresetView.Presenter.PresetName, camera);
                    }
                    else
                    {
                        RenamePreset(m_AddPresetView.Presenter.PresetNumber, m_AddPresetView.Presenter.PresetName, camera);
                    }
                }
                else   
                {
                    AddPreset(m_AddPresetView.Presenter.PresetNumber, m_AddPresetView.Presenter.PresetName, camera);
                }
            }

            // The closing handler is removed whatever the dialog result was, so a Cancel does not
            // leave it subscribed before the next add or edit.
            WorkItem.Workspaces["ExtendedModalWindowAutoDispose"].SmartPartClosing -= new EventHandler<WorkspaceCancelEventArgs>(workSpace_SmartPartClosing);

            if (WorkItem.SmartParts.Contains("AddPresetView"))
            {
                WorkItem.SmartParts.Remove(m_AddPresetView);
            }
        }        

        /// <summary>
        /// Creates a preset object for the camera and number through the service, names it, and
        /// starts the add on a thread-pool thread. The method returns before the add has finished,
        /// and its outcome is reported by OnAddPresetCompleted.
        /// </summary>
        public void AddPreset(Int32 presetNumber, string presetName, IReviewCamera camera)
        {
            ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "PTZ - AddPreset");

            //Create preset
            IReviewPreset preset = m_PtzPresetsService.NewPreset(camera, presetNumber);
            preset.Name = presetName;
                        
            GenericEventHandler<IReviewPreset> addPreset = new GenericEventHandler<IReviewPreset>(AddPresetAsync);            
            // The delegate is passed as the async state so that the callback can call EndInvoke on
            // the same instance that started the call.
            addPreset.BeginInvoke(preset, new AsyncCallback(OnAddPresetCompleted), addPreset);
        }

        private void AddPresetAsync(IReviewPreset preset)
        {
            m_PtzPresetsService.AddPreset(preset.Camera, preset);
        }

        private void RenamePresetAsync(IReviewPreset preset)
        {
            m_PtzPresetsService.RenamePreset(preset.Camera, preset);
        }

        private void UpdatePresetAsync(IReviewPreset preset)
        {
            m_PtzPresetsService.UpdatePreset(preset.Camera, preset);
        }

        /// <summary>
        /// Completion callback shared by the add, edit and rename calls. EndInvoke rethrows any
        /// exception raised by the service call. A ClientSDKException whose HResult is
        /// ValidationAlreadyExists is shown as a duplicate-name warning without logging. Any other
        /// exception is logged and shown with the generic "adding preset" error text.
        /// </summary>
        private void OnAddPresetCompleted(IAsyncResult res)
        {
            try
            {
                GenericEventHandler<IReviewPreset> addPreset = res.AsyncState as GenericEventHandler<IReviewPreset>;
                addPreset.EndInvoke(res);
            }
            catch (Exception exc)
            {
                ClientSDKException csdkExc = exc as ClientSDKException;
                if (csdkExc != null && csdkExc.HResult == ClientSDKErrors.ValidationAlreadyExists)
                {
                    ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("A preset already exists with this name. Please enter a new name."), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
                    ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("An error occurred while adding preset"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Looks up the stored preset by number and sets its new name. It then sends the preset
        /// through UpdatePreset on a background delegate, and the result is reported by the shared
        /// add callback.
        /// </summary>
        public void EditPreset(Int32 presetNumber, string presetName, IReviewCamera camera)
        {
            ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "PTZ - EditPreset");

            IReviewPreset preset = m_PtzPresetsService.GetPresetByNumber(camera, presetNumber);
            preset.Name = presetName;
            
            GenericEventHandler<IReviewPreset> updatePreset = new GenericEventHandler<IReviewPreset>(UpdatePresetAsync);
            updatePreset.BeginInvoke(preset, new AsyncCallback(OnAddPresetCompleted), updatePreset);
        }

        /// <summary>
        /// Same path as EditPreset, except that the preset is sent through RenamePreset instead of
        /// UpdatePreset.
        /// </summary>
        public void RenamePreset(Int32 presetNumber, string presetName, IReviewCamera camera)
        {
            ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "PTZ - RenamePreset");

            IReviewPreset preset = m_PtzPresetsService.GetPresetByNumber(camera, presetNumber);
            preset.Name = presetName;
            
            GenericEventHandler<IReviewPreset> renamePreset = new GenericEventHandler<IReviewPreset>(RenamePresetAsync);            
            renamePreset.BeginInvoke(preset, new AsyncCallback(OnAddPresetCompleted), renamePreset);
        }

        /// <summary>
        /// Scans the cached "PresetsList" and returns true on the first preset whose lowercased
        /// name equals presetName as given. If the cache entry is missing, the foreach over the
        /// null list throws.
        /// </summary>
        private bool PresetNameAlreadyExists(string presetName)
        {
            IList<IReviewPreset> lstPresets = WorkItem.State["PresetsList"] as IList<IReviewPreset>;

            foreach (IReviewPreset preset in lstPresets)
            {
                if (preset.Name.ToLower() == presetName)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true if any cached preset has the same number, and stops at the first match.
        /// </summary>
        private bool PresetNumberAlreadyExists(int presetNumber)
        {
            IList<IReviewPreset> lstPresets = WorkItem.State["PresetsList"] as IList<IReviewPreset>;

            foreach (IReviewPreset preset in lstPresets)
            {
                if (preset.Number == presetNumber)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Asks the user to confirm, then deletes the preset on a background delegate. The preset
        /// is taken from args before any marshaling, but if the call is off the UI thread, the
        /// original sender and args are re-posted and the preset is read again on the UI thread.
        /// </summary>
        [CommandHandler("PresetDeleteCommands")]
        public void OnDeletePresetCommand(object sender, EventArgs args)
        {
            ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "PTZ - OnDeletePresetCommand");
            IReviewPreset preset = ((EventArgs<IReviewPreset>)args).Data;;

            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired == true)
            {
                GenericEventHandler<object, EventArgs> callDelegate = OnDeletePresetCommand;
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(callDelegate, new object[] { sender, args });
                return;
            }

            DialogResult result = ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("are you sure you wish to remove preset?"), MessageBoxButtons.YesNo, MessageBoxIcon.Information);

            // Any answer other than Yes leaves the preset untouched and starts no service call.
            if (result == DialogResult.Yes)
            {
                GenericEventHandler<IReviewPreset> deletePreset = new GenericEventHandler<IReviewPreset>(DeletePresetAsync);
                deletePreset.BeginInvoke(preset, new AsyncCallback(OnDeletedPresetCompleted), deletePreset);
            }
        }

        private void DeletePresetAsync(IReviewPreset preset)
        {
            m_PtzPresetsService.DeletePreset(preset.Camera, preset);
        }

        /// <summary>
        /// EndInvoke surfaces any failure from the delete. Failures are only logged, and unlike the
        /// add callback no message is shown.
        /// </summary>
        private void OnDeletedPresetCompleted(IAsyncResult res)
        {
            try
            {
                GenericEventHandler<IReviewPreset> delPreset = res.AsyncState as GenericEventHandler<IReviewPreset>;
                delPreset.EndInvoke(res);
            }
            catch (Exception exc)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
            }
        }

        /// <summary>
        /// Returns the lowest preset number, counting up from 1, that no cached preset uses. For
        /// example, numbers {1, 2, 4} give 3 and an empty list gives 1. A null list gives -1, which
        /// the add command treats as having no room.
        /// </summary>
        private Int32 FindNextFreePresetID(IList<IReviewPreset> presetsList)
        {
            if (presetsList == null)
            {
                return -1;
            }

            List<int> presetsID = new List<int>();
            int ID = 1;

            foreach (IReviewPreset item in presetsList)
            {
                presetsID.Add(item.Number);
            }

            bool bLoop = false;

            while(!bLoop)
            {
                // Each pass either steps past a used number or stops at the first gap, so the loop
                // runs at most once per used number plus one.
                if (presetsID.Contains(ID))
                {                    
                        ID = ID + 1;
                }
                else if (ID == 99)
                {
                    bLoop = true;
                }
                else
                {
                    bLoop = true;
                }
            }

           
            // When the first gap found is 99, 1 is returned instead of 99.
            if (ID == 99)
            {
                return 1;
            }

            return ID;
        }

        /// <summary>
        /// shows Pan,Tilt,Zoom menu
        /// </summary>
        [CommandHandler("ShowMenuCommand")]
        public void ShowMenuCommand(object sender, EventArgs args)
        {
            try
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "PTZ - ShowMenuCommand");
               
                IReviewCamera reviewCamera = ((EventArgs<IReviewCamera>)args).Data;

                ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, string.Format("Show Menu for camera {0}", reviewCamera.Name));
                
                m_PtzMenuService.Show(reviewCamera);
                
                WorkItem.Commands["PtzHudHideCommand"].Execute();

                // Disable play
                EnablePlayerPlayButton(false);

                // Disable digital zoom button if active
                IPlayerTile streamerPlayer = GetCameraAsPlayer();
                // GetCameraAsPlayer is called again here rather than sharing a result with
                // EnablePlayerPlayButton, so both look up the player independently.
                streamerPlayer.DigitalZoom = false;

            }
            catch (Exception exc)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
            }
        }


        /// <summary>
        /// Disables or enables player's play button.
        /// </summary>
        /// <param name="bEnable">true to enbale play button, false to disable it</param>
        private void EnablePlayerPlayButton(bool bEnable)
        {
            // The player is looked up on the calling thread, and only the button change is handed
            // to EnablePlayerPlayButtonUIThread.
            IPlayerTile player = GetCameraAsPlayer();

            EnablePlayerPlayButtonUIThread(player, bEnable);

        }
    }
}
