/*
 * Turns an operator's keyboard digit sequence into a request to play a camera's recent recording.
 * CanExecute must run before Execute: it requires Review mode, matches the input against an
 * optional site-prefixed number followed by a required camera-prefixed number, and stores both
 * numbers in fields. Execute maps the virtual-matrix site number to a site ID through a dictionary
 * filled once at construction, then asks the camera service for the camera asynchronously. The
 * completion handler unsubscribes, disposes the context and, for a recorded camera, displays the
 * last InstantReplayTimeFrame seconds ending at the site's current system time.
 */
using System;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Diagnostics;

using Microsoft.Practices.CompositeUI;

using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.MultiSite;
using Syravex.Video.Modules.Infrastructure.Interface.Services;

namespace Syravex.Video.Modules.Recorded.BusinessEntities
{
    /// <summary>
    /// The class handles PlayRecordedKeyboardCommand 
    /// keyboard operation
    /// </summary>
    public class PlayRecordedKeyboardCommand : IPCKeyboardCommand
    {
        #region MEMBERS
        private WorkItem m_WorkItem;
        private string m_CameraID;
        /// <summary>
        /// Reset at the start of each CanExecute and set only when it succeeds; Execute does
        /// nothing while it is false.
        /// </summary>
        private bool m_Translated = false;
        /// <summary>
        /// Virtual-matrix site number typed by the operator, or the login site's own number when no
        /// site prefix was entered.
        /// </summary>
        private string m_VirtualMatrixSiteID;
        private IMultiSiteOperationContext m_Context;
        /// <summary>
        /// Maps virtual-matrix site IDs to site IDs; it is filled once in the constructor, so sites
        /// added later are not found.
        /// </summary>
        private Dictionary<string, string> m_SiteIdDictionairy;
        #endregion
        
        #region CONSTRUCTOR

        public PlayRecordedKeyboardCommand(WorkItem workItem)
        {
            m_WorkItem = workItem;
            m_Context = ReviewMultiSiteHelper.CreateOperationContext(new string[] { LoginSite.SiteID });
            m_SiteIdDictionairy = new Dictionary<string, string>();
            FillSiteDictionairy();
        }

        private void FillSiteDictionairy()
        {
            IList<IReviewSiteInformation> siteInfosCollection = SitesService.GetAllSiteInformations();
            foreach (IReviewSiteInformation siteInfo in siteInfosCollection)
            {
                // Dictionary.Add throws on a duplicate key, so two sites sharing a virtual-matrix
                // ID make the constructor throw.
                m_SiteIdDictionairy.Add(siteInfo.VirtualMatrixSiteID, siteInfo.SiteID);
            }
        }
        #endregion CONSTRUCTOR

        #region PUBLIC
        /// <summary>
        /// Function checks validity of command parameters.
        /// </summary>
        /// <remarks>
        /// The function returns true if the command parameters consist of an optional
        /// site prefix with a number followed by a camera prefix with a number,
        /// when the application mode equals Review.
        /// </remarks>
        /// <param name="parameters">The parameters that was entered by the operator.
        /// The parameters are a sequence of digits which are entered by the operator.
        /// </param>
        public bool CanExecute(string parameters)
        {
            m_Translated = false;
            // Unboxing assumes the root state holds an ApplicationMode; a missing entry makes this
            // cast throw.
            ApplicationMode appMode = (ApplicationMode)m_WorkItem.RootWorkItem.State["ApplicationMode"];
            if (appMode != ApplicationMode.Review)
                return false;
            IKeyboardManagerService keyboardManagerService = m_WorkItem.Services.Get<IKeyboardManagerService>();
            // The prefixes are inserted as regex text, so they may contain backslash escapes; with
            // prefixes S and C the pattern is (S[0-9]+){0,1}(C[0-9]+){1,1}.
            string  prefix = "(" + keyboardManagerService.SitePrefix + "[0-9]+" + "){0,1}(" + keyboardManagerService.CameraPrefix + "[0-9]+){1,1}";
            Regex regex = new Regex(prefix);
            Match match = regex.Match(parameters);

            // Match finds the first match anywhere in the input, so the length check rejects extra
            // characters; with prefixes S and C, S12C7 passes but S12C7X fails.
            if ((match.Success) && (match.Length == parameters.Length))
            {
                // strip prefixes
                string[] prefixes = new[] { 
                    keyboardManagerService.SitePrefix.Replace("\\",string.Empty) , 
                    keyboardManagerService.CameraPrefix.Replace("\\",string.Empty) 
                };
                // With prefixes S and C, splitting S12C7 gives empty, 12 and 7 (three parts),
                // while C7 gives empty and 7 (two parts).
                string[] splittedValue = match.Value.Split(prefixes, StringSplitOptions.None);
                if (splittedValue.Length == 3)
                {
                    m_VirtualMatrixSiteID = splittedValue[1];
                    m_CameraID = splittedValue[2];
                    m_Translated = true;
                    return true;
                }
                else if (splittedValue.Length == 2)
                {
                    m_CameraID = splittedValue[1];
                    // Without a site prefix the command targets the login site.
                    m_VirtualMatrixSiteID = LoginSite.SiteInformation.VirtualMatrixSiteID;
                    m_Translated = true;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Function executes Play recorded command.
        /// </summary>
        /// <remarks>
        /// The function asks CameraService for the camera object of the translated site.
        /// When the operation completes, the recorded camera is displayed.
        /// </remarks>
        /// <param name="parameter">Not used.</param>
        /// <returns>The function always returns "true".
        /// </returns>
        public bool Execute(string parameter)
        {
            // Without a prior successful CanExecute there is nothing to play, but true is still
            // returned.
            if (!m_Translated)
                return true;

            ICamerasManagerService cameraService = m_WorkItem.Services.Get<ICamerasManagerService>();
            string siteId;
            // An unknown site number is only logged; no message is shown to the operator.
            if (!m_SiteIdDictionairy.TryGetValue(m_VirtualMatrixSiteID, out siteId))
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Warning, string.Format("Unknown site {0} in recorded camera keyboard command.", m_VirtualMatrixSiteID));
                return true;
            }
            IMultiSiteOperationContext context = ReviewMultiSiteHelper.CreateOperationContext(new string[] { siteId });
            // The camera arrives through this event, and the handler removes the subscription and
            // disposes the context.
            context.OnOperationCompleted += new MultiSiteOperationCompletedEventHandler(GetRecordedCameraOperationCompleted);
            // The typed camera number is passed as the resource ID.
            cameraService.GetCameraByResourceID(context, m_CameraID);
            return true;
        }
        #endregion
        void GetRecordedCameraOperationCompleted(object sender, MultiSiteOperationCompletedEventArgs e)
        {
            IMultiSiteOperationContext context = e.Context;
            // A cancelled operation is cleaned up without showing anything.
            if (e.IsCancelled)
            {
                // remove event subscription
                context.OnOperationCompleted -= GetRecordedCameraOperationCompleted;
                // dispose context           
                context.Dispose();
                
                return;
            }
            if (context.ResultsCount > 0)
            {
                // Only the first result is used, and it is read before the context is disposed.
                IMultiSiteExecutionResult executionResult = context.GetResult(0);
                // remove event subscription
                context.OnOperationCompleted -= GetRecordedCameraOperationCompleted;
                // dispose context           
                context.Dispose();
                if (executionResult != null)
                {
                    // A failed lookup shows a localized error box and logs the full exception.
                    if (executionResult.Exception != null)
                    {
                        ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Failed to open recorded."), MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                        ReviewHelper.Instance.WriteToLog(TraceLevel.Error, executionResult.Exception.ToString());
                    }
                    else
                    {
                        // The camera is displayed only if it is an IReviewCamera that also
                        // implements IRecorded; other results are ignored.
                        IReviewCamera camera = (executionResult.Result) as IReviewCamera;
                        if (camera != null)
                        {
                            IRecorded recorded = camera as IRecorded;
                            if (recorded != null)
                            {
                                ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, string.Format("Recorded camera keyboard command completed, {0}.", camera.Name));
                                // Uses the site's clock, not the local one: site time 12:00:00
                                // with a 300-second frame gives Start 11:55:00 and End 12:00:00.
                                recorded.End = SitesService.GetSiteSystemTime(camera.SiteID);
                                recorded.Start = recorded.End.AddSeconds(-InstantReplayTimeFrame);
                                // Routes the display to the recorded-camera event instead of the
                                // camera's usual one.
                                camera.DisplayEventName = "DisplayRecordedCamera";
                                camera.Display();
                            }
                        }
                    }
                }
            }
        }

        #region PROPERTIES

        /// <summary>
        /// Read from the root work item's state on every access; null when the entry is missing or
        /// is not an IReviewSite.
        /// </summary>
        public IReviewSite LoginSite
        {
            get { return m_WorkItem.RootWorkItem.State["Site"] as IReviewSite; }
        }

        /// <summary>
        /// The value of InstantReplayTimeFrame property indicates the voluming of backup file, which will be played if command is executed.
        /// By default, the value equals 300sec or 5min.
        /// </summary>
        public Int32 InstantReplayTimeFrame
        {
            // Defaults to 300; a non-empty property value replaces it, and Convert.ToInt32 throws
            // if that value is not a whole number.
            get
            {
                //by default InstantReplayTimeFrame equals 5min or 300sec;
                Int32 value = 300;
                IPropertyService propertyService = m_WorkItem.Services.Get<IPropertyService>();
                if (propertyService != null)
                {
                    if (!string.IsNullOrEmpty(propertyService["Quick query time frame (sec)"]))
                        value = Convert.ToInt32(propertyService["Quick query time frame (sec)"]);
                }
                return value;
            }
        }
        public ISitesManagerService SitesService
        {
            // Looked up from the work item's services on every access.
            get { return m_WorkItem.Services.Get<ISitesManagerService>(); }
        }
        #endregion
    }

}
