/*
 * Turns a keyboard command string naming a monitor and a camera, optionally with a site, into a
 * request to show that camera on that monitor. CanExecute parses the string with two regular
 * expressions built from the keyboard service's prefixes and stores the IDs and flags in fields.
 * Execute then reads those fields, so CanExecute must run on the same input first. Execute looks
 * up the monitor synchronously and starts an asynchronous camera lookup. The completion handler
 * stores the camera and fires the AddCameraToMonitorViaKeyboard event topic once both camera and
 * monitor are known.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Microsoft.Practices.CompositeUI;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using System.Diagnostics;
using Syravex.Video.Modules.Infrastructure.Interface.MultiSite;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using System.Windows.Forms;

namespace Syravex.Video.Modules.Monitors.BusinessEntities
{
    public class MonitorKeyboardCommand : IPCKeyboardCommand
    {
        private WorkItem m_WorkItem;
        private string m_CameraID;
        private string m_MonitorID;
        private string m_VirtualMatrixSiteID;
        private bool m_Translated;
        /// <summary>
        /// Maps each site's VirtualMatrixSiteID to its SiteID; it is filled once in the
        /// constructor, so sites added later are not in it.
        /// </summary>
        Dictionary<string, string> m_SiteIdDictionairy;
        /// <summary>
        /// Set by CanExecute: m_GetRemoteCamera means the parsed site applies to the camera
        /// (camera-before-monitor form), and m_GetRemoteMonitor means it applies to the monitor
        /// (monitor-before-camera form with a site part).
        /// </summary>
        bool m_GetRemoteCamera;
        bool m_GetRemoteMonitor;
        int m_counter;
        /// <summary>
        /// Results of the current Execute: the monitor is set synchronously and the camera by the
        /// completion handler; both must be non-null for the event to fire.
        /// </summary>
        IReviewCamera m_Camera;
        IReviewMonitor m_Monitor;
        bool m_UseIntelliStreamID;

        public MonitorKeyboardCommand(WorkItem workItem)
        {
            m_WorkItem = workItem;

            m_SiteIdDictionairy = new Dictionary<string, string>();
            // Needs ISitesManagerService registered in the work item before construction.
            this.FillSiteDictionairy();

            m_UseIntelliStreamID = ReviewSettings.Instance.GetBoolean("UseIntelliStreamIDForCameraTree", true);
        }

        private void FillSiteDictionairy()
        {
            IList<IReviewSiteInformation> sites = this.SitesService.GetAllSiteInformations();
            foreach (IReviewSiteInformation item in sites)
            {
                // Dictionary.Add throws ArgumentException if two sites share a
                // VirtualMatrixSiteID, which aborts construction.
                m_SiteIdDictionairy.Add(item.VirtualMatrixSiteID,item.SiteID);
            }
        }

        #region ICommand Members

        public bool CanExecute(string parameter)
        {
            // Resets the parse state so that a failed parse leaves Execute with nothing to do.
            m_Translated = false;
            m_GetRemoteCamera = false;
            m_GetRemoteMonitor = false;

            // Unboxing requires the root state to hold an ApplicationMode under this key; commands
            // are accepted only in Live mode.
            ApplicationMode mode = (ApplicationMode)m_WorkItem.RootWorkItem.State["ApplicationMode"];
            if (mode != ApplicationMode.Live)
                return false;

            // Monitor-before-camera form with an optional leading site part; the prefixes are
            // inserted as regex text, so they may carry backslash escapes.
            string regex = "(" + this.KeyboardManagerService.SitePrefix + "[0-9]+){0,1}(" + this.KeyboardManagerService.MonitorPrefix + "[0-9]+){1,1}(" + this.KeyboardManagerService.CameraPrefix + "[0-9]+){1,1}";
            Regex r = new Regex(regex);
            Match m = r.Match(parameter);

            // Match is not anchored, so the length comparison ensures the whole parameter matched
            // from its start; otherwise the camera-before-monitor form is tried.
            if (m.Success && m.Length == parameter.Length)
            {
                // Prefixes with backslashes removed are the literal separators, and since the
                // match begins with a prefix, Split yields an empty first element: with prefixes
                // S, M and C, S2M5C17 gives "", 2, 5, 17 (four parts, site given) and M5C17 gives
                // "", 5, 17 (three parts).
                string[] seperator = new string[] { KeyboardManagerService.SitePrefix.Replace("\\", string.Empty), KeyboardManagerService.MonitorPrefix.Replace("\\", string.Empty), KeyboardManagerService.CameraPrefix.Replace("\\", string.Empty) };
                string[] split = m.Value.Split(seperator, System.StringSplitOptions.None);
                if (split.Length == 4)
                {
                    m_GetRemoteMonitor = true;
                    m_VirtualMatrixSiteID = split[1];
                    m_MonitorID = split[2];
                    m_CameraID = split[3];
                    m_Translated = true;
                    return true;
                }
                else if (split.Length == 3)
                {
                    m_MonitorID = split[1];
                    m_CameraID = split[2];
                    // Without a site part the login site's ID is stored; Execute falls back to the
                    // login site whenever this ID is not a VirtualMatrixSiteID key.
                    m_VirtualMatrixSiteID = this.LoginSite.SiteID;
                    m_Translated = true;
                    return true;
                }
            }
            else
            {
                // Set before the second form is tried and left set if it fails, but Execute then
                // returns at once because m_Translated is false.
                m_GetRemoteCamera = true;
                // Camera-before-monitor form; only a four-part split is accepted below, so this
                // form needs its site part.
                regex = "(" + this.KeyboardManagerService.SitePrefix + "[0-9]+){0,1}(" + this.KeyboardManagerService.CameraPrefix + "[0-9]+){1,1}(" + this.KeyboardManagerService.MonitorPrefix + "[0-9]+){1,1}";
                r = new Regex(regex);
                m = r.Match(parameter);
                if (m.Success && m.Length == parameter.Length)
                {
                    string[] seperator = new string[] { KeyboardManagerService.SitePrefix.Replace("\\", string.Empty), KeyboardManagerService.MonitorPrefix.Replace("\\", string.Empty), KeyboardManagerService.CameraPrefix.Replace("\\", string.Empty) };
                    string[] split = m.Value.Split(seperator, System.StringSplitOptions.None);
                    if (split.Length == 4)
                    {
                        m_VirtualMatrixSiteID = split[1];
                        m_CameraID = split[2];
                        m_MonitorID = split[3];
                        m_Translated = true;
                        return true;
                    }
                }
            }
            return false;
        }

        public bool Execute(string parameter)
        {
            m_counter = 0;

            // CanExecute found no valid form; nothing is sent, but the command still reports
            // success.
            if (!m_Translated)
            {
                return true;
            }
            // Translates the parsed virtual matrix ID into a SiteID, falling back to the login
            // site for unknown IDs.
            string siteID = this.m_SiteIdDictionairy.ContainsKey(m_VirtualMatrixSiteID) ? m_SiteIdDictionairy[m_VirtualMatrixSiteID] : LoginSite.SiteID;
            
            // Clears the results of any earlier run so that stale objects cannot be paired with
            // the new lookup.
            m_Camera = null;
            m_Monitor = null;

            if (m_GetRemoteCamera)
            {
                // Camera-first form: the monitor is on the login site and the camera on the parsed
                // site. Convert.ToInt32 throws OverflowException for digit strings beyond Int32
                // range.
                m_Monitor =  this.MonitorManagerService.GetMonitorByIntelliStreamNumber(LoginSite.SiteID, System.Convert.ToInt32(m_MonitorID));
                GetCameraByResourceID(siteID, m_CameraID);

            }
            else
                if (m_GetRemoteMonitor)
                {
                    // Monitor-first form with a site part: the monitor is on the parsed site and
                    // the camera on the login site.
                    m_Monitor = this.MonitorManagerService.GetMonitorByIntelliStreamNumber(siteID, System.Convert.ToInt32(m_MonitorID));
                    GetCameraByResourceID( LoginSite.SiteID, m_CameraID);
                }
                else
                {
                    // No site part: both are looked up on the login site.
                    m_Monitor = this.MonitorManagerService.GetMonitorByIntelliStreamNumber(LoginSite.SiteID, System.Convert.ToInt32(m_MonitorID));
   
                    GetCameraByResourceID(LoginSite.SiteID, m_CameraID);
                }

            return true;
           
        }

        private void  GetCameraByResourceID(string siteID, string cameraID)
        {
            // The context covers just this one site, and the handler attached below receives its
            // result.
            IMultiSiteOperationContext operationContext = ReviewMultiSiteHelper.CreateOperationContext(new string[] { siteID });
            operationContext.OnOperationCompleted += new MultiSiteOperationCompletedEventHandler(this.GetCameraByResourceIDOperationCompleted);
            int intelliStreamNumber = 0;
            // The regex admits only digits, so TryParse fails only for values beyond Int32 range,
            // such as 99999999999, which then go to the resource-ID lookup.
            if (m_UseIntelliStreamID && int.TryParse(cameraID, out intelliStreamNumber))
            {
                this.CamerasManagerService.GetCameraByIntelliStreamNumber(operationContext, intelliStreamNumber);
            }
            else
            {
                this.CamerasManagerService.GetCameraByResourceID(operationContext, cameraID);
            }
        }

        private void GetCameraByResourceIDOperationCompleted(object sender, MultiSiteOperationCompletedEventArgs e)
        {
            IMultiSiteOperationContext operationContext = sender as IMultiSiteOperationContext;
            // Only the first result is read.
            if (operationContext.ResultsCount > 0)
            {
                IMultiSiteExecutionResult res = operationContext.GetResult(0);
                operationContext.OnOperationCompleted -= new MultiSiteOperationCompletedEventHandler(this.GetCameraByResourceIDOperationCompleted);
                operationContext.Dispose();
                if (res != null)
                {
                    if (res.Exception != null)
                    {
                        // On failure both fields are cleared, so no event fires for this command.
                        ReviewHelper.Instance.WriteToLog(TraceLevel.Error, res.Exception.ToString());
                        ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Error occurred while getting camera."), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        m_Camera = null;
                        m_Monitor = null;
                        return;
                    }
                    // The result is cast directly, so a result of another type throws
                    // InvalidCastException.
                    m_Camera = (IReviewCamera)(res.Result);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, string.Format("Send camera to monitor keyboard command completed, {0}.",m_Camera.Name));
                    SetCameraOnMonitor();
                }
            }
        }

        private void SetCameraOnMonitor()
        {
            if (m_Camera != null && m_Monitor != null)
            {
                // The camera is the sender and the monitor travels in the event args; WorkItem
                // publication scope limits delivery to subscribers in this work item.
                m_WorkItem.EventTopics["AddCameraToMonitorViaKeyboard"].Fire(m_Camera, new Infrastructure.Interface.EventArgs<IReviewMonitor>(m_Monitor), m_WorkItem, Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.WorkItem);
            }
        }

        #endregion
        #region Properties

        public IReviewSite LoginSite
        {
            get
            {
                // Yields null if the root state holds no IReviewSite under Site.
                return m_WorkItem.RootWorkItem.State["Site"] as IReviewSite;
            }
        }
        public ISitesManagerService SitesService
        {
            // Each service property resolves from the work item on every access instead of caching
            // the service.
            get { return m_WorkItem.Services.Get<ISitesManagerService>(); }
        }
        public IMonitorManagerService MonitorManagerService
        {
            get { return m_WorkItem.Services.Get<IMonitorManagerService>(); }
        }
        public ICamerasManagerService CamerasManagerService
        {
            get { return m_WorkItem.Services.Get<ICamerasManagerService>(); }
        }
        public IKeyboardManagerService KeyboardManagerService
        {
            get { return m_WorkItem.Services.Get<IKeyboardManagerService>(); }
        }
        #endregion

    }
}
