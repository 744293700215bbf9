/*
 * Keeps the investigation tab in step with the application mode stored in the root WorkItem state.
 * Releasing the mouse on the tab asks the action catalog to run ChangeApplicationMode with
 * Investigation as the target. If that throws or leaves the mode unchanged, the click is cancelled
 * on the view, and any error is logged and shown. Separately, the presenter handles
 * ApplicationStateChangedEvent and presses or releases the tab on every real mode change,
 * whichever code made it. The file also declares the mode-selector view contract and the callback
 * delegates used by the investigation screens.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;

using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Constants;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.VideoSolutions.Business.Common; 

namespace Syravex.Video.Modules.InvestigationManagement
{
    public interface IInvestigationTabView
    {
        event EventHandler Click;
        event MouseEventHandler MouseUp;
        void Press();
        void UnPress();
        void CancelClick();
    }

    public class InvestigationTabViewPresenter : Presenter<IInvestigationTabView>
    {
        #region Constructor

        public InvestigationTabViewPresenter()
            : base()
        {
        }

        /// <summary>
        /// The View property is available once the view is ready, so the MouseUp handler is
        /// attached here rather than in the constructor.
        /// </summary>
        public override void OnViewReady()
        {
            base.OnViewReady();
            View.MouseUp += new MouseEventHandler(View_MouseUp);
        }
        
        public void OnCloseView()
        {
            CloseView();
        }                

        #endregion // Constructor

        #region Event Handlers

        /// <summary>
        /// The handler fires for any mouse button, since e.Button is not checked. If the mode is
        /// already Investigation, it does nothing and no action runs.
        /// </summary>
        void View_MouseUp(object sender, MouseEventArgs e)
        {
            // The unboxing cast expects an ApplicationMode stored under this key. A missing entry
            // would throw here, outside the try block.
            ApplicationMode mode = ((ApplicationMode)WorkItem.RootWorkItem.State["ApplicationMode"]);           
            ApplicationMode targetMode = ApplicationMode.Investigation;
            if (mode != targetMode)
            {   
                try
                {                    
                    // The mode switch runs whatever action is registered as ChangeApplicationMode,
                    // passing this WorkItem, this presenter as caller and the target mode.
                    IActionCatalogService actionCatalogService = WorkItem.Services.Get<IActionCatalogService>();                    
                    actionCatalogService.Execute("ChangeApplicationMode", WorkItem, this, targetMode);                    
                }
                catch (ReviewException ex)
                {
                    // A ReviewException is localized from its inner SDK exception's HResult and
                    // message, while ClientSDKException below uses its own. Both are logged in
                    // full first.
                    ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                    string exMessage = ReviewLocalizationManager.Instance.LocalizeCode(ex.InnerExceptionSDK.HResult, ex.InnerExceptionSDK.Message);
                    ExtendedMessageBox.ShowMessage(exMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch (ClientSDKException ex)
                {
                    ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                    string exMessage = ReviewLocalizationManager.Instance.LocalizeCode(ex.HResult,ex.Message);
                    ExtendedMessageBox.ShowMessage(exMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch (Exception ex)
                {
                    // Any other failure gets a fixed, unlocalized message after logging.
                    ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                    ExtendedMessageBox.ShowMessage("error occurred while loading investigations.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    // The mode is read again instead of relying on whether an exception occurred.
                    // The click is cancelled whenever the mode is still not Investigation, whether
                    // the action threw or returned without switching.
                    if (((ApplicationMode)WorkItem.RootWorkItem.State["ApplicationMode"]) != targetMode)
                        View.CancelClick();
                }
            }            
        }
        #endregion // Event Handlers

        #region subscribed commands

        /// <summary>
        /// ThreadOption.UserInterface makes the event broker deliver this on the UI thread, where
        /// Press and UnPress act on the view.
        /// </summary>
        [EventSubscription("ApplicationStateChangedEvent", ThreadOption.UserInterface)]
        public void OnApplicationStateChanged(object sender, StateChangedEventArgs<ApplicationMode> eArgs)
        {
            // Events whose old and new values match are ignored. For example, any mode to
            // Investigation calls Press, Investigation to any other mode calls UnPress, and a
            // change between two non-investigation modes also calls UnPress.
            if (eArgs.NewValue != eArgs.OldValue)
            {
                if (eArgs.NewValue == (ApplicationMode.Investigation))
                {
                    View.Press();
                }
                else
                {
                    View.UnPress();
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// This view reports left and right clicks as separate events and declares nothing else.
    /// </summary>
    public interface IInvestigationModeSelectorView
    {
        event EventHandler LeftClicked;
        event EventHandler RightClicked;
    }

    #region Interface

    /// <summary>
    /// The search delegate takes a filter and returns the matching investigations. The site loader
    /// takes a site id string. The attachments loader returns an investigation for the one it
    /// receives.
    /// </summary>
    public delegate IList<IReviewInvestigation> OnSearchInvestigationsHandler(IReviewInvestigationFilter filter);
    public delegate IReviewInvestigation OnLoadTreeInvestigationAttachments(IReviewInvestigation inv);  
    public delegate void OnDeleteInvestigationHandler(IReviewInvestigation investigation);
    public delegate IList<IReviewInvestigation> OnLoadSiteInvestigationsHandler(string siteId);

    public delegate bool OnValidateInvestigation(IReviewInvestigation inv);

    public delegate void OnFillInvestigationViews(IReviewInvestigation inv, bool readOnly);
    public delegate void OnSaveInvestigationHanler(IReviewInvestigation investigation, IReviewInvestigationRevision revision);

    /// <summary>
    /// The Done delegates deliver the result of a finished load or search, such as a revision list,
    /// found alarms, a bitmap or a destination file path.
    /// </summary>
    public delegate void OnLoadHistoryDoneHandler(List<IReviewInvestigationRevision> revisionList);

    public delegate void OnAlarmsSearchDoneHandler(IList<IReviewAlarm> alarmList);
    public delegate void AddAlarmsHandler();
    /// <summary>
    /// This delegate carries the cameras found and the videos missing, together with the start and
    /// end times of the checked range.
    /// </summary>
    public delegate void OnCheckVideosDoneHandler(List<IReviewObject> camList, List<IReviewObject> missingVideos, DateTime startTime, DateTime endTime);
    public delegate void OnLoadImageDoneHandler(System.Drawing.Bitmap bmp);
    public delegate void OnLoadFileDoneHandler(string destFilePath);

    public delegate void OnAddFileDoneHandler();
    public delegate void OnAddImageDoneHandler();
    public delegate void AddAttachmentsFinishedelegate();
    #endregion Interface
}
