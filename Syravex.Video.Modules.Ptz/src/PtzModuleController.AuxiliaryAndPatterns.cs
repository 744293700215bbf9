/*
 * Handles the PTZ commands for the auxiliary toolbar, iris and focus, PTZ lock and unlock, and
 * pattern edit, save and delete, each acting on the camera or pattern carried in the command's
 * EventArgs. Simple commands log and then forward directly to the PTZ command, menu or lock
 * service. Dialog commands build a modal ExtendedWindowSmartPartInfo, add a view to
 * WorkItem.SmartParts, keep it in a field, and then call a ShowDialog…UIThread method. That method
 * reposts itself to the UI control when called off the UI thread, shows the dialog and removes the
 * view afterwards. Saving and deleting patterns run the pattern service call on an asynchronous
 * delegate, and its completion callback reports any failure in a message box.
 */
using System;
using System.Collections.Generic;
using Syravex.Video.Modules.Ptz.Services;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.UI.WorkSpaces;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.UI.Controls;

namespace Syravex.Video.Modules.Ptz
{
    /// <summary>
    /// Module Controller for PTZ module
    /// </summary>
    public partial class PtzModuleController : WorkItemController
    {
        #region Fields

        /// <summary>
        /// Matches the signature of ShowAuxTolbarDialogUIThread so that method can queue itself
        /// onto the UI thread through Control.BeginInvoke with the same three arguments.
        /// </summary>
        private delegate void ShowDialogAuxToolbarUIThreadDelegate(EventArgs<IReviewCamera> cameraArgs, ExtendedWindowSmartPartInfo sm, ExtendedWindowWorkSpace workSpace);
        /// <summary>
        /// Matches ShowDialogEditPatternUIThread so the edit-pattern dialog can be reposted to the
        /// UI thread with its camera, smart part info and workspace.
        /// </summary>
        private delegate void ShowDialogEditPatternUIThreadDelegate(IReviewCamera camera, ExtendedWindowSmartPartInfo sm, ExtendedWindowWorkSpace workSpace);
        /// <summary>
        /// Matches ShowDialogSavePatternUIThread so the save-pattern dialog can be reposted to the
        /// UI thread with the pattern still attached.
        /// </summary>
        private delegate void ShowDialogSavePatternUIThreadDelegate(IReviewPattern pattern, ExtendedWindowSmartPartInfo sm, ExtendedWindowWorkSpace workSpace);
        #endregion Fields

        #region Handlers for PTZ Tool Bar related Commands

        /// <summary>
        /// Closes the PTZ menu for the camera in args and returns the player tile to its default
        /// state. It also re-enables the play button that ShowAuxiliaryCommand disabled. The cast
        /// throws if args is not an EventArgs&lt;IReviewCamera&gt;.
        /// </summary>
        [CommandHandler("HideMenuCommand")]
        public void HideMenuCommand(object sender, EventArgs args)
        {
            ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, "PTZ - HideMenuCommand");

            IReviewCamera cam = ((EventArgs<IReviewCamera>)args).Data;

            ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, string.Format("Hide Menu for camera {0}", cam.Name));
            m_PtzMenuService.Hide(cam);

            // After the menu is hidden, the PTZ HUD is shown again through its own command, so the
            // HUD and menu are not visible together.
            WorkItem.Commands["PtzHudShowCommand"].Execute();

            EnablePlayerPlayButton(true);
            // Reset the Player mode as default
            IPlayerTile player = GetCameraAsPlayer();
            // Turns digital zoom back on for the player returned by GetCameraAsPlayer, restoring
            // the default player mode.
            player.DigitalZoom = true;
        }
        
        /// <summary>
        /// Opens the auxiliary toolbar as a modal dialog for the camera in args. Any exception is
        /// logged and rethrown. If args is not an EventArgs&lt;IReviewCamera&gt;, the as-cast gives
        /// null and reading Data throws inside the try.
        /// </summary>
        [CommandHandler("ShowAuxToolbarCommand")]
        public void ShowAuxiliaryCommand(object sender, EventArgs args)
        {
            ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, "PTZ - ShowAuxiliaryToolbar");

            try
            {
                EventArgs<IReviewCamera> cameraArgs = args as EventArgs<IReviewCamera>;
                IReviewCamera losCamera = cameraArgs.Data;

                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, string.Format("Show Auxiliary for camera {0}", losCamera.Name));
                
                // conflict common issue with auxiliary page, wich share hide show button position wiht PTZ page in attack mode - make auxiliary page moadal
                ExtendedWindowSmartPartInfo smi = new ExtendedWindowSmartPartInfo();
                
                // The title is passed through the localization manager first; the rest of the
                // window settings are filled in by CreateExtendedWindowSmartPartInfo, which
                // returns the object that is used from here on.
                smi.Title = ReviewLocalizationManager.Instance.LocalizeString("Auxiliary Toolbar");

                // This part should be set outside the presenter/controller
                smi.Modal = true;
                smi = CreateExtendedWindowSmartPartInfo(smi);

                // The new view is stored in m_AuxToolbarView because ShowAuxTolbarDialogUIThread
                // and AuxiliaryToolbar_SmartPartClosing both read it later instead of taking it as
                // a parameter.
                m_AuxToolbarView = WorkItem.SmartParts.AddNew<AuxiliaryToolbarView>("AuxiliaryToolbarView");
                m_AuxToolbarView.Presenter.Camera = cameraArgs.Data;

                // Disable the play button so the user will not be able to start playing the player from this dialog box
                EnablePlayerPlayButton(false);

                // The same named workspace is looked up twice here: once cast for showing the
                // dialog and once through the indexer for subscribing to its closing event.
                ExtendedWindowWorkSpace workSpace = WorkItem.Workspaces["ExtendedModalWindowAutoDispose"] as ExtendedWindowWorkSpace;

                // Subscribes before the dialog is shown so that the closing of the auxiliary view
                // is caught. The handler removes this subscription again when that view closes.
                WorkItem.Workspaces["ExtendedModalWindowAutoDispose"].SmartPartClosing += new EventHandler<WorkspaceCancelEventArgs>(AuxiliaryToolbar_SmartPartClosing);

                ShowAuxTolbarDialogUIThread(cameraArgs, smi, workSpace);
            }
            catch (Exception e)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, e.ToString());
                throw;
            }
        }

        /// <summary>
        /// Runs for every smart part that closes in the shared modal workspace but acts only on the
        /// auxiliary toolbar view. It publishes AuxiliryViewClosed globally from the view
        /// presenter's WorkItem and then unsubscribes. Without the unsubscribe, each later opening
        /// would add one more subscription, and the topic would fire once for every earlier
        /// opening.
        /// </summary>
        void AuxiliaryToolbar_SmartPartClosing(object sender, WorkspaceCancelEventArgs e)
        {
            if (e.SmartPart is AuxiliaryToolbarView)
            {
                m_AuxToolbarView.Presenter.WorkItem.EventTopics["AuxiliryViewClosed"].Fire(this, EventArgs.Empty, m_AuxToolbarView.Presenter.WorkItem, PublicationScope.Global);
                // Removing with a new delegate works because delegates built from the same method
                // and target compare equal.
                WorkItem.Workspaces["ExtendedModalWindowAutoDispose"].SmartPartClosing -= new EventHandler<WorkspaceCancelEventArgs>(AuxiliaryToolbar_SmartPartClosing);
            }
        }

        /// <summary>
        /// If the current thread is not the UI control's thread, the method queues itself on the UI
        /// thread with BeginInvoke and returns at once, so the command handler finishes before the
        /// dialog appears. On the UI thread it shows m_AuxToolbarView and then removes it from the
        /// WorkItem.
        /// </summary>
        private void ShowAuxTolbarDialogUIThread(EventArgs<IReviewCamera> cameraArgs, ExtendedWindowSmartPartInfo sm, ExtendedWindowWorkSpace workSpace)
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                ShowDialogAuxToolbarUIThreadDelegate showDialogDelegate = new ShowDialogAuxToolbarUIThreadDelegate(ShowAuxTolbarDialogUIThread);
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(showDialogDelegate, new object[] { cameraArgs, sm, workSpace });
            }
            else
            {
                workSpace.ShowDialog(m_AuxToolbarView, sm);
                // Removal runs only after ShowDialog returns. The Contains check skips it when
                // nothing is registered under that id any more.
                if (WorkItem.SmartParts.Contains("AuxiliaryToolbarView"))
                {
                    WorkItem.SmartParts.Remove(m_AuxToolbarView);
                }
            }
        }
        #endregion Handlers for PTZ Tool Bar related Commands

        #region Handlers for PTZ Auxiliary Tool Bar related Commands

        /// <summary>
        /// Stops iris movement for the camera in args through the PTZ command service.
        /// </summary>
        [CommandHandler("IrisStopCommand")]
        public void IrisStopCommand(object sender, EventArgs args)
        {
            ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, "PTZ - IrisStopCommand");

            IReviewCamera cam = ((EventArgs<IReviewCamera>)args).Data;
            ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, string.Format("IrisStopCommand {0}", cam.Name));
            m_PtzCommandsService.StopIris(cam);
        }

        [CommandHandler("IrisOpenCommand")]
        public void IrisOpenCommand(object sender, EventArgs args)
        {
            ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, "PTZ - IrisOpenCommand");

            IReviewCamera cam = ((EventArgs<IReviewCamera>)args).Data;
            ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, string.Format("IrisOpenCommand {0}", cam.Name));
            // A positive DEFAULT_SPEED opens the iris; IrisCloseCommand sends the same magnitude
            // with the sign reversed.
            m_PtzCommandsService.Iris(cam, DEFAULT_SPEED);
        }

        [CommandHandler("IrisCloseCommand")]
        public void IrisCloseCommand(object sender, EventArgs args)
        {
            ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, "PTZ - IrisCloseCommand");

            IReviewCamera cam = ((EventArgs<IReviewCamera>)args).Data;
            ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, string.Format("IrisCloseCommand {0}", cam.Name));
            // Multiplying by -1 keeps the speed magnitude and reverses the direction, so the iris
            // closes at the same rate that IrisOpenCommand opens it.
            m_PtzCommandsService.Iris(cam, -1 * DEFAULT_SPEED);
        }

        [CommandHandler("FocusNearCommand")]
        public void FocusNearCommand(object sender, EventArgs args)
        {
            ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, "PTZ - FocusNearCommand");

            IReviewCamera cam = ((EventArgs<IReviewCamera>)args).Data;

            ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, string.Format("Focus Near Command {0}", cam.Name));
            // The positive speed drives focus toward near; FocusFarCommand sends the negated value
            // for the opposite direction.
            m_PtzCommandsService.Focus(cam, DEFAULT_SPEED);
        }

        /// <summary>
        /// Switches the camera's focus mode to ReviewPtzModes.SMART. Unlike most handlers here, a
        /// failure is logged with the camera name when one is available and is not rethrown.
        /// </summary>
        [CommandHandler("AutoFocusCommand")]
        public void AutoFocusCommand(object sender, EventArgs args)
        {
            try
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, "PTZ - AutoFocusCommand");

                IReviewCamera cam = ((EventArgs<IReviewCamera>)args).Data;

                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, string.Format("Auto Focus Command {0}", cam.Name));
                m_PtzCommandsService.SetFocusMode(cam, ReviewPtzModes.SMART);
            }
            catch (Exception ex)
            {
                // The camera is read again because the variable from the try block is out of scope
                // here. If the cast or Data fails, this line throws again from inside the catch.
                IReviewCamera cam = ((EventArgs<IReviewCamera>)args).Data;
                string cameraName = string.Empty;
                if (cam != null)
                {
                    cameraName = cam.Name;
                }
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, string.Format("Auto Foucs for camera: {0} failed with this error:{1}", cameraName, ex.Message));
            }
        }

        [CommandHandler("FocusFarCommand")]
        public void FocusFarCommand(object sender, EventArgs args)
        {
            ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, "PTZ - FocusFarCommand");

            IReviewCamera cam = ((EventArgs<IReviewCamera>)args).Data;
            ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, string.Format("Focus Far Command {0}", cam.Name));
            // Negated DEFAULT_SPEED moves focus toward far, the opposite of FocusNearCommand.
            m_PtzCommandsService.Focus(cam, -1 * DEFAULT_SPEED);
        }

        [CommandHandler("FocusStopCommand")]
        public void FocusStopCommand(object sender, EventArgs args)
        {
            ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, "PTZ - FocusStopCommand");

            IReviewCamera cam = ((EventArgs<IReviewCamera>)args).Data;
            ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, string.Format("Focus Stop Command {0}", cam.Name));
            // Stops whichever focus movement FocusNearCommand or FocusFarCommand started for this
            // camera.
            m_PtzCommandsService.StopFocus(cam);
        }

        #endregion Handlers for PTZ Auxiliary Tool Bar related Commands

        #region PTZ lock unlock commands

        /// <summary>
        /// Locks PTZ control of the camera in args through the PTZ service; errors are logged and
        /// rethrown to the command invoker.
        /// </summary>
        [CommandHandler("PtzLockCommand")]
        public void PtzLockCommand(object sender, EventArgs args)
        {
            try
            {
                // This command is fired from m_LockedIcon click event
                IReviewCamera cam = ((EventArgs<IReviewCamera>)args).Data;

                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, string.Format("Ptz Lock Command {0}", cam.Name));
                m_PtzService.LockPtz(cam);
            }
            catch (Exception e)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, e.ToString());
                throw;
            }
        }
        /// <summary>
        /// Takes both parameters as object, so camArgs is cast to EventArgs and then to
        /// EventArgs&lt;IReviewCamera&gt;. Any failure, including a null Data access when camArgs
        /// is not an EventArgs, is logged and rethrown.
        /// </summary>
        [CommandHandler("PtzUnLockCommand")] 
        public void PtzUnlockCommand(object privilge, object camArgs)
        {
            try
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, "PTZ - PtzUnLockCommand");

                EventArgs args = camArgs as EventArgs;
                IReviewCamera cam = ((EventArgs<IReviewCamera>)args).Data;

                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, string.Format("Ptz UnLock Command {0}", cam.Name));
                m_PtzService.UnLockPtz(cam);
            }
            catch (Exception e)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, e.ToString());
                throw;
            }
        }

        #endregion PTZ lock unlock commands

        #region Handler for Pattern related Commands

        /// <summary>
        /// Opens the modal pattern editor for the camera in args. The view is kept in
        /// m_EditPatternView for ShowDialogEditPatternUIThread, and the camera is passed both to
        /// the presenter and to the dialog method.
        /// </summary>
        [CommandHandler("PatternEditCommand")]
        public void OnPatternEditCommand(object sender, EventArgs args)
        {
            ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, "PTZ - OnPatternEditCommand");

            try
            {
                IReviewCamera cam = ((EventArgs<IReviewCamera>)args).Data;

                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, string.Format("Show Edit Pattern View {0}", cam.Name));

                ExtendedWindowSmartPartInfo smi = new ExtendedWindowSmartPartInfo();
                smi.Title = ReviewLocalizationManager.Instance.LocalizeString("PTZ Patterns");

                // This part should be set outside the presenter/controller
                smi.Modal = true;
                smi = CreateExtendedWindowSmartPartInfo(smi);

                m_EditPatternView = WorkItem.SmartParts.AddNew<EditPatternView>("EditPatternView");
                m_EditPatternView.Presenter.Camera = cam;

                ExtendedWindowWorkSpace workSpace = WorkItem.Workspaces["ExtendedModalWindowAutoDispose"] as ExtendedWindowWorkSpace;
 
                // The camera is passed on because the dialog method needs it after the dialog
                // closes, to request the pattern load.
                ShowDialogEditPatternUIThread(cam, smi, workSpace);
            }
            catch (Exception e)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, e.ToString());
                throw;
            }
        }

        /// <summary>
        /// Reposts itself to the UI thread when needed. On the UI thread it shows the editor, then
        /// fires LoadPatternsRequested globally with the camera once ShowDialog returns, and then
        /// removes the view if it is still registered as EditPatternView.
        /// </summary>
        private void ShowDialogEditPatternUIThread(IReviewCamera camera, ExtendedWindowSmartPartInfo sm, ExtendedWindowWorkSpace workSpace)
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                ShowDialogEditPatternUIThreadDelegate showDialogDelegate = new ShowDialogEditPatternUIThreadDelegate(ShowDialogEditPatternUIThread);
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(showDialogDelegate, new object[] { camera,sm, workSpace });
            }
            else
            {
                workSpace.ShowDialog(m_EditPatternView, sm);
                    base.WorkItem.EventTopics["LoadPatternsRequested"].Fire(this, new EventArgs<IReviewCamera>(camera), WorkItem, PublicationScope.Global);
                if (WorkItem.SmartParts.Contains("EditPatternView"))
                {
                    WorkItem.SmartParts.Remove(m_EditPatternView);
                }
            }
        }
        /// <summary>
        /// Asks for a name for the pattern in args in a fixed 330 by 170 modal window. The size is
        /// set after CreateExtendedWindowSmartPartInfo so those two values override whatever that
        /// call filled in.
        /// </summary>
        [CommandHandler("SavePatternCommand")]
        public void OnSavePatternCommand(object sender, EventArgs args)
        {
            ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, "PTZ - OnSavePatternCommand");

            try
            {
                IReviewPattern pattern = ((EventArgs<IReviewPattern>)args).Data;

                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, "Show Save Pattern View");

                ExtendedWindowSmartPartInfo smi = new ExtendedWindowSmartPartInfo();
                smi.Title = ReviewLocalizationManager.Instance.LocalizeString("Save Pattern");

                // This part should be set outside the presenter/controller
                smi.Modal = true;
                smi = CreateExtendedWindowSmartPartInfo(smi);
                smi.Height = 170;
                smi.Width = 330;

                m_SavePatternView = WorkItem.SmartParts.AddNew<SavePatternView>("SavePatternView");

                ExtendedWindowWorkSpace workSpace = WorkItem.Workspaces["ExtendedModalWindowAutoDispose"] as ExtendedWindowWorkSpace;

                // Subscribes to the workspace's closing event before showing the dialog so the
                // close of the save view can be handled.
                workSpace.SmartPartClosing += new EventHandler<WorkspaceCancelEventArgs>(workSpace_SmartPartClosing);

                ShowDialogSavePatternUIThread(pattern, smi, workSpace);
            }
            catch (Exception e)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, e.ToString());
                throw;
            }
        }

        /// <summary>
        /// On the UI thread it shows the save dialog. Only when the result is OK does it copy the
        /// presenter's PatternName onto the pattern, start AddNewPattern asynchronously with
        /// OnAddPatternCompleted as callback, and remove the view from SmartParts.
        /// </summary>
        private void ShowDialogSavePatternUIThread(IReviewPattern pattern, ExtendedWindowSmartPartInfo sm, ExtendedWindowWorkSpace workSpace)
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                ShowDialogSavePatternUIThreadDelegate showDialogDelegate = new ShowDialogSavePatternUIThreadDelegate(ShowDialogSavePatternUIThread);
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(showDialogDelegate, new object[] { pattern, sm, workSpace });
            }
            else
            {
                if (workSpace.ShowDialog(m_SavePatternView, sm) == DialogResult.OK)
                {
                    string patternName = m_SavePatternView.Presenter.PatternName;
                    pattern.Name = patternName;

                    GenericEventHandler<IReviewPattern> handler = new GenericEventHandler<IReviewPattern>(AddNewPattern);
                    // The handler itself is passed as the async state so the callback can retrieve
                    // it and call EndInvoke on the same delegate.
                    handler.BeginInvoke(pattern, new AsyncCallback(OnAddPatternCompleted), handler);
                    if (WorkItem.SmartParts.Contains("SavePatternView"))
                    {
                        WorkItem.SmartParts.Remove(m_SavePatternView);
                    }
                }
            }
        }

        /// <summary>
        /// Stores the pattern under its own Camera through the pattern service; invoked
        /// asynchronously after a successful save dialog.
        /// </summary>
        public void AddNewPattern(IReviewPattern pattern)
        {
            m_PtzPatternsService.AddPattern(pattern.Camera, pattern);
        }

        /// <summary>
        /// Completion callback for the asynchronous AddNewPattern call. EndInvoke rethrows any
        /// exception raised by the service call, and that exception is logged here and reported to
        /// the user in an error message box.
        /// </summary>
        private void OnAddPatternCompleted(IAsyncResult res)
        {
            try
            {
                GenericEventHandler<IReviewPattern> handler = res.AsyncState as
                    GenericEventHandler<IReviewPattern>;
                handler.EndInvoke(res);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("An error occurred while saving patterns, your settings will not be saved!"),
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region PTZ Pattern Privet Functions

        /// <summary>
        /// Returns true when the pattern service finds a pattern with this name for the selected
        /// player's camera, and false when it returns null. The lookup uses
        /// GetSelectedPlayerCamera, not a camera passed in.
        /// </summary>
        public bool PatternNameAlreadyExists(string newPatternName)
        {
            IReviewCamera ofCamera = GetSelectedPlayerCamera();
            IReviewPattern pattern = m_PtzPatternsService.GetPatternByName(ofCamera, newPatternName);
            if (pattern != null)
            {
                return true;
            }
            return false;
        }
        #endregion

        #region Handlers Pattern related Commands

        /// <summary>
        /// Deletes the pattern in args without waiting. RemovePattern runs asynchronously, and
        /// OnRemovePatternCompleted reports any failure, so the handler returns before the delete
        /// completes.
        /// </summary>
        [CommandHandler("PatternDeleteCommand")]
        public void OnPatternDeleteCommand(object sender, EventArgs args)
        {
            ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, "PTZ - OnPatternDeleteCommand");

            IReviewPattern pattern = ((EventArgs<IReviewPattern>)args).Data;
            GenericEventHandler<IReviewPattern> handler = new GenericEventHandler<IReviewPattern>(RemovePattern);
            
            handler.BeginInvoke(pattern, new AsyncCallback(OnRemovePatternCompleted), handler);
        }

        /// <summary>
        /// Collects the result of the asynchronous RemovePattern. An exception from the delete
        /// surfaces at EndInvoke and is logged and shown in a message box instead of propagating.
        /// </summary>
        private void OnRemovePatternCompleted(IAsyncResult res)
        {
            try
            {
                GenericEventHandler<IReviewPattern> handler = res.AsyncState as
                    GenericEventHandler<IReviewPattern>;
                handler.EndInvoke(res);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("An error occurred while deleting patern"),
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Deletes the pattern from its own Camera through the pattern service; called
        /// asynchronously from OnPatternDeleteCommand.
        /// </summary>
        public void RemovePattern(IReviewPattern pattern)
        {
            m_PtzPatternsService.DeletePattern(pattern.Camera, pattern);
        }

        #endregion
    }
}
