/*
 * Turns a keyboard command string into a live-camera request: it parses site, camera and display
 * numbers, looks the camera up asynchronously, then shows it. The abstract base holds the whole
 * flow, and each subclass only supplies the regex: one is built from the keyboard service's site,
 * camera and receiver prefixes, the other from the USB key names. CanExecute tests the string
 * against that regex. Execute parses the string again and starts a multi-site camera lookup, and
 * GetLiveCameraOperationCompleted receives the camera and displays it, optionally in a numbered
 * tile. The display number travels from Execute to the handler through the operation context's
 * Params list.
 */
using System;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.MultiSite;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Microsoft.Practices.CompositeUI;

namespace Syravex.Video.Modules.Live.BusinessEntities
{
    public abstract class PlayLiveKeyboardCommandBase : IKeyboardCommand
    {
        protected WorkItem m_WorkItem;
        /// <summary>
        /// Maps each site's VirtualMatrixSiteID to its SiteID. It is filled once in the
        /// constructor, so sites added afterwards are not in it.
        /// </summary>
        Dictionary<string, string> m_SiteIdDictionairy;
        Match m_Match;

        /// <summary>
        /// Read once in the constructor; it decides whether Execute looks the camera up by
        /// IntelliStream number or by resource ID.
        /// </summary>
        bool m_UseIntelliStreamID;

        protected abstract string[] GetSeparators();
        /// <summary>
        /// The pattern must put the site, camera and display parts in groups 1, 2 and 3, because
        /// Execute reads them by those indexes.
        /// </summary>
        protected abstract Regex GetRegExpression();

        #region Properties
        public IReviewSite LoginSite
        {
            get
            {
                // Site stored in the root work item state under "Site"; it is null when that value
                // is not an IReviewSite.
                return m_WorkItem.RootWorkItem.State["Site"] as IReviewSite;
            }
        }
        public WorkItem WorkItem
        {
            get
            {
                return m_WorkItem;
            }
            set
            {
                m_WorkItem = value;
            }
        }
        #endregion

        public PlayLiveKeyboardCommandBase(WorkItem workItem)
        {
            m_WorkItem = workItem;
            m_SiteIdDictionairy = new Dictionary<string, string>();
            // m_WorkItem must be set before this call, because FillSiteDictionairy reaches the
            // services through the WorkItem property.
            FillSiteDictionairy();

            //check if this setting is on
            m_UseIntelliStreamID = ReviewSettings.Instance.GetBoolean("UseIntelliStreamIDForCameraTree", true);
        }

        private void FillSiteDictionairy()
        {
            ISitesManagerService sitesService = WorkItem.Services.Get<ISitesManagerService>();
            IList<IReviewSiteInformation> siteInfos = sitesService.GetAllSiteInformations();
            foreach (IReviewSiteInformation info in siteInfos)
            {
                // Dictionary.Add throws ArgumentException on a repeated VirtualMatrixSiteID, and
                // that makes the constructor fail.
                m_SiteIdDictionairy.Add(info.VirtualMatrixSiteID, info.SiteID);
            }
        }

        public virtual bool CanExecute(string parameter)
        {
            // The match is kept in m_Match, but Execute runs its own match on the string again.
            m_Match = GetRegExpression().Match(parameter);
            if (m_Match.Success)
                return true;
            return false;
        }

        /// <summary>
        /// Fallback parser for when the regex does not match. It finds the first run of digits
        /// directly followed by key and returns those digits. For key K and "12K7", the pattern
        /// "[0-9]+K" matches "12K", and splitting on K leaves "12". An empty parameter or no match
        /// returns the default.
        /// </summary>
        private string GetParamValue(string parameter, string key, string defaultValue = "")
        {
            if (!string.IsNullOrEmpty(parameter))
            {
                Regex regex = new Regex("[0-9]+"+key);
                MatchCollection mc = regex.Matches(parameter, 0);
                if (mc.Count > 0)
                {
                    string[] arr = mc[0].Value.Split(new string[] { key }, StringSplitOptions.None);
                    if (arr.Length > 0)
                        return arr[0];
                }
            }
            return defaultValue;
        }

        /// <summary>
        /// Returns the last run of digits in a group, so the number is found whether the prefix
        /// comes before it (PC form) or the key comes after it (USB form). For "S12" or "12S" it
        /// returns "12". A group that did not match yields the default.
        /// </summary>
        private string GetGroupDigits(Group group, string defaultValue)
        {
            if (!group.Success)
                return defaultValue;
            MatchCollection mc = Regex.Matches(group.Value, "[0-9]+");
            return mc.Count > 0 ? mc[mc.Count - 1].Value : defaultValue;
        }

        public bool Execute(string parameter)
        {
            try
            {
                // A null parameter is matched as an empty string instead.
                Match match = GetRegExpression().Match(parameter ?? string.Empty);
                // The site falls back to the login site's VirtualMatrixSiteID, which is the key
                // form m_SiteIdDictionairy uses. Display and camera fall back to empty strings.
                string siteID = match.Success ? GetGroupDigits(match.Groups[1], LoginSite.SiteInformation.VirtualMatrixSiteID) : GetParamValue(parameter, ReviewUsbKey.Site.ToString(), LoginSite.SiteInformation.VirtualMatrixSiteID);
                string displayID = match.Success ? GetGroupDigits(match.Groups[3], "") : GetParamValue(parameter, ReviewUsbKey.Monitor.ToString(), "");
                string cameraID = match.Success ? GetGroupDigits(match.Groups[2], "") : GetParamValue(parameter, ReviewUsbKey.Camera.ToString(), "");

                //check if only should use work space when tile ID is visible
                IWorkSpaceService workSpaceService = m_WorkItem.Services.Get<IWorkSpaceService>();
                // While tile numbers are shown on screen, a command must name both a tile and a
                // camera, or it is refused with false.
                if (workSpaceService.TilesIdVisible)
                {
                    if (String.IsNullOrEmpty(displayID) || String.IsNullOrEmpty(cameraID))
                        return false;
                }

                ICamerasManagerService camerasService = m_WorkItem.Services.Get<ICamerasManagerService>();
                // Converts the command's VirtualMatrixSiteID into the SiteID the context is
                // created with. An unknown site throws KeyNotFoundException, which the catch below
                // logs.
                string virtualSiteId = m_SiteIdDictionairy[siteID];
                IMultiSiteOperationContext context = ReviewMultiSiteHelper.CreateOperationContext(new string[] { virtualSiteId });
                //pass the tile id as an extra param
                context.Params = new System.Collections.Generic.List<object>() { displayID };
                // The handler unsubscribes itself and disposes the context when the lookup ends.
                context.OnOperationCompleted += new MultiSiteOperationCompletedEventHandler(GetLiveCameraOperationCompleted);
                int id = 0;
                // With IntelliStream IDs on, a camera ID that is not numeric starts no lookup, and
                // Execute still returns true.
                if (m_UseIntelliStreamID && Int32.TryParse(cameraID, out id))
                {
                    camerasService.GetCameraByIntelliStreamNumber(context, id);
                }
                else if (!m_UseIntelliStreamID)
                {
                    camerasService.GetCameraByResourceID(context, cameraID);
                }
                return true;
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                // Exceptions are logged, and the command is still reported as handled.
                return true;
            }
        }

        /// <summary>
        /// Runs when the camera lookup finishes. A cancelled operation is just released. Otherwise
        /// only the first result is used: a failure shows a localized error box and is logged, and
        /// a returned camera is displayed with DisplayEventName set to "DisplayLiveCamera".
        /// </summary>
        private void GetLiveCameraOperationCompleted(object sender, MultiSiteOperationCompletedEventArgs e)
        {
            IMultiSiteOperationContext context = e.Context;
            if (e.IsCancelled)
            {
                context.OnOperationCompleted -= GetLiveCameraOperationCompleted;
                context.Dispose();
                return;
            }

            if (context.ResultsCount > 0)
            {
                IMultiSiteExecutionResult result = context.GetResult(0);
                context.OnOperationCompleted -= GetLiveCameraOperationCompleted;
                context.Dispose();

                if (result != null)
                {
                    if (result.Exception != null)
                    {
                        ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Failed to open live."), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, result.Exception.ToString());
                        return;
                    }
                    IReviewCamera bResultCamera = result.Result as IReviewCamera;
                    if (bResultCamera != null)
                    {
                        ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, string.Format("Play live to monitor keyboard command completed, {0}.", bResultCamera.Name));
                        bResultCamera.DisplayEventName = "DisplayLiveCamera";

                        //check if need to use tile ID
                        IWorkSpaceService workSpaceService = m_WorkItem.Services.Get<IWorkSpaceService>();
                        DisplaybleExtendedData extendedData = null;
                        List<object> contextParams = context.Params;
                        if (contextParams.Count > 0)
                        {
                            string param = contextParams[0].ToString();
                            int id = 0;
                            // The display number is a 1-based tile index. Values that are empty,
                            // "0" or not numeric leave extendedData null, so the camera is
                            // displayed without a target tile.
                            if (Int32.TryParse(param, out id) && id > 0)
                            {
                                extendedData = new DisplaybleExtendedData();
                                System.Collections.ArrayList tiles = workSpaceService.GetAllTiles();
                                // Tile numbers are hidden once any positive tile number is given,
                                // even one larger than the tile count.
                                workSpaceService.ShowTilesId(false);
                                if (id <= tiles.Count)
                                {
                                    // Example: display number 3 with five tiles selects tiles[2].
                                    // With only two tiles, no tile data is added and an empty
                                    // extendedData is passed.
                                    ILayoutPanel tile = tiles[id - 1] as ILayoutPanel;
                                    extendedData["CellExtension"] = tile.ControlLocation;
                                    extendedData["WorkSpaceModeNameExtenstion"] = tile.ControlLocation.WorkSpaceName;
                                    if (tile.ViewControl != null)
                                        extendedData["TileExtenstion"] = tile.ViewControl;
                                }
                            }
                        }
                        bResultCamera.Display(extendedData);

                    }
                }
            }
        }
    }

    /// <summary>
    /// PC-keyboard variant, accepted only while the application is in Live mode.
    /// </summary>
    public class PlayLiveKeyboardCommand : PlayLiveKeyboardCommandBase, IPCKeyboardCommand
    {
        Regex m_RegExpression;
        IKeyboardManagerService m_KeyBoardService;

        public PlayLiveKeyboardCommand(WorkItem workItem)
            :
            base(workItem)
        {
            m_KeyBoardService = m_WorkItem.Services.Get<IKeyboardManagerService>();
            if (m_KeyBoardService != null)
            {
                // The pattern is unanchored: an optional site prefix with digits, exactly one
                // camera prefix with digits, and an optional receiver prefix with digits. The
                // prefixes are inserted as regex text.
                string expression = "(" + m_KeyBoardService.SitePrefix + "[0-9]+){0,1}(" + m_KeyBoardService.CameraPrefix + "[0-9]+){1,1}(" + m_KeyBoardService.ReceiverPrefix + "[0-9]+){0,1}";
                m_RegExpression = new Regex(expression);
            }
        }

        public override bool CanExecute(string parameter)
        {
            ApplicationMode appMode = (ApplicationMode)m_WorkItem.RootWorkItem.State["ApplicationMode"];
            if (appMode != ApplicationMode.Live)
                return false;
            return base.CanExecute(parameter);
        }
        protected override string[] GetSeparators()
        {
            // Backslashes are removed so that prefixes escaped for the regex become plain
            // separator strings.
            return new string[] { m_KeyBoardService.SitePrefix.Replace(@"\", String.Empty), m_KeyBoardService.CameraPrefix.Replace(@"\", String.Empty) };
        }
        protected override Regex GetRegExpression()
        {
            return m_RegExpression;
        }
    }

    /// <summary>
    /// USB-keyboard variant, where each number comes before its key name.
    /// </summary>
    class PlayLiveUsbKeyboardCommand : PlayLiveKeyboardCommandBase, IUsbKeyboardCommand
    {        
        Regex m_RegExpression;
        public PlayLiveUsbKeyboardCommand(WorkItem workItem)
            :
            base(workItem)
        {
            // The pattern is anchored at the start: optional digits plus the site key, required
            // digits plus the camera key, and optional digits plus the monitor key. The enum
            // values are concatenated by name.
            string expression = "^([0-9]+" + (ReviewUsbKey.Site) + "){0,1}([0-9]+" + (ReviewUsbKey.Camera) + "){1,1}([0-9]+" + (ReviewUsbKey.Monitor) + "){0,1}";
            m_RegExpression = new Regex(expression);
        }
        protected override string[] GetSeparators()
        {
            return new string[] { ReviewUsbKey.Site.ToString(), ReviewUsbKey.Camera.ToString(), ReviewUsbKey.Monitor.ToString() };
        }
        protected override Regex GetRegExpression()
        {
            return m_RegExpression;
        }
    }
}
