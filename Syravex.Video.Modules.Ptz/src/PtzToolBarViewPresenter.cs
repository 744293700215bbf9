/*
 * Drives a PTZ camera toolbar. It probes what the current camera supports through the PTZ
 * services, sets which toolbar controls are enabled and pressed, and turns button presses into
 * named commands on the work item. Initialize sets the support flags and applies the capabilities.
 * It then reads the stored menu, pattern and lock state and loads the pattern and preset menus on
 * abortable pool threads. Most presses queue a private worker with delegate BeginInvoke and finish
 * in a callback that calls EndInvoke, and most methods that touch the view from another thread
 * requeue themselves on ReviewHelper.Instance.UISyncContextControl. Event-broker handlers keep the
 * buttons in step with lock changes, the camera menu, pattern recording and the aux view, using
 * support flags and the last known PTZ holder kept in fields.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.WinForms;

using Syravex.VideoSolutions.Business.Common;

using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Extensions;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Ptz;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Ptz.Interfaces;
using Syravex.Video.Modules.Ptz.BusinessEntities;

namespace Syravex.Video.Modules.Ptz
{
    /// <summary>
    /// Derives from Presenter&lt;IPtzToolBarView&gt;, so View is the toolbar view and WorkItem the
    /// owning work item. Each command it runs is looked up by name in WorkItem.Commands and given
    /// the Camera, or a pattern or preset, wrapped in EventArgs.
    /// </summary>
    public class PtzToolBarViewPresenter : Presenter<IPtzToolBarView>
    {
        #region Private members

        /// <summary>
        /// The camera this toolbar drives, set from outside through the Camera property. Service
        /// calls and commands pass it, and the event handlers compare incoming cameras against it
        /// to ignore events meant for other cameras.
        /// </summary>
        private IReviewCamera m_Camera = null;


        // services
        private IPtzCommandsService m_CommandsService = null;
        private IPtzMenuService m_MenuService = null;
        private IPtzAuxService m_AuxiliaryService = null;
        private IPtzPatternsService m_PatternsService = null;
        private IPtzPresetsService m_PresetsService = null;
        private IPtzService m_PtzService = null;
        private IPtzStateService m_StateService = null;
        private IAuthorizationManagerService m_AuthorizationManagerService = null;
        /// <summary>
        /// Handles of the queued pattern and preset loaders, kept so CancelDataLoading can cancel
        /// them. Each LoadPatternAsync or LoadPresetsAsync call replaces its handle, so only the
        /// latest queued task of each kind is reachable from here.
        /// </summary>
        private WorkTask m_LoadPatternsTask = null;
        private WorkTask m_LoadPresetsTask = null;
        /// <summary>
        /// Capability sets cached by UpdateSupportedCapabilities. m_CommandsCapabilities is read
        /// afterwards by the focus and iris bit tests in UpdateSupportedCapabilities and
        /// EnablePtzButtons; until the first refresh it holds the enum's default value.
        /// </summary>
        private ReviewPtzCommandsCapabilities m_CommandsCapabilities;
        private ReviewPtzPatternsCapabilities m_PatternsCapabilities;
        private ReviewPtzPresetsCapabilities m_PresetsCapabilities;
        private ReviewPtzMenuCapabilities m_MenuCapabilities;
        private ReviewPtzAuxiliaryCapabilities m_AuxiliaryCapabilities;
        /// <summary>
        /// Feature flags written by CheckSupportedPtzFeatures. The Enable* helpers AND their
        /// argument with these, so a feature the camera lacks stays disabled however often controls
        /// are re-enabled, and the loaders skip fetching while the matching flag is false.
        /// </summary>
        private bool m_IsPatternsSupported = false;
        private bool m_IsMenuSupported = false;
        private bool m_IsPresetSupported = false;
        private bool m_IsAuxSupported = false;
        /// <summary>
        /// Snapshot of the lock situation from the last PtzStatusChanged for this camera: the
        /// logged-in user's priority, whether PTZ is locked, and who holds it with what priority.
        /// The two UpdatePtzDisplay* methods decide the lock button from these fields rather than
        /// from the event itself.
        /// </summary>
        private int m_UserPtzPriority = 0;
        private bool m_IsPtzLocked = false;
        private string m_resourceIDOfUserControllingPtz = null;
        private int m_PriorityOfUserControllingPtz = 0;

        /// <summary>
        /// Two-bool signatures for the Update*BtnUIThread helpers, so each can pass itself with
        /// both arguments to BeginInvoke or Invoke when called off the UI thread.
        /// </summary>
        private delegate void UpdatePtzLockBtnUIThreadDelegate(bool enable, bool pressed);
        private delegate void UpdateMenuBtnUIThreadDelegate(bool enable, bool pressed);
        private delegate void UpdatePatternBtnUIThreadDelegate(bool enable, bool pressed);
        private delegate void UpdateAuxBtnUIThreadDelegate(bool enable, bool pressed);

        /// <summary>
        /// Pattern menu entries built by UpdatePatterns and kept so the recording handlers can
        /// rename the record item and disable the other two. They stay null until the first pattern
        /// list has been applied.
        /// </summary>
        private ExtendedToolStripMenuItem m_RecordPatternMenuItem;
        private ExtendedToolStripMenuItem m_EditPatternsMenuItem;
        private ExtendedToolStripMenuItem m_CurrentPatternsMenuItem;

        /// <summary>
        /// Backing field for PtzWorkItem, filled in OnViewReady.
        /// </summary>
        private ControlledWorkItem<PtzModuleController> ptzWorkItem;
        #endregion

        #region Public members

        public ControlledWorkItem<PtzModuleController> PtzWorkItem
        {
            get { return ptzWorkItem; }
            set { ptzWorkItem = value; }
        }

        public override void OnViewReady()
        {
            base.OnViewReady();

            // Looks up the work item registered under "PtzWorkItem" on the root work item; the as
            // cast leaves PtzWorkItem null when the entry is missing or of another type.
            PtzWorkItem = WorkItem.RootWorkItem.WorkItems["PtzWorkItem"] as ControlledWorkItem<PtzModuleController>;
        }

        public void OnCloseView()
        {
            CloseView();
        }

        /// <summary>
        /// Probes the camera through each optional-feature service and stores one flag per feature.
        /// A null service counts as unsupported. Menu needs MENUASYNCREVIEW, presets need GOTOHOME,
        /// and auxiliary needs AUXON or AUXOFF, while patterns are decided by CheckPatternsSupport.
        /// Initialize calls this first because the capability refresh and the loaders read the
        /// flags.
        /// </summary>
        public void CheckSupportedPtzFeatures()
        {
            try
            {
                // The pattern check can be slow, because it asks the camera for its pattern count.
                // It runs on the calling thread, so m_IsPatternsSupported is set before this
                // method returns and code that reads the flag afterwards sees the probe result.
                // CheckPatternsSupport catches every exception itself.
                CheckPatternsSupport();

                if (MenuService != null && MenuService.IsCapabilitySupported(Camera, (ReviewPtzMenuCapabilities.MENUASYNCREVIEW)))
                {
                    m_IsMenuSupported = true;
                }
                else
                {
                    m_IsMenuSupported = false;
                    // Only the menu check writes a warning; a missing preset or auxiliary feature
                    // is not logged.
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Warning, "Camera doesn't support menu.");
                }

                if (PresetsService != null && PresetsService.IsCapabilitySupported(Camera, ReviewPtzPresetsCapabilities.GOTOHOME))
                {
                    m_IsPresetSupported = true;
                }
                else
                {
                    m_IsPresetSupported = false;
                }

                // Either aux direction suffices: a camera that reports only AUXOFF still gets the
                // auxiliary button enabled.
                if ((AuxiliaryService != null) && 
                    (AuxiliaryService.IsCapabilitySupported(Camera, ReviewPtzAuxiliaryCapabilities.AUXON) ||
                    AuxiliaryService.IsCapabilitySupported(Camera, ReviewPtzAuxiliaryCapabilities.AUXOFF)))
                {
                    m_IsAuxSupported = true;
                }
                else
                {
                    m_IsAuxSupported = false;
                }
            }
            catch (Exception ex)
            {
                // Any failure while probing turns every optional feature off, including patterns.
                m_IsPatternsSupported = false;
                m_IsMenuSupported = false;
                m_IsPresetSupported = false;
                m_IsAuxSupported = false;
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Error getting supported PTZ capabilities.\n" + ex.ToString());
            }
        }

        /// <summary>
        /// All three conditions must hold and are checked left to right with short-circuiting, so
        /// the pattern count is asked only when RECORD and RUN are both supported. Example: RECORD
        /// and RUN supported but a count of 0 gives false, and the pattern button and list stay
        /// disabled.
        /// </summary>
        private void CheckPatternsSupport()
        {
            try
            {
                if (PatternsService != null &&
                    (PatternsService.IsCapabilitySupported(Camera, ReviewPtzPatternsCapabilities.RECORD)) &&
                    (PatternsService.IsCapabilitySupported(Camera, ReviewPtzPatternsCapabilities.RUN)) &&
                    (PatternsService.GetNumberOfSupportedPatterns(Camera) > 0))
                {
                    m_IsPatternsSupported = true;
                }
                else
                {
                    m_IsPatternsSupported = false;
                }
            }

            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Broker event delivered on the UI thread; forwards to the parameterless refresh so a
        /// change in capabilities is reapplied to the view.
        /// </summary>
        [EventSubscription("UpdatePTZSupportedCapabilities", ThreadOption.UserInterface)]
        public void UpdateSupportedCapabilities(object sender, EventArgs e)
        {
            UpdateSupportedCapabilities();
        }

        /// <summary>
        /// Handles UpdatePTZMenuDisable. On the thread that owns the sync control it disables every
        /// PTZ control through EnablePtzControls(false); from another thread it queues
        /// UpdateSupportedCapabilities instead.
        /// </summary>
        [EventSubscription("UpdatePTZMenuDisable", ThreadOption.UserInterface)]
        public void UpdatePTZMenuDisable(object sender, EventArgs e)
        {
            try
            {
                // InvokeRequired is tested on the shared ReviewHelper sync control, not on a
                // toolbar control; the same check guards the other UI-thread methods here.
                if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
                {
                    GenericEventHandler d = new GenericEventHandler(UpdateSupportedCapabilities);
                    ReviewHelper.Instance.UISyncContextControl.BeginInvoke(d);
                }
                else
                {
                    EnablePtzControls(false);
                }
            }

            catch (Exception ex)
            {
                // A failure still leaves every PTZ control disabled.
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                EnablePtzControls(false);
            }
        }

        /// <summary>
        /// Reads every capability set from the services and sets the enabled states of focus, iris,
        /// patterns, presets, menu and auxiliary controls. Runs only on the UI thread: from another
        /// thread it requeues itself with BeginInvoke and returns at once. With no Camera nothing
        /// changes. Called by Initialize, the UpdatePTZSupportedCapabilities event and after a
        /// status update that lets this user control PTZ.
        /// </summary>
        private void UpdateSupportedCapabilities()
        {
            try
            {
                if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
                {
                    GenericEventHandler d = new GenericEventHandler(UpdateSupportedCapabilities);
                    ReviewHelper.Instance.UISyncContextControl.BeginInvoke(d);
                }
                else if (Camera != null)
                {
                    // An exception thrown by any service call here reaches the catch below, which
                    // shows the message and disables all PTZ controls.
                    m_CommandsCapabilities = CommandsService.GetSupportedCapabilities(Camera);
                    m_PatternsCapabilities = PatternsService.GetSupportedCapabilities(Camera);
                    m_PresetsCapabilities = PresetsService.GetSupportedCapabilities(Camera);
                    m_MenuCapabilities = MenuService.GetSupportedCapabilities(Camera);
                    m_AuxiliaryCapabilities = AuxiliaryService.GetSupportedCapabilities(Camera);

                    // Auto focus decides the main focus button; SetFocusButton then presses it and
                    // labels it "Auto Focus", or unpresses it and labels it "PTZ Focus" when auto
                    // focus is missing.
                    View.FocusButton.Enabled = CommandsService.ReviewIsCapabilitySupported(Camera, ReviewPtzCommandsCapabilities.AUTOFOCUS);
                    SetFocusButton(View.FocusButton.Enabled);

                    // Manual focus counts as supported with either direction. Example: FOCUSNEAR
                    // but no AUTOFOCUS gives FocusButton.Enabled false and supportManualFocus
                    // true, so the first branch enables the button and both halves while the label
                    // stays "PTZ Focus". With AUTOFOCUS and no manual bits the button is enabled
                    // but minus and plus are disabled.
                    bool supportManualFocus = ((m_CommandsCapabilities & ReviewPtzCommandsCapabilities.FOCUSNEAR) == ReviewPtzCommandsCapabilities.FOCUSNEAR) ||
                                               ((m_CommandsCapabilities & ReviewPtzCommandsCapabilities.FOCUSFAR) == ReviewPtzCommandsCapabilities.FOCUSFAR);
                    if (View.FocusButton.Enabled == false && supportManualFocus == true)
                    {
                        View.FocusButton.MinusButton.Enabled = View.FocusButton.PlusButton.Enabled = View.FocusButton.Enabled = supportManualFocus;
                    }
                    else
                    {
                        View.FocusButton.MinusButton.Enabled = View.FocusButton.PlusButton.Enabled = supportManualFocus;
                    }

                    // Iris is enabled when either IRISOPEN or IRISCLOSE is set; each test requires
                    // all bits of the tested flag to be present.
                    View.IrisButton.Enabled =
                        (((m_CommandsCapabilities & ReviewPtzCommandsCapabilities.IRISOPEN) ==
                        ReviewPtzCommandsCapabilities.IRISOPEN) ||
                        ((m_CommandsCapabilities & ReviewPtzCommandsCapabilities.IRISCLOSE) ==
                        ReviewPtzCommandsCapabilities.IRISCLOSE));

                    // These read the cached feature flags.
                    View.CmbPatterns.Enabled = m_IsPatternsSupported;
                    View.PatternBtn.Enabled = m_IsPatternsSupported;

                    // Presets, menu and auxiliary follow only the probed flags, not the capability
                    // sets fetched above, so they change only when CheckSupportedPtzFeatures runs
                    // again.
                    View.CmbPresets.Enabled = m_IsPresetSupported;
                    View.MenuBtn.Enabled = m_IsMenuSupported;
                    View.AuxiliaryBtn.Enabled = m_IsAuxSupported;
                }
            }

            catch (Exception ex)
            {
                // The exception text is passed through localization before display, then logged in
                // full.
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                EnablePtzControls(false);
            }
        }


        /// <summary>
        /// Order matters: the flags must be probed before UpdateSupportedCapabilities and
        /// PopulateData, which read them. Probing later would leave both menus empty, because the
        /// loaders clear them and skip features whose flag is still false. UpdatePtzButtonsState
        /// comes before loading so pressed states show the stored state while the lists are still
        /// being fetched.
        /// </summary>
        internal void Initialize()
        {
            CheckSupportedPtzFeatures();
            UpdateSupportedCapabilities();
            UpdatePtzButtonsState();
            PopulateData();
        }


        /// <summary>
        /// UI thread
        /// </summary>
        private void UpdatePtzButtonsState()
        {

            try
            {
                
                if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
                {
                    GenericEventHandler d = new GenericEventHandler(UpdatePtzButtonsState);
                    ReviewHelper.Instance.UISyncContextControl.BeginInvoke(d);
                }
                else
                {
                    // Pressed states come from the per-camera record in PtzStateService; with no
                    // record all three buttons show unpressed.
                    PtzCameraState state = PtzStateService[Camera];
                    if (state != null)
                    {
                        View.MenuBtn.Pressed = state.MenuState;
                        View.PatternBtn.Pressed = state.PatternState;
                        View.PtzLockBtn.Pressed = state.LockState;
                    }
                    else
                    {
                        View.MenuBtn.Pressed = View.PatternBtn.Pressed = View.PtzLockBtn.Pressed = false;
                    }


                    // GetPtzStatus runs on a thread-pool thread through delegate BeginInvoke, with
                    // the delegate itself passed as the async state so OnGetPtzStatusCompleted can
                    // call EndInvoke on it. Exceptions thrown by GetPtzStatus do not reach the
                    // catch blocks here; they come back from EndInvoke in the callback.
                    Func<IReviewCamera, IReviewPtzStatus> func = PtzService.GetPtzStatus;

                    func.BeginInvoke(Camera, OnGetPtzStatusCompleted, func);

                }
            }

            catch (ClientSDKException ex)
            {
                // SDK errors are shown with the message looked up from their HResult; both catches
                // disable all PTZ controls afterwards.
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeCode(ex.HResult, ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                EnablePtzControls(false);
            }

            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                EnablePtzControls(false);
            }
        }

        /// <summary>
        /// Completion callback on the worker thread. EndInvoke returns the status or rethrows what
        /// GetPtzStatus threw; the status then goes to UpdatePtzStatus, which marshals itself to
        /// the UI thread.
        /// </summary>
        private void OnGetPtzStatusCompleted(IAsyncResult ar)
        {
            try
            {
                Func<IReviewCamera, IReviewPtzStatus> f = ar.AsyncState as Func<IReviewCamera, IReviewPtzStatus>;
                IReviewPtzStatus status = f.EndInvoke(ar);
                UpdatePtzStatus(status);
            }

            catch (ClientSDKException ex)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeCode(ex.HResult, ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                EnablePtzControls(false);
            }

            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                EnablePtzControls(false);
            }
        }

        /// <summary>
        /// UI Thread
        /// </summary>
        private void UpdatePtzStatus(IReviewPtzStatus status)
        {
            try
            {
                if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
                {
                    GenericEventHandler<IReviewPtzStatus> d = new GenericEventHandler<IReviewPtzStatus>(UpdatePtzStatus);
                    ReviewHelper.Instance.UISyncContextControl.BeginInvoke(d, status);
                }
                else
                {
                    if (status != null)
                    {
                        // The lock button mirrors the lock. When this user's priority on the
                        // camera's site is strictly above the status's CurrentUserPriority, the
                        // other controls are enabled only if unlocked, and the capability refresh
                        // then sets the feature controls from capabilities. Example: own priority
                        // 3 and status priority 2, unlocked, enables and refreshes; with equal
                        // priorities only the lock button and tooltip change.
                        View.PtzLockBtn.Pressed = status.IsLocked;
                        if (PtzService.GetCurrentUserPtzPriorityLevel(Camera.SiteID) > status.CurrentUserPriority)
                        {
                            EnablePtzControls(!status.IsLocked);
                            UpdateSupportedCapabilities();
                        }

                    }
                    // A null status still refreshes the tooltip from the lock button's current
                    // pressed state.
                    UpdatePTZLockButtonToolTip(View.PtzLockBtn.Pressed);
                }
            }

            catch (ClientSDKException ex)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeCode(ex.HResult, ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                EnablePtzControls(false);
            }

            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                EnablePtzControls(false);
            }
        }
        /// <summary>
        /// Same logic as UpdatePtzStatus, but it fetches the status on the calling thread and
        /// touches the view without marshaling, so it must run on the UI thread and holds it for
        /// the duration of the call.
        /// </summary>
        private void CheckPtzStatus()
        {
            IReviewPtzStatus status = PtzService.GetPtzStatus(Camera);

            if (status != null)
            {
                View.PtzLockBtn.Pressed = status.IsLocked;
                if (PtzService.GetCurrentUserPtzPriorityLevel(Camera.SiteID) > status.CurrentUserPriority)
                {
                    EnablePtzControls(!status.IsLocked);
                    UpdateSupportedCapabilities();
                }

            }
            UpdatePTZLockButtonToolTip(View.PtzLockBtn.Pressed);

        }
        /// <summary>
        /// Starts both list loaders and returns before the lists arrive. Each loader first clears
        /// its menu on the calling thread, so this must be called on the UI thread.
        /// </summary>
        public void PopulateData()
        {
            ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "PTZ - PopulateData");

            LoadPatternAsync();
            LoadPresetsAsync();
        }

        /// <summary>
        /// Cancels whichever loaders still have a handle. A loader that receives a
        /// ThreadAbortException resets the abort and ends without logging or updating its menu.
        /// </summary>
        private void CancelDataLoading()
        {
            if (m_LoadPatternsTask != null)
            {
                AbortableThreadPool.Cancel(m_LoadPatternsTask, true);
            }

            if (m_LoadPresetsTask != null)
            {
                AbortableThreadPool.Cancel(m_LoadPresetsTask, true);
            }
        }

        /// <summary>
        /// The Enable* helpers share one shape: off the UI thread they requeue themselves with
        /// BeginInvoke and return at once, so the change lands later; on the UI thread they apply
        /// the argument ANDed with the feature flag. Example: EnablePatterns(true) with
        /// m_IsPatternsSupported false still disables both pattern controls.
        /// </summary>
        private void EnablePatterns(bool enable)
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<bool> d = new GenericEventHandler<bool>(EnablePatterns);
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(d, enable);
            }
            else
            {
                View.CmbPatterns.Enabled = enable && m_IsPatternsSupported;
                View.PatternBtn.Enabled = enable && m_IsPatternsSupported;
            }
        }
        public void EnablePresets(bool enable)
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<bool> d = new GenericEventHandler<bool>(EnablePresets);
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(d, enable);
            }
            else
            {
                View.CmbPresets.Enabled = enable && m_IsPresetSupported;
            }
        }
        /// <summary>
        /// Recomputes focus the same way as UpdateSupportedCapabilities, then gates minus and plus,
        /// the lock button and iris by bEnable. The auto-focus check asks the service on every
        /// call, while manual focus and iris come from the cached m_CommandsCapabilities.
        /// </summary>
        public void EnablePtzButtons(bool bEnable)
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<bool> d = new GenericEventHandler<bool>(EnablePtzButtons);
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(d, bEnable);
            }
            else
            {
                View.FocusButton.Enabled = CommandsService.ReviewIsCapabilitySupported(Camera, ReviewPtzCommandsCapabilities.AUTOFOCUS);
                SetFocusButton(View.FocusButton.Enabled);

                bool supportManualFoucs = ((m_CommandsCapabilities & ReviewPtzCommandsCapabilities.FOCUSNEAR) == ReviewPtzCommandsCapabilities.FOCUSNEAR) ||
                                           ((m_CommandsCapabilities & ReviewPtzCommandsCapabilities.FOCUSFAR) == ReviewPtzCommandsCapabilities.FOCUSFAR);
                if (View.FocusButton.Enabled == false && supportManualFoucs == true)
                {
                    View.FocusButton.MinusButton.Enabled = View.FocusButton.PlusButton.Enabled = View.FocusButton.Enabled = supportManualFoucs;
                }
                else
                {
                    View.FocusButton.MinusButton.Enabled = View.FocusButton.PlusButton.Enabled = supportManualFoucs;
                }
                // Both halves take the plus half's value ANDed with bEnable. Example: manual focus
                // supported and bEnable false: plus was set true just above, so both end false;
                // with bEnable true they stay true.
                View.FocusButton.MinusButton.Enabled = View.FocusButton.PlusButton.Enabled = View.FocusButton.PlusButton.Enabled && bEnable;
                View.PtzLockBtn.Enabled = bEnable;
                // Iris follows bEnable only when the camera has an iris direction; without one it
                // stays disabled even when bEnable is true.
                View.IrisButton.Enabled =
                    (((m_CommandsCapabilities & ReviewPtzCommandsCapabilities.IRISOPEN) ==
                        ReviewPtzCommandsCapabilities.IRISOPEN) ||
                        ((m_CommandsCapabilities & ReviewPtzCommandsCapabilities.IRISCLOSE) ==
                            ReviewPtzCommandsCapabilities.IRISCLOSE)) ?
                        bEnable :
                        false;
            }
        }

        /// <summary>
        /// PressedButton and the label both follow supported, and the same localized text goes to
        /// Text and ToolTip.
        /// </summary>
        private void SetFocusButton(bool supported)
        {
            View.FocusButton.PressedButton = supported;
            View.FocusButton.Text = View.FocusButton.ToolTip = supported ? ReviewLocalizationManager.Instance.LocalizeString("Auto Focus") : ReviewLocalizationManager.Instance.LocalizeString("PTZ Focus");
        }

        /// <summary>
        /// Applies one enabled state to every control group in a fixed order: menu, PTZ buttons,
        /// presets, patterns. On the UI thread each helper runs at once, and the feature flags
        /// still keep unsupported groups disabled when bEnable is true.
        /// </summary>
        public void EnablePtzControls(bool bEnable)
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<bool> d = new GenericEventHandler<bool>(EnablePtzControls);
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(d, bEnable);
            }
            else
            {
                EnableMenu(bEnable);
                EnablePtzButtons(bEnable);
                EnablePresets(bEnable);
                EnablePatterns(bEnable);
            }
        }

        /// <summary>
        /// Works out the same as EnablePatterns(m_IsPatternsSupported) followed by
        /// EnableMenu(m_IsMenuSupported), since both helpers AND their argument with the same flag.
        /// </summary>
        private void EnableMenuAndPatternsSupport()
        {
            if (m_IsPatternsSupported)
            {
                EnablePatterns(true);
            }
            else
            {
                EnablePatterns(false);
            }

            if (m_IsMenuSupported)
            {
                EnableMenu(true);
            }
            else
            {
                EnableMenu(false);
            }
        }

        public void EnableMenu(bool bEnable)
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<bool> d = new GenericEventHandler<bool>(EnableMenu);
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(d, bEnable);
            }
            else
            {
                View.MenuBtn.Enabled = bEnable && m_IsMenuSupported;
            }
        }

        /// <summary>
        /// Handles a press of the lock button. Without the "PriviligePtzLock" right for the
        /// camera's site, the pressed state is inverted to undo the press and nothing is sent.
        /// Otherwise PtzLockPressedAsync runs on a pool thread and chooses lock or unlock from the
        /// button's pressed state when it runs.
        /// </summary>
        public void PtzLockPressed()
        {
            try
            {
                if (!ActionCatalog.CanExecute("PriviligePtzLock", WorkItem, Camera.SiteID))
                {
                    View.PtzLockBtn.Pressed = !View.PtzLockBtn.Pressed;
                    return;
                }

                GenericEventHandler ptzLockPressedDelegate = new GenericEventHandler(PtzLockPressedAsync);

                ptzLockPressedDelegate.BeginInvoke(PtzLockPressedCompletedAsync, ptzLockPressedDelegate);

            }
            catch (ReviewException exReview)
            {
                // Errors from the permission check or from queuing are shown and leave the lock
                // button enabled but unpressed.
                string message = ReviewLocalizationManager.Instance.LocalizeCode(
                    exReview.InnerExceptionSDK.HResult,
                    exReview.InnerExceptionSDK.Message);

                ExtendedMessageBox.ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.Error);

                UpdatePtzLockBtnUIThread(true, false);

            }
            catch (Exception ex)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                UpdatePtzLockBtnUIThread(true, false);
            }
        }
        /// <summary>
        /// Calling from background thread
        /// </summary>
        private void PtzLockPressedAsync()
        {

            try
            {
                // Pressed means lock: a pressed button sends PtzLockCommand and an unpressed one
                // PtzUnLockCommand, both for Camera.
                if (View.PtzLockBtn.Pressed)
                {
                    WorkItem.Commands["PtzLockCommand"].Execute(new EventArgs<IReviewCamera>(Camera));
                }
                else
                {
                    WorkItem.Commands["PtzUnLockCommand"].Execute(new EventArgs<IReviewCamera>(Camera));
                }
            }

            catch (ReviewException exReview)
            {
                // This message combines the inner SDK HResult with the outer exception's own text;
                // the view shows it and the outer message is logged.
                string message = ReviewLocalizationManager.Instance.LocalizeCode(
                    exReview.InnerExceptionSDK.HResult,
                    exReview.Message);

                View.ShowMessage(message);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exReview.Message);

                // An access-denied lock answer reverses the press: a button pressed to lock ends
                // unpressed, and the other way round. Any other review error leaves the button
                // enabled and unpressed.
                if (exReview.InnerExceptionSDK.HResult == ClientSDKErrors.PTZAccessDeniedLock)
                {
                    UpdatePtzLockBtnUIThread(true, !View.PtzLockBtn.Pressed);
                }
                else
                {
                    UpdatePtzLockBtnUIThread(true, false);
                }
            }
            catch (Exception ex)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                UpdatePtzLockBtnUIThread(true, false);
            }
        }

        /// <summary>
        /// Pairs with the BeginInvoke in PtzLockPressed; EndInvoke completes the async call and
        /// rethrows anything that escaped the worker, which then resets the lock button.
        /// </summary>
        public void PtzLockPressedCompletedAsync(IAsyncResult res)
        {
            try
            {
                GenericEventHandler d = res.AsyncState as GenericEventHandler;
                d.EndInvoke(res);
            }
            catch (Exception ex)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                UpdatePtzLockBtnUIThread(true, false);
            }
        }

        /// <summary>
        /// Broker notification that taking the lock was refused; resets the lock button to enabled
        /// and unpressed.
        /// </summary>
        [EventSubscription("PtzPermissionLockFailedEvent ", ThreadOption.UserInterface)]
        public void OnPtzPermissionLockFailed(object sender, EventArgs e)
        {
            UpdatePtzLockBtnUIThread(true, false);
        }

        /// <summary>
        /// The tooltip follows the argument only, not the button itself, so callers pass the state
        /// they want shown.
        /// </summary>
        public void UpdatePTZLockButtonToolTip(bool pressed)
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<bool> d = new GenericEventHandler<bool>(UpdatePTZLockButtonToolTip);
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(d, pressed);
            }
            else
            {
                if (pressed)
                {
                    View.PtzLockBtn.ToolTip = ReviewLocalizationManager.Instance.LocalizeString("PTZ Locked");
                }
                else
                {
                    View.PtzLockBtn.ToolTip = ReviewLocalizationManager.Instance.LocalizeString("PTZ UnLocked");
                }
            }
        }

        /// <summary>
        /// Applies a lock status broadcast for any camera, acting only when its ResourceID matches
        /// Camera's. A non-negative CurrentUserPriority means someone holds PTZ: the holder's lock,
        /// priority and ResourceID are stored first, and when the holder is not the logged-in user
        /// UpdatePtzDisplayInUse decides the button. A negative priority means PTZ was released.
        /// </summary>
        [EventSubscription("PtzStatusChanged", ThreadOption.UserInterface)]
        public void OnPtzStatusChanged(Object sender, EventArgs<IReviewPtzStatus> args)
        {
            IReviewPtzStatus status = args.Data;
            IReviewCamera camera = status.Camera;

            if (camera != null && Camera != null && camera.ResourceID == Camera.ResourceID)
            {
                string loggedInResourceID = status.LoggedInUserResourceID;

                // The user's own priority is re-read from the service on every matching status
                // event, before either branch uses it.
                m_UserPtzPriority = GetUserPtzPriority();
                if (status.CurrentUserPriority >= 0)
                {
                    m_IsPtzLocked = status.IsLocked;
                    m_PriorityOfUserControllingPtz = status.CurrentUserPriority;
                    // A null CurrentMember leaves the holder ID empty, which differs from a
                    // non-empty logged-in ID and so takes the in-use path.
                    m_resourceIDOfUserControllingPtz = string.Empty;
                    if (status.CurrentMember != null)
                    {
                        m_resourceIDOfUserControllingPtz = status.CurrentMember.ResourceID;
                    }

                    UpdatePTZLockButtonToolTip(true);

                    if(loggedInResourceID != m_resourceIDOfUserControllingPtz)
                    {
                        UpdatePtzDisplayInUse();
                    }
                    else if (status.IsLocked == true)
                    {
                        // The logged-in user holds the lock: the button is enabled and pressed so
                        // the user can release it. If the user holds PTZ without a lock, nothing
                        // else changes.
                        UpdatePTZLockButtonToolTip(true);
                        View.PtzLockBtn.Enabled = true;
                        View.PtzLockBtn.Pressed = true;
                    }
                }
                else
                {
                    // We need to now update all the stuff for User not in use.
                    string state = string.Empty;
                    // The member in a released status names who released; an empty string stands
                    // for none.
                    if(status.CurrentMember != null)
                    {
                        state = status.CurrentMember.ResourceID;
                    }

                    // Check if logged in user did it.
                    if (loggedInResourceID != state)
                    {
                        // Someone else released PTZ. UpdatePtzDisplayNotInUse runs before the
                        // fields below are overwritten, so when it runs at once on the UI thread
                        // it compares against the priority and lock of the holder that just
                        // released, not the negative priority in this status.
                        UpdatePtzDisplayNotInUse();
                    }
                    else
                    {
                        // The logged-in user released it, so the lock button is enabled and
                        // unpressed.
                        UpdatePTZLockButtonToolTip(false);
                        View.PtzLockBtn.Enabled = true;
                        View.PtzLockBtn.Pressed = false;
                    }

                    // The stored values are then replaced with the released status, priority
                    // negative, and the tooltip ends as unlocked.
                    m_IsPtzLocked = status.IsLocked;
                    m_PriorityOfUserControllingPtz = status.CurrentUserPriority;
                    m_resourceIDOfUserControllingPtz = state;
                    UpdatePTZLockButtonToolTip(false);
                }
            }
        }

        /// <summary>
        /// Priority of the logged-in user for the camera's site, as reported by PtzService.
        /// </summary>
        private int GetUserPtzPriority()
        {
            return PtzService.GetCurrentUserPtzPriorityLevel(Camera.SiteID);
        }
        
        /// <summary>
        /// Decides how the lock button looks while another user holds PTZ, comparing the user's
        /// priority with the holder's.
        /// </summary>
        private void UpdatePtzDisplayInUse()
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler d = new GenericEventHandler(UpdatePtzDisplayInUse);
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(d);
            }
            else
            {
                // The first test's three clauses and the second's two cover every pair of
                // priorities, so one branch always runs. Example: own 2 and holder 2, holder not
                // HIGH, takes the first branch; own 1 and holder 3 take the second; both HIGH take
                // the first when unlocked and the second when locked.
                bool isHolderPriorityHigh = (m_PriorityOfUserControllingPtz == (int)ReviewPtzPriorities.HIGH);

                if (m_UserPtzPriority > m_PriorityOfUserControllingPtz || 
                    (m_UserPtzPriority == m_PriorityOfUserControllingPtz && isHolderPriorityHigh == false) ||
                    (m_UserPtzPriority == (int)ReviewPtzPriorities.HIGH && m_PriorityOfUserControllingPtz == (int)ReviewPtzPriorities.HIGH && m_IsPtzLocked == false) )
                {
                    // In the first case the whole toolbar view is hidden and the lock button shows
                    // pressed but disabled.
                    View.SetVisibility(false);
                    UpdatePTZLockButtonToolTip(false);
                    View.PtzLockBtn.Enabled = false;
                    View.PtzLockBtn.Pressed = true;
                }
                else if (m_UserPtzPriority < m_PriorityOfUserControllingPtz ||
                    (m_UserPtzPriority == (int)ReviewPtzPriorities.HIGH && m_PriorityOfUserControllingPtz == (int)ReviewPtzPriorities.HIGH && m_IsPtzLocked == true))
                {
                    // In the second case the button only shows the holder's lock; its enabled
                    // state is left as it was.
                    if (m_IsPtzLocked)
                    {
                        View.PtzLockBtn.Pressed = true;
                        UpdatePTZLockButtonToolTip(true);

                    }
                    else
                    {
                        View.PtzLockBtn.Pressed = false;
                        UpdatePTZLockButtonToolTip(false);
                    }
                }
            }
        }
        /// <summary>
        /// Runs after another user released PTZ and uses the same priority comparison on the stored
        /// holder fields. If the logged-in user outranks or ties the releasing holder, the lock
        /// button is enabled and unpressed. If it ranks lower and the holder had locked, the button
        /// is unpressed and all PTZ controls are re-enabled; lower rank without a lock changes
        /// nothing.
        /// </summary>
        private void UpdatePtzDisplayNotInUse()
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler d = new GenericEventHandler(UpdatePtzDisplayNotInUse);
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(d);
            }
            else
            {
                bool isHolderPriorityHigh = (m_PriorityOfUserControllingPtz == (int)ReviewPtzPriorities.HIGH);

                // Logged in user can take the PTZ.
                if (m_UserPtzPriority > m_PriorityOfUserControllingPtz ||
                   (m_UserPtzPriority == m_PriorityOfUserControllingPtz && isHolderPriorityHigh == false)  ||
                   (m_UserPtzPriority == (int)ReviewPtzPriorities.HIGH && m_PriorityOfUserControllingPtz == (int)ReviewPtzPriorities.HIGH && m_IsPtzLocked ==false))
                {
                    if (!View.PtzLockBtn.Enabled)
                    {
                        View.PtzLockBtn.Enabled = true;
                    }
                    View.PtzLockBtn.Pressed = false;
                   
                    UpdatePTZLockButtonToolTip(true);
                }
                // Logged in user cannot take ptz since someone else owns.
                else if (m_UserPtzPriority < m_PriorityOfUserControllingPtz ||
                    (m_UserPtzPriority == (int)ReviewPtzPriorities.HIGH && m_PriorityOfUserControllingPtz == (int)ReviewPtzPriorities.HIGH && m_IsPtzLocked == true))
                {
                    if (m_IsPtzLocked)
                    {
                        View.PtzLockBtn.Pressed = false;
                        UpdatePTZLockButtonToolTip(false);

                        EnablePtzControls(true);
                    }
                }
            }
        }

        #endregion

        #region Menu

        /// <summary>
        /// Enables the menu button at once, then runs MenuPressedAsync on a pool thread, which
        /// reads the pressed state to choose between showing and hiding the camera menu.
        /// </summary>
        public void MenuPressed()
        {
            try
            {
                UpdateMenuBtnUIThread(true, true);

                GenericEventHandler menuPressedDelegate = new GenericEventHandler(MenuPressedAsync);

                menuPressedDelegate.BeginInvoke(MenuPressedCompletedAsync, menuPressedDelegate);
            }
            catch (Exception ex)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                UpdateMenuBtnUIThread(true, false);
            }
        }

        /// <summary>
        /// Calling from background thread
        /// </summary>
        private void MenuPressedAsync()
        {

            try
            {
                // Pressed sends ShowMenuCommand and unpressed HideMenuCommand; the PtzMenuShown
                // and PtzMenuHidden handlers sync the button and the other controls when those
                // events arrive.
                if (View.MenuBtn.Pressed)
                {
                    WorkItem.Commands["ShowMenuCommand"].Execute(new EventArgs<IReviewCamera>(Camera));
                }
                else
                {
                    WorkItem.Commands["HideMenuCommand"].Execute(new EventArgs<IReviewCamera>(Camera));
                }
            }
            catch (ReviewException exReview)
            {


                string message = ReviewLocalizationManager.Instance.LocalizeCode(
                    exReview.InnerExceptionSDK.HResult,
                    exReview.InnerExceptionSDK.Message);

                // Failures leave the menu button enabled; from this pool thread
                // UpdateMenuBtnUIThread waits until the UI thread has applied it.
                View.ShowMessage(message);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exReview.Message);
                UpdateMenuBtnUIThread(true, false);
            }

            catch (Exception ex)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                UpdateMenuBtnUIThread(true, false);
            }
        }

        /// <summary>
        /// Completion for MenuPressed; an error that escaped the worker leaves the menu button
        /// enabled.
        /// </summary>
        public void MenuPressedCompletedAsync(IAsyncResult res)
        {
            try
            {
                GenericEventHandler d = res.AsyncState as GenericEventHandler;
                d.EndInvoke(res);
            }
            catch (Exception ex)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());

                UpdateMenuBtnUIThread(true, false);
            }
        }

        /// <summary>
        /// While the camera menu is shown, presets and patterns are disabled, and the menu button
        /// is pressed if it was not already.
        /// </summary>
        [EventSubscription("PtzMenuShown", ThreadOption.UserInterface)]
        public void OnPtzMenuShown(Object sender, EventArgs<IReviewCamera> args)
        {
            IReviewCamera camera = args.Data;

            // Interface references compare by identity, so a different object describing the same
            // camera does not match and the event is ignored.
            if (camera == Camera)
            {
                EnablePresets(false);
                EnablePatterns(false);

                if (!View.MenuBtn.Pressed)
                {
                    View.MenuBtn.Pressed = true;
                }
            }
        }

        /// <summary>
        /// Reverses OnPtzMenuShown: presets and patterns are re-enabled, still subject to their
        /// feature flags, and the menu button is unpressed.
        /// </summary>
        [EventSubscription("PtzMenuHidden", ThreadOption.UserInterface)]
        public void OnPtzHidden(Object sender, EventArgs<IReviewCamera> args)
        {
            IReviewCamera camera = args.Data;

            if (camera == Camera)
            {
                EnablePresets(true);
                EnablePatterns(true);

                if (View.MenuBtn.Pressed)
                {
                    View.MenuBtn.Pressed = false;
                }
            }
        }

        #endregion

        #region Aux menu

        /// <summary>
        /// Runs AuxBtnPressedAsync on a pool thread. That worker presses the aux button before
        /// executing ShowAuxToolbarCommand, and OnAuxiliryViewClosed unpresses it when the aux view
        /// closes.
        /// </summary>
        public void AuxBtnPressed()
        {
            try
            {
                GenericEventHandler auxButtonPressedDelegete = new GenericEventHandler(AuxBtnPressedAsync);
                auxButtonPressedDelegete.BeginInvoke(AuxBtnPressedCompletedAsync, auxButtonPressedDelegete);
            }
            catch (Exception ex)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                // A failure to queue leaves the button enabled and pressed.
                UpdateAuxBtnUIThread(true, true);
            }
        }

        public void AuxBtnPressedAsync()
        {
            try
            {
                UpdateAuxBtnUIThread(true, true);
                
                WorkItem.Commands["ShowAuxToolbarCommand"].Execute(new EventArgs<IReviewCamera>(Camera));
            }

            catch (ReviewException exReview)
            {
                // Review errors are only logged, with no message to the user, and the aux button
                // is unpressed.
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exReview.Message);
                UpdateAuxBtnUIThread(true, false);
            }

            catch (Exception ex)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                UpdateAuxBtnUIThread(true, false);
            }
        }

        /// <summary>
        /// Completion for AuxBtnPressed; an error that escaped the worker unpresses the aux button.
        /// </summary>
        public void AuxBtnPressedCompletedAsync(IAsyncResult res)
        {
            try
            {
                GenericEventHandler d = res.AsyncState as GenericEventHandler;
                d.EndInvoke(res);
            }
            catch (Exception ex)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                UpdateAuxBtnUIThread(true, false);
            }
        }

        /// <summary>
        /// Raised when the auxiliary view closes; enables and unpresses the aux button.
        /// </summary>
        [EventSubscription("AuxiliryViewClosed", ThreadOption.UserInterface)]
        public void OnAuxiliryViewClosed(Object sender, EventArgs args)
        {
            UpdateAuxBtnUIThread(true, false);
        }
        #endregion

        #region Iris

        /// <summary>
        /// Iris and focus actions share one shape: the public method queues a private worker with
        /// delegate BeginInvoke, passing the delegate as async state. The worker executes one named
        /// command for Camera and reports its own errors, and the completion callback calls
        /// EndInvoke. Nothing waits, so several presses can run at once on pool threads and their
        /// commands may complete in any order.
        /// </summary>
        public void StopIris()
        {
            try
            {
                GenericEventHandler stopIrisButtonPressedDelegate = new GenericEventHandler(StopIrisPressedAsync);
                stopIrisButtonPressedDelegate.BeginInvoke(StopIrisPressedCompletedAsync, stopIrisButtonPressedDelegate);
            }
            catch (Exception ex)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        private void StopIrisPressedAsync()
        {
            try
            {
                WorkItem.Commands["IrisStopCommand"].Execute(new EventArgs<IReviewCamera>(Camera));
            }

            catch (ReviewException exReview)
            {
                // Review errors are shown through the view with only the outer message logged;
                // other exceptions go to a message box and are logged in full.
                string message = ReviewLocalizationManager.Instance.LocalizeCode(
                    exReview.InnerExceptionSDK.HResult,
                    exReview.InnerExceptionSDK.Message);

                View.ShowMessage(message);

                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exReview.Message);
            }

            catch (Exception ex)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// EndInvoke completes the BeginInvoke call. The worker catches every exception itself, so
        /// an error seen here comes from the invocation rather than from the command.
        /// </summary>
        public void StopIrisPressedCompletedAsync(IAsyncResult res)
        {
            try
            {
                GenericEventHandler d = res.AsyncState as GenericEventHandler;
                d.EndInvoke(res);
            }
            catch (Exception ex)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// The left iris half sends IrisOpenCommand; the right half, in IrisRightButtonPressed,
        /// sends IrisCloseCommand.
        /// </summary>
        public void IrisLeftButtonPressed()
        {
            try
            {
                GenericEventHandler irisLeftButtonPressedDelegate = new GenericEventHandler(IrisLeftButtonPressedAsync);
                irisLeftButtonPressedDelegate.BeginInvoke(IrisLeftButtonPressedCompletedAsync, irisLeftButtonPressedDelegate);
            }
            catch (Exception ex)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        private void IrisLeftButtonPressedAsync()
        {
            try
            {
                WorkItem.Commands["IrisOpenCommand"].Execute(new EventArgs<IReviewCamera>(Camera));
            }

            catch (ReviewException exReview)
            {
                string message = ReviewLocalizationManager.Instance.LocalizeCode(
                    exReview.InnerExceptionSDK.HResult,
                    exReview.InnerExceptionSDK.Message);

                View.ShowMessage(message);

                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exReview.Message);
            }

            catch (Exception ex)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        public void IrisLeftButtonPressedCompletedAsync(IAsyncResult res)
        {
            try
            {
                GenericEventHandler d = res.AsyncState as GenericEventHandler;
                d.EndInvoke(res);
            }
            catch (Exception ex)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        public void IrisRightButtonPressed()
        {
            try
            {
                GenericEventHandler irisRightButtonPressedDelegate = new GenericEventHandler(IrisRightButtonPressedAsync);
                irisRightButtonPressedDelegate.BeginInvoke(IrisRightButtonPressedCompletedAsync, irisRightButtonPressedDelegate);
            }
            catch (Exception ex)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        private void IrisRightButtonPressedAsync()
        {
            try
            {
                WorkItem.Commands["IrisCloseCommand"].Execute(new EventArgs<IReviewCamera>(Camera));
            }

            catch (ReviewException exReview)
            {
                string message = ReviewLocalizationManager.Instance.LocalizeCode(
                    exReview.InnerExceptionSDK.HResult,
                    exReview.InnerExceptionSDK.Message);

                View.ShowMessage(message);

                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exReview.Message);
            }

            catch (Exception ex)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        public void IrisRightButtonPressedCompletedAsync(IAsyncResult res)
        {
            try
            {
                GenericEventHandler d = res.AsyncState as GenericEventHandler;
                d.EndInvoke(res);
            }
            catch (Exception ex)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        #endregion

        #region Focus

        /// <summary>
        /// The left focus half sends FocusNearCommand, the right half FocusFarCommand, and
        /// StopFocus sends FocusStopCommand.
        /// </summary>
        public void FocusLeftButtonPressed()
        {
            try
            {
                GenericEventHandler focusButtonPressedDelegate = new GenericEventHandler(FocusLeftButtonPressedAsync);
                focusButtonPressedDelegate.BeginInvoke(FocusLeftButtonPressedCompletedAsync, focusButtonPressedDelegate);
            }
            catch (Exception ex)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Runs AutoFocusCommand for Camera on a pool thread; the focus button's pressed state and
        /// label are not changed here.
        /// </summary>
        public void AutoFocusButtonPressed()
        {
            try
            {
                GenericEventHandler autoFocusButtonPressedDelegate = new GenericEventHandler(AutoFocusButtonPressedAsync);
                autoFocusButtonPressedDelegate.BeginInvoke(AutoFocusButtonPressedCompletedAsync, autoFocusButtonPressedDelegate);
            }
            catch (Exception ex)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        private void AutoFocusButtonPressedAsync()
        {
            try
            {
                WorkItem.Commands["AutoFocusCommand"].Execute(new EventArgs<IReviewCamera>(Camera));
            }

            catch (ReviewException exReview)
            {
                string message = ReviewLocalizationManager.Instance.LocalizeCode(
                    exReview.InnerExceptionSDK.HResult,
                    exReview.InnerExceptionSDK.Message);

                View.ShowMessage(message);

                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exReview.Message);
            }

            catch (Exception ex)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        public void AutoFocusButtonPressedCompletedAsync(IAsyncResult res)
        {
            try
            {
                GenericEventHandler d = res.AsyncState as GenericEventHandler;
                d.EndInvoke(res);
            }
            catch (Exception ex)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        private void FocusLeftButtonPressedAsync()
        {
            try
            {
                WorkItem.Commands["FocusNearCommand"].Execute(new EventArgs<IReviewCamera>(Camera));
            }

            catch (ReviewException exReview)
            {
                string message = ReviewLocalizationManager.Instance.LocalizeCode(
                    exReview.InnerExceptionSDK.HResult,
                    exReview.InnerExceptionSDK.Message);

                View.ShowMessage(message);

                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exReview.Message);
            }

            catch (Exception ex)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        public void FocusLeftButtonPressedCompletedAsync(IAsyncResult res)
        {
            try
            {
                GenericEventHandler d = res.AsyncState as GenericEventHandler;
                d.EndInvoke(res);
            }
            catch (Exception ex)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        public void FocusRightButtonPressed()
        {
            try
            {
                GenericEventHandler focusButtonPressedDelegate = new GenericEventHandler(FocusRightButtonPressedAsync);
                focusButtonPressedDelegate.BeginInvoke(FocusRightButtonPressedCompletedAsync, focusButtonPressedDelegate);
            }
            catch (Exception ex)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        private void FocusRightButtonPressedAsync()
        {
            try
            {
                WorkItem.Commands["FocusFarCommand"].Execute(new EventArgs<IReviewCamera>(Camera));
            }

            catch (ReviewException exReview)
            {
                string message = ReviewLocalizationManager.Instance.LocalizeCode(
                    exReview.InnerExceptionSDK.HResult,
                    exReview.InnerExceptionSDK.Message);

                View.ShowMessage(message);

                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exReview.Message);
            }

            catch (Exception ex)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        public void FocusRightButtonPressedCompletedAsync(IAsyncResult res)
        {
            try
            {
                GenericEventHandler d = res.AsyncState as GenericEventHandler;
                d.EndInvoke(res);
            }
            catch (Exception ex)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Queued on its own pool thread like the direction commands, so nothing here ties a stop
        /// to a particular earlier focus press.
        /// </summary>
        public void StopFocus()
        {
            try
            {
                GenericEventHandler stopFocusButtonPressedDelegate = new GenericEventHandler(StopFocusAsync);
                stopFocusButtonPressedDelegate.BeginInvoke(StopFocusCompletedAsync, stopFocusButtonPressedDelegate);
            }
            catch (Exception ex)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        private void StopFocusAsync()
        {
            try
            {
                WorkItem.Commands["FocusStopCommand"].Execute(new EventArgs<IReviewCamera>(Camera));
            }

            catch (ReviewException exReview)
            {
                string message = ReviewLocalizationManager.Instance.LocalizeCode(
                    exReview.InnerExceptionSDK.HResult,
                    exReview.InnerExceptionSDK.Message);

                View.ShowMessage(message);

                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exReview.Message);
            }

            catch (Exception ex)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        public void StopFocusCompletedAsync(IAsyncResult res)
        {
            try
            {
                GenericEventHandler d = res.AsyncState as GenericEventHandler;
                d.EndInvoke(res);
            }
            catch (Exception ex)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }
        #endregion

        #region Presets

        /// <summary>
        /// Clears the preset menu on the calling thread. If presets are supported it queues
        /// LoadPresets on the abortable pool and keeps the task for CancelDataLoading; otherwise
        /// the menu stays empty, without even the edit entry.
        /// </summary>
        private void LoadPresetsAsync()
        {
            View.CmbPresets.MenuItems.Clear();
            if (m_IsPresetSupported)
            { 
                m_LoadPresetsTask = AbortableThreadPool.QueueUserWorkTask(new WaitCallback(LoadPresets));
            }
        }


        /// <summary>
        /// Worker-thread body: fetches all presets for Camera and hands them to UpdatePresets,
        /// which marshals to the UI thread. Errors are only logged, so the menu stays as cleared.
        /// </summary>
        private void LoadPresets(object obj)
        {
            try
            {
                IList<IReviewPreset> presets = PresetsService.GetAllPresets(Camera);
                UpdatePresets(presets);
            }

            catch (ThreadAbortException)
            {
                // Resetting the abort stops the ThreadAbortException from being raised again at
                // the end of the catch, so a cancelled task ends quietly.
                Thread.ResetAbort();
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Rebuilds the pattern menu from scratch: Edit Patterns..., separator, Record Pattern with
        /// its image, separator, then Current Patterns, whose submenu holds one item per pattern
        /// tagged with that pattern. Example: two patterns give five top-level entries and two
        /// submenu items; an empty list still gives the five entries with an empty submenu.
        /// </summary>
        private void UpdatePatterns(IList<IReviewPattern> patterns)
        {
            // Told by the shell: the button of a bar not shown yet has no handle, while its menu may.
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<IList<IReviewPattern>> d = new GenericEventHandler<IList<IReviewPattern>>(UpdatePatterns);
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(d, patterns);
            }
            else
            {
                // reset all pattern items
                View.CmbPatterns.MenuItems.Clear();

                // first add 'Edit Patterns...' item
                m_EditPatternsMenuItem = new ExtendedToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("Edit Patterns..."));
                View.CmbPatterns.MenuItems.Add(m_EditPatternsMenuItem);
                m_EditPatternsMenuItem.Click += new EventHandler(editPatternMenuItem_Click);

                // add a separator after 'Edit Patterns...'
                View.CmbPatterns.MenuItems.Add("-");

                // add 'Record Pattern' item
                m_RecordPatternMenuItem = new ExtendedToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("Record Pattern"), SkinManager.Instance.GetImage("Recording.png"));
                // The three menu fields are replaced on every rebuild, so the recording handlers
                // act on the current menu's items, and a rebuild during recording brings back the
                // "Record Pattern" text and image.
                View.CmbPatterns.MenuItems.Add(m_RecordPatternMenuItem);
                m_RecordPatternMenuItem.Click += new EventHandler(recordPatternMenuItem_Click);
                // add a separator after 'Record Pattern'
                View.CmbPatterns.MenuItems.Add("-");

                // add 'Current Patterns' item
                m_CurrentPatternsMenuItem = new ExtendedToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("Current Patterns"));
                View.CmbPatterns.MenuItems.Add(m_CurrentPatternsMenuItem);

                // create a menu item for every pattern with a Pattern entity object as a tag
                // add the new pattern item to the 'Current Patterns ..' item sub menu
                foreach (IReviewPattern pattern in patterns)
                {
                    ExtendedToolStripMenuItem menu = new ExtendedToolStripMenuItem(pattern.Name);
                    menu.Tag = pattern;
                    // The click carries the pattern through Tag, and patternMenuItem_Click casts
                    // it back.
                    menu.Click += new EventHandler(patternMenuItem_Click);
                    m_CurrentPatternsMenuItem.DropDown.Items.Add(menu);
                }
            }
        }

        /// <summary>
        /// Runs PatternRunCommand for the tagged pattern directly on the UI thread.
        /// </summary>
        private void patternMenuItem_Click(object sender, EventArgs e)
        {
            PatternsPressedAsync((sender as ExtendedToolStripMenuItem).Tag as IReviewPattern);
        }

        /// <summary>
        /// The record item toggles by its text. While it reads the localized "Record Pattern" a
        /// click starts recording; once OnPatternStartRecording has renamed it to "Stop Recording",
        /// the next click stops and saves.
        /// </summary>
        private void recordPatternMenuItem_Click(object sender, EventArgs e)
        {
            ExtendedToolStripMenuItem menu = sender as ExtendedToolStripMenuItem;

            if (menu.Text == ReviewLocalizationManager.Instance.LocalizeString("Record Pattern"))
            {
                RecordingPatternPressed(true);
            }
            else
            {
                RecordingPatternPressed(false);
            }
        }

        /// <summary>
        /// Without the "PriviligePtzCameraConfiguration" right for the camera's site the click does
        /// nothing; otherwise PatternEditCommand runs on the UI thread.
        /// </summary>
        private void editPatternMenuItem_Click(object sender, EventArgs e)
        {
            if (!ActionCatalog.CanExecute("PriviligePtzCameraConfiguration", WorkItem, Camera.SiteID))
            {
                return;
            }

            WorkItem.Commands["PatternEditCommand"].Execute(new EventArgs<IReviewCamera>(Camera));
        }

        /// <summary>
        /// Same rebuild as UpdatePatterns but flat: Edit Presets..., separator, then one item per
        /// preset in list order, each tagged with its preset.
        /// </summary>
        private void UpdatePresets(IList<IReviewPreset> presets)
        {
            // Told by the shell: the button of a bar not shown yet has no handle, while its menu may.
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<IList<IReviewPreset>> d = new GenericEventHandler<IList<IReviewPreset>>(UpdatePresets);
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(d, presets);
            }
            else
            {
                // reset all preset items
                View.CmbPresets.MenuItems.Clear();

                // first add 'Edit Presets...' item
                ExtendedToolStripMenuItem editPresetsMenuitem = new ExtendedToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("Edit Presets..."));
                View.CmbPresets.MenuItems.Add(editPresetsMenuitem);
                editPresetsMenuitem.Click += new EventHandler(editPresetMenuItem_Click);

                // add a separator after 'Edit Presets...'
                View.CmbPresets.MenuItems.Add("-");

                // create a menu item for every preset with a Preset entity object as a tag
                foreach (IReviewPreset preset in presets)
                {
                    ExtendedToolStripMenuItem menu = new ExtendedToolStripMenuItem(preset.Name);
                    menu.Tag = preset;

                    menu.Click += new EventHandler(presetMenuItem_Click);
                    View.CmbPresets.MenuItems.Add(menu);
                }

            }
        }

        /// <summary>
        /// Same permission gate as pattern editing, then PresetEditCommand on the UI thread.
        /// </summary>
        private void editPresetMenuItem_Click(object sender, EventArgs e)
        {
            if (!ActionCatalog.CanExecute("PriviligePtzCameraConfiguration", WorkItem, Camera.SiteID))
            {
                return;
            }

            WorkItem.Commands["PresetEditCommand"].Execute(new EventArgs<IReviewCamera>(Camera));
        }
        private void presetMenuItem_Click(object sender, EventArgs e)
        {
            ExecutePreset((sender as ExtendedToolStripMenuItem).Tag as IReviewPreset);
        }

        /// <summary>
        /// Runs PresetRunCommands for the chosen preset on the calling thread; review errors go to
        /// the view, others to a message box.
        /// </summary>
        private void ExecutePreset(IReviewPreset preset)
        {
            try
            {
                WorkItem.Commands["PresetRunCommands"].Execute(new EventArgs<IReviewPreset>(preset));
            }

            catch (ReviewException exReview)
            {
                string message = ReviewLocalizationManager.Instance.LocalizeCode(
                    exReview.InnerExceptionSDK.HResult,
                    exReview.InnerExceptionSDK.Message);

                View.ShowMessage(message);

                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exReview.Message);
            }

            catch (Exception ex)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Completion callback for a GenericEventHandler&lt;object&gt; started with BeginInvoke;
        /// EndInvoke finishes it and rethrows any exception into the catch.
        /// </summary>
        public void PresetsPressedCompletedAsync(IAsyncResult res)
        {
            try
            {
                GenericEventHandler<object> d = res.AsyncState as GenericEventHandler<object>;
                d.EndInvoke(res);
            }
            catch (Exception ex)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Reloads presets when the request names this same camera object.
        /// </summary>
        [EventSubscription("LoadPresetsRequested", ThreadOption.UserInterface)]
        public void OnLoadPresetsRequested(Object sender, EventArgs<IReviewCamera> args)
        {
            IReviewCamera camera = args.Data;

            if (camera == Camera)
            {
                LoadPresetsAsync();
            }
        }
        #endregion

        #region Patterns

        /// <summary>
        /// Pattern counterpart of LoadPresetsAsync: clears the pattern menu and queues a loader
        /// only when patterns are supported.
        /// </summary>
        private void LoadPatternAsync()
        {
            View.CmbPatterns.MenuItems.Clear();
            if (m_IsPatternsSupported)
            {
                m_LoadPatternsTask = AbortableThreadPool.QueueUserWorkTask(new WaitCallback(LoadPatterns));
            }
        }

        /// <summary>
        /// Fetches all patterns for Camera on the pool thread; errors are only logged and the menu
        /// stays cleared.
        /// </summary>
        private void LoadPatterns(object obj)
        {
            try
            {
                IList<IReviewPattern> patterns = PatternsService.GetAllPatterns(Camera);
                UpdatePatterns(patterns);
            }
            catch (ThreadAbortException)
            {
                Thread.ResetAbort();
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        [EventSubscription("LoadPatternsRequested", ThreadOption.UserInterface)]
        public void OnLoadPatternsRequested(Object sender, EventArgs<IReviewCamera> args)
        {
            IReviewCamera camera = args.Data;

            if (camera == Camera)
            {
                LoadPatternAsync();
            }
        }

        /// <summary>
        /// PatternAdded reloads the whole list when the new pattern belongs to this camera object.
        /// It shares the name of the LoadPatternsRequested handler and is told apart by its
        /// argument type.
        /// </summary>
        [EventSubscription("PatternAdded", ThreadOption.UserInterface)]
        public void OnLoadPatternsRequested(Object sender, EventArgs<IReviewPattern> args)
        {
            IReviewPattern pattern = args.Data;

            if (pattern != null && pattern.Camera != null && pattern.Camera == Camera)
            {
                LoadPatternAsync();
            }
        }

        /// <summary>
        /// Counts tiles in the "Default" workspace that play this camera live, matched with Equals,
        /// and returns true as soon as a second one is found. Example: three live tiles of the
        /// camera return true at the second; one live tile plus a non-live playback of it returns
        /// false.
        /// </summary>
        private bool ExistsAnotherOpenLiveCamera(IReviewCamera camera)
        {
            IWorkSpaceService WSService = WorkItem.Services.Get<IWorkSpaceService>();

            IList<IPlayer> players = WSService.GetOpenedTileItems<IPlayer>("Default");
            int count = 0;
            foreach (IPlayer player in players)
            {
                if (player.PlayMode == ContentType.Live)
                {
                    if (player.PlayingItem.ContentItem is IReviewCamera)
                    {
                        if ( ((IReviewCamera)player.PlayingItem.ContentItem).Equals(camera))
                        {
                            count++;
                            if (count >= 2)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Requires the camera-configuration right; without it the pattern button's pressed state
        /// is inverted and nothing runs. Otherwise RecordingPatternPressedAsync runs on a pool
        /// thread with the record flag.
        /// </summary>
        public void RecordingPatternPressed(bool record)
        {
            try
            {
                if (!ActionCatalog.CanExecute("PriviligePtzCameraConfiguration", WorkItem, Camera.SiteID))
                {
                    View.PatternBtn.Pressed = !View.PatternBtn.Pressed;
                    return;
                }

                GenericEventHandler<bool> recordingPatternPressedDelegate = new GenericEventHandler<bool>(RecordingPatternPressedAsync);

                recordingPatternPressedDelegate.BeginInvoke(record, RecordingPatternPressedCompletedAsync, recordingPatternPressedDelegate);
            }
            catch (Exception ex)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());

                UpdatePatternBtnUIThread(true, false);
            }
        }

        /// <summary>
        /// Calling from background thread
        /// </summary>
        private void RecordingPatternPressedAsync(bool record)
        {
            try
            {
                if (record)
                {
                    // Start records; otherwise stop and save. Both helpers show their own errors,
                    // and a failed start also resets the pattern button.
                    StartRecordingPattern();
                }
                else
                {
                    StopRecordingPattern(true);
                }
            }

            catch (ReviewException exReview)
            {

                string message = ReviewLocalizationManager.Instance.LocalizeCode(
                    exReview.InnerExceptionSDK.HResult,
                    exReview.InnerExceptionSDK.Message);

                View.ShowMessage(message);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exReview.Message);
                UpdatePatternBtnUIThread(true, false);
            }
            catch (Exception ex)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                UpdatePatternBtnUIThread(true, false);
            }
        }

        /// <summary>
        /// Completion for RecordingPatternPressed; an error that escaped the worker resets the
        /// pattern button to enabled and unpressed.
        /// </summary>
        public void RecordingPatternPressedCompletedAsync(IAsyncResult res)
        {
            try
            {
                GenericEventHandler<bool> d = res.AsyncState as GenericEventHandler<bool>;
                d.EndInvoke(res);
            }
            catch (Exception ex)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                UpdatePatternBtnUIThread(true, false);

            }
        }

        /// <summary>
        /// Executes PatternStartRecordingCommand; when a PatternStartedRecording event for this
        /// camera arrives, its handler switches the toolbar into recording mode.
        /// </summary>
        public void StartRecordingPattern()
        {
            try
            {
                WorkItem.Commands["PatternStartRecordingCommand"].Execute(new EventArgs<IReviewCamera>(Camera));
            }

            catch (ReviewException exReview)
            {
                string message = ReviewLocalizationManager.Instance.LocalizeCode(
                    exReview.InnerExceptionSDK.HResult,
                    exReview.InnerExceptionSDK.Message);

                ExtendedMessageBox.ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                UpdatePatternBtnUIThread(true, false);
            }

            catch (Exception ex)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                UpdatePatternBtnUIThread(true, false);
            }
        }

        /// <summary>
        /// Takes the pattern being recorded from the state service, stops it, and with
        /// showSavePattern also runs SavePatternCommand for the same pattern. The state service
        /// must hold a record for Camera.
        /// </summary>
        private void StopRecordingPattern(bool showSavePattern)
        {
            try
            {
                IReviewPattern pattern = m_StateService[Camera].CurrentRecordedPattern;

                WorkItem.Commands["PatternStopRecordingCommand"].Execute(new EventArgs<IReviewPattern>(pattern));

                if (showSavePattern)
                {
                    WorkItem.Commands["SavePatternCommand"].Execute(new EventArgs<IReviewPattern>(pattern));
                }
            }

            catch (ReviewException exReview)
            {
                string message = ReviewLocalizationManager.Instance.LocalizeCode(
                    exReview.InnerExceptionSDK.HResult,
                    exReview.InnerExceptionSDK.Message);

                ExtendedMessageBox.ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            catch (Exception ex)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());

            }
        }

        /// <summary>
        /// Recording mode disables the PTZ buttons, presets, menu, lock and aux, as well as the
        /// pattern submenu and edit items, and turns the record item into the stop item. It uses
        /// the pattern menu fields, so a pattern list must have been applied first.
        /// </summary>
        [EventSubscription("PatternStartedRecording", ThreadOption.UserInterface)]
        public void OnPatternStartRecording(Object sender, EventArgs<IReviewPattern> eArgs)
        {
            IReviewPattern pattern = eArgs.Data;
            if (pattern.Camera == Camera)
            {
                EnablePtzButtons(false);
                EnablePresets(false);
                EnableMenu(false);
                m_CurrentPatternsMenuItem.Enabled = false;
                m_EditPatternsMenuItem.Enabled = false;
                m_RecordPatternMenuItem.Text = ReviewLocalizationManager.Instance.LocalizeString("Stop Recording");
                m_RecordPatternMenuItem.Image = null;
                View.PtzLockBtn.Enabled = false;
                View.AuxiliaryBtn.Enabled = false;
                View.PatternBtn.ToolTip = ReviewLocalizationManager.Instance.LocalizeString("PTZ Pattern - Recording");
            }
        }

        [EventSubscription("PatternStoppedRecording", ThreadOption.UserInterface)]
        public void OnPatternStopRecording(Object sender, EventArgs<IReviewPattern> eArgs)
        {
            IReviewPattern pattern = eArgs.Data;
            if (pattern.Camera == Camera)
            {
                // Reverses recording mode. EnablePtzButtons(true) recomputes focus and iris from
                // capabilities, presets and menu still depend on their flags, while lock and aux
                // are enabled directly.
                View.PatternBtn.Pressed = false;

                EnablePtzButtons(true);
                EnablePresets(true);
                EnableMenu(true);
                m_CurrentPatternsMenuItem.Enabled = true;
                m_EditPatternsMenuItem.Enabled = true;
                m_RecordPatternMenuItem.Text = ReviewLocalizationManager.Instance.LocalizeString("Record Pattern");
                m_RecordPatternMenuItem.Image = SkinManager.Instance.GetImage("Recording.png");
                View.PtzLockBtn.Enabled = true;
                View.AuxiliaryBtn.Enabled = true;
                View.PatternBtn.ToolTip = ReviewLocalizationManager.Instance.LocalizeString("PTZ Pattern");
            }
        }

        /// <summary>
        /// Runs PatternRunCommand for the pattern on the calling thread; review errors go to the
        /// view, others to a message box.
        /// </summary>
        private void PatternsPressedAsync(IReviewPattern pattern)
        {
            try
            {
                WorkItem.Commands["PatternRunCommand"].Execute(new EventArgs<IReviewPattern>(pattern));
            }

            catch (ReviewException exReview)
            {
                string message = ReviewLocalizationManager.Instance.LocalizeCode(
                    exReview.InnerExceptionSDK.HResult,
                    exReview.InnerExceptionSDK.Message);

                View.ShowMessage(message);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exReview.Message);
            }

            catch (Exception ex)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Same shape as PresetsPressedCompletedAsync, for a GenericEventHandler&lt;object&gt;
        /// passed as async state.
        /// </summary>
        public void PatternsPressedCompletedAsync(IAsyncResult res)
        {
            try
            {
                GenericEventHandler<object> d = res.AsyncState as GenericEventHandler<object>;
                d.EndInvoke(res);
            }
            catch (Exception ex)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }
        #endregion

        #region Service dependences

        /// <summary>
        /// Service dependencies are injected by ObjectBuilder when the presenter is built; until
        /// then the backing fields are null.
        /// </summary>
        [ServiceDependency]
        public IAuthorizationManagerService AuthorizationManagerService
        {
            get { return m_AuthorizationManagerService; }
            set { m_AuthorizationManagerService = value; }
        }

        [ServiceDependency]
        public IPtzCommandsService CommandsService
        {
            get { return m_CommandsService; }
            set { m_CommandsService = value; }
        }

        [ServiceDependency]
        public IPtzMenuService MenuService
        {
            get { return m_MenuService; }
            set { m_MenuService = value; }
        }

        [ServiceDependency]
        public IPtzAuxService AuxiliaryService
        {
            get { return m_AuxiliaryService; }
            set { m_AuxiliaryService = value; }
        }

        [ServiceDependency]
        public IPtzPatternsService PatternsService
        {
            get { return m_PatternsService; }
            set { m_PatternsService = value; }
        }

        [ServiceDependency]
        public IPtzPresetsService PresetsService
        {
            get { return m_PresetsService; }
            set { m_PresetsService = value; }
        }

        [ServiceDependency]
        public IPtzService PtzService
        {
            get { return m_PtzService; }
            set { m_PtzService = value; }
        }

        /// <summary>
        /// Settable from outside, and nothing here reacts to a change, so Initialize or the refresh
        /// methods must run again for a new camera.
        /// </summary>
        public IReviewCamera Camera
        {
            get { return m_Camera; }
            set { m_Camera = value; }
        }

        /// <summary>
        /// Looked up from the work item's services on each access rather than cached.
        /// </summary>
        private IActionCatalogService ActionCatalog
        {
            get { return WorkItem.Services.Get<IActionCatalogService>(); }
        }

        [ServiceDependency]
        public IPtzStateService PtzStateService
        {
            get { return m_StateService; }
            set { m_StateService = value; }
        }
        #endregion

        #region Main PTZ close/hide/open/show methods

        /// <summary>
        /// Requires the presenter's own WorkItem, not PtzWorkItem, to be a
        /// ControlledWorkItem&lt;PtzModuleController&gt;; its controller then hides the bar.
        /// </summary>
        public void PtzBarClosed()
        {
            ControlledWorkItem<PtzModuleController> wi = WorkItem as ControlledWorkItem<PtzModuleController>;
            wi.Controller.HidePtzBarCommand();
        }

        #endregion        

        #region Asynchronous helper

        /// <summary>
        /// Sets pressed before enabled; off the UI thread both values travel through BeginInvoke
        /// and the caller returns at once.
        /// </summary>
        private void UpdatePtzLockBtnUIThread(bool enable, bool pressed)
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                UpdatePtzLockBtnUIThreadDelegate updateCallback = new UpdatePtzLockBtnUIThreadDelegate(UpdatePtzLockBtnUIThread);
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(updateCallback, enable, pressed);
            }
            else
            {
                View.PtzLockBtn.Pressed = pressed;
                View.PtzLockBtn.Enabled = enable;
            }
        }

        /// <summary>
        /// This helper uses Invoke, so a pool-thread caller waits until the UI thread has run it;
        /// on the UI thread it sets the menu button's enabled state.
        /// </summary>
        private void UpdateMenuBtnUIThread(bool enable, bool pressed)
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                UpdateMenuBtnUIThreadDelegate updateCallback = new UpdateMenuBtnUIThreadDelegate(UpdateMenuBtnUIThread);
                ReviewHelper.Instance.UISyncContextControl.Invoke(updateCallback, enable, pressed);
            }
            else
            {
                View.MenuBtn.Enabled = enable;
            }
        }

        /// <summary>
        /// Pressed then enabled, queued with BeginInvoke off the UI thread; the failure paths pass
        /// (true, false) so the pattern button ends usable and unpressed.
        /// </summary>
        private void UpdatePatternBtnUIThread(bool enable, bool pressed)
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                UpdatePatternBtnUIThreadDelegate updateCallback = new UpdatePatternBtnUIThreadDelegate(UpdatePatternBtnUIThread);
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(updateCallback, enable, pressed);
            }
            else
            {
                View.PatternBtn.Pressed = pressed;
                View.PatternBtn.Enabled = enable;
            }
        }

        /// <summary>
        /// Sets enabled before pressed, the reverse of the lock and pattern helpers.
        /// </summary>
        private void UpdateAuxBtnUIThread(bool enable, bool pressed)
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                UpdateAuxBtnUIThreadDelegate updateCallback = new UpdateAuxBtnUIThreadDelegate(UpdateAuxBtnUIThread);
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(updateCallback, enable, pressed);
            }
            else
            {
                View.AuxiliaryBtn.Enabled = enable;
                View.AuxiliaryBtn.Pressed = pressed;
            }
        }

        #endregion
    }
}
