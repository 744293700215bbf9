/*
 * Sets up the recorded-video module and reloads the user's recent playback list. Run builds the
 * views, menus, toolbars, services, preference items, action conditions and keyboard commands in a
 * fixed order, and creates the XML serializer last. When ApplicationStart fires, sites are loaded
 * and then RecentPlayback.xml is read from the review files folder. An entry becomes a tree node
 * only when its site is in the sites service's list. Shell layout events are recorded into the
 * last-tab and bottom-workspace fields only while the application mode is Recorded, so other modes
 * cannot overwrite what this module remembers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;

using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.WinForms;

using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Infrastructure.UI.WorkSpaces;

using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.MultiSite;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;

using Syravex.VideoSolutions.Business.Client;
using Syravex.VideoSolutions.Business.Common;

using Syravex.Video.Modules.Recorded.Interfaces;
using Syravex.Video.Modules.Recorded.BusinessEntities;


using Syravex.Video.Modules.Recorded.Services.RecordedTreeViewService;

using Syravex.Video.Modules.Services.Interface.Services;
using Syravex.Video.Modules.Recorded.Services;
using schemas.syravex.com._2010._04._12.NextivaWS;

namespace Syravex.Video.Modules.Recorded
{
    public partial class RecordedModuleController : WorkItemController
    {
        private const int MAX_HOURS_TO_QUERY = 24;

        /// <summary>
        /// Texts shown beside the Quick Forward and Quick Backward menu items in AddVideoMenus;
        /// they are display text only and bind no keys.
        /// </summary>
        private const string QuickForwardShortcutKeyDisplayString = "]";
        private const string QuickBackwardShortcutKeyDisplayString = "[";

        List<IReviewItem<IReviewSiteInformation>> m_Sites = new List<IReviewItem<IReviewSiteInformation>>();
        /// <summary>
        /// Name of the shell tab last selected while in Recorded mode; it stays empty until the
        /// first such selection.
        /// </summary>
        private string m_LastSelectedTabName = string.Empty; 
        private RecordedTabView m_RecordedTabView; 
        private RecordedPaneView m_RecordedPaneView; 
        private RecordedViewPaneView m_RecordedViewPaneView; 
        private RecordedSearchPaneView m_RecordedSearchPaneView; 
        
        private IRecordedTreeViewService m_RecordedTreeViewService;
        private IRecordedListViewService m_RecordedListViewService;
        private IRecordedSearchViewService m_RecordedSearchViewService;
        private IRecordedListSearchService m_RecordedListSearchService;

        private NGImageButton m_QuickQueryMainButton;

        private NGToolStripMenuItem m_QuickForwardMenuItem;
        private NGToolStripMenuItem m_QuickBackwardMenuItem;

        private RecordedQueryTimeView m_RecordedQueryTime;

        private IPropertyService m_PropertyService;
        private RecordedDialogView m_RecordedDialog;
        private ExtendedWindowSmartPartInfo m_Info;

        private SiteImageIndex m_TreeSiteImages;
        private SiteImageIndex m_ListSiteImages;

        // Recent
        List<IPlayer> m_RecentPlayers = new List<IPlayer>();
        private RecordedModeSelectorView m_ModeSelectorView;

        /// <summary>
        /// Visibility of the shell's bottom workspace, captured only while the application mode is
        /// Recorded.
        /// </summary>
        private bool m_LastStateMainBottomWorkspace = false;

        private IRecentPlaybackService m_RecentPlaybackService;

        private IRecordedTreeBuilderService m_TreeBuilderService;

        /// <summary>
        /// Created at the end of Run; LoadRecentPlaybackData uses it inside its try block, so a
        /// load before Run fails there and surfaces as the error message box.
        /// </summary>
        private XmlSerializer m_RecentPlaybackDataSerializer;

        private List<RecentPlaybackData> m_RecentPlaybacks;

        /// <summary>
        /// Starts at 60 and is replaced by the InstantJumpTimeBufferInSeconds setting in
        /// AddPreferencesValues, but only when a property service is registered.
        /// </summary>
        private int m_forwardBuffer = 60;

        private bool m_FirstLoad = true;

        /// <summary>
        /// Prepares the window settings for a modal dialog that cannot be resized, is centred on
        /// screen, has no maximize or control box, and grows and shrinks to fit its content.
        /// </summary>
        public RecordedModuleController()
        {
            m_Info = new ExtendedWindowSmartPartInfo();
            m_Info.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            m_Info.FormStartPosition = FormStartPosition.CenterScreen;
            m_Info.Modal = true;
            m_Info.MaximizeBox = false;
            m_Info.ControlBox = false;
            m_Info.Icon = SkinManager.Instance.GetIcon("ApplicationIcon.ico");
            m_Info.AutoSize = true;
            m_Info.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            m_RecentPlaybacks = new List<RecentPlaybackData>();
        }

        /// <summary>
        /// Order matters: AddViews comes before the 50% progress event, and ExtendMenu registers
        /// the RecordedToolBarStrip extension site and sets the start-up application mode before
        /// later steps run.
        /// </summary>
        public override void Run()
        {
            AddViews();

            // Reports the module half loaded to all subscribers, since PublicationScope.Global
            // reaches beyond this work item.
            RootWorkItem.EventTopics["ModuleLoadProgressChanged"].Fire(this,
                  new EventArgs<int>(50),
                      RootWorkItem,
                          PublicationScope.Global);

            ExtendMenu();

            ExtendToolStrip();

            AddServices();

            AddPreferencesValues();

            RegisterActionConditions();

            RegisterKeyboardCommands();

            // The serializer expects an ArrayOfRecentPlaybackData root; it must exist before
            // ApplicationStart triggers LoadRecentPlaybackData.
            m_RecentPlaybackDataSerializer = new XmlSerializer(typeof(ArrayOfRecentPlaybackData));

        }

        IMultiSiteOperationContext context;
        /// <summary>
        /// When the multi-site operation on context finishes, the recent playback list is reread
        /// from disk, so entries for sites that were skipped earlier can now be added.
        /// </summary>
        private void context_OnOperationCompleted(object sender, MultiSiteOperationCompletedEventArgs e)
        {
            LoadRecentPlaybackData();
        }

        bool init, isAmbiguous; 
        /// <summary>
        /// Only the first result (index 0) is read. Cameras are appended only when that result is a
        /// List&lt;IReviewCamera&gt;; any other result type is ignored. Duplicates are not
        /// filtered, so each firing appends again.
        /// </summary>
        private void context_OnResultAvailable(object sender, MultiSiteResultAvailableEventArgs e)
        {
            IMultiSiteExecutionResult res = context.GetResult(0);
            if (res.Result is List<IReviewCamera>)
            {
                foreach (var cam in res.Result as List<IReviewCamera>)
                {
                    availabeCams.Add(cam);
                }
            }
        }

        /// <summary>
        /// Cameras gathered by context_OnResultAvailable; nothing in this code clears the list.
        /// </summary>
        List<IReviewCamera> availabeCams = new List<IReviewCamera>();
        /// <summary>
        /// Does nothing when RecentPlayback.xml is missing. Otherwise it deserializes the whole
        /// file and, for each entry whose site is known, builds a tree node and records the entry,
        /// skipping entries for which no node is returned.
        /// </summary>
        private void LoadRecentPlaybackData()
        {
            FileStream fs = null;
            // The file can still vanish between this check and the FileStream constructor; that
            // exception is caught by the outer handler below.
            if (File.Exists(ReviewHelper.Instance.ReviewFilesFolder + "\\RecentPlayback.xml"))
            {
                try
                {
                    fs = new FileStream(ReviewHelper.Instance.ReviewFilesFolder + "\\RecentPlayback.xml", FileMode.Open);
                    XmlReaderSettings readerSettings = new XmlReaderSettings();
                    // DTDs are refused and no resolver is set, so the reader loads no external
                    // documents or entities while parsing the file.
                    readerSettings.DtdProcessing = DtdProcessing.Prohibit;
                    readerSettings.XmlResolver = null;
                    // If the root is not an ArrayOfRecentPlaybackData, 'as' yields null and the
                    // next line throws; the outer catch then reports the whole load as failed.
                    ArrayOfRecentPlaybackData arrayRecPlayback = m_RecentPlaybackDataSerializer.Deserialize(XmlReader.Create(fs, readerSettings)) as ArrayOfRecentPlaybackData;

                    List<RecentPlaybackData> recentPlaybackDatas = arrayRecPlayback.RecentPlaybackDatas;
                    NGTreeNode node;
                    foreach (var rp in recentPlaybackDatas)
                    {
                        // Per-entry try: a single bad entry is logged and skipped without stopping
                        // the remaining entries from loading.
                        try
                        {
                            // Entries belonging to sites the sites service does not currently list
                            // are skipped silently, not logged.
                            if (IsSiteLoggedIn(rp.Content.SiteID))
                            {

                                node = TreeBuilderService.GetRecordedNode(rp);
                                if (node != null)
                                {

                                    RecentPlaybackService.Insert(null, node, 0);
                                    AddToRecentPlayback(rp, false);
                                } 
                            } 
                        }
                        catch (Exception ex)
                        {
                            ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Failed to load RecentPlaybackData: " + rp.ToString() + " Exception: " + ex.Message);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // File-level failures, such as malformed XML, a missing serializer or a null
                    // entry list, are shown to the user through the localized exception message
                    // and also logged in full.
                    ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.Message),
                                           MessageBoxButtons.OK,
                                           MessageBoxIcon.Error);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                }
                finally
                {
                    // Runs on both success and failure so the file handle is released; fs stays
                    // null when the constructor itself threw.
                    if (fs != null)
                    {
                        fs.Close();
                        fs.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Queries the site list again on every call, so the result follows the current login
        /// state. The ID match is an exact, case-sensitive string comparison, and an empty site
        /// list gives false.
        /// </summary>
        private bool IsSiteLoggedIn(string id)
        {
            IList<IReviewSiteInformation> availableSites = SitesService.GetAllSiteInformations();

            foreach (IReviewSiteInformation site in availableSites)
            {
                if (site.SiteID == id)
                    return true; 
            }

            return false; 
        }

        /// <summary>
        /// Invoked by the Add Site toolbar button; the request is passed on unchanged as the global
        /// AddSiteRequested event for whichever component handles adding sites.
        /// </summary>
        [CommandHandler("AddSiteCommand")]
        public void OnAddSite(object sender, EventArgs args)
        {

            WorkItem.EventTopics["AddSiteRequested"].Fire(this,
                            args,
                                WorkItem,
                                    PublicationScope.Global);
        }


        /// <summary>
        /// Both command objects are always created, but each is registered only if its keyboard
        /// manager service exists; a missing service is skipped quietly.
        /// </summary>
        private void RegisterKeyboardCommands()
        {
            #region Play Recorded Video Keyboard Command
            IKeyboardManagerService kms = WorkItem.Services.Get<IKeyboardManagerService>();
            PlayRecordedKeyboardCommand command = new PlayRecordedKeyboardCommand(WorkItem);
            if (kms != null)
            {
                kms.RegisterKeyboardCommand(command);
            }
            #endregion

            IUsbKeyboardManagerService ukms = WorkItem.Services.Get<IUsbKeyboardManagerService>();
            PlayingModeChangedUsbKeyboardCommand usbCommand = new PlayingModeChangedUsbKeyboardCommand(WorkItem);
            if (ukms != null)
            {
                ukms.RegisterKeyboardCommand(usbCommand);
            }
        }

        /// <summary>
        /// AddOnDemand defers creating a service until it is first requested, while AddNew builds
        /// RecentPlaybackService at once. Services added to RootWorkItem are visible
        /// application-wide; those added to WorkItem are local to this module.
        /// </summary>
        private void AddServices()
        {
            RootWorkItem.Services.AddOnDemand<RecordedTreeViewService, IRecordedTreeViewService>();
            RootWorkItem.Services.AddOnDemand<RecordedListViewService, IRecordedListViewService>();
            RootWorkItem.Services.AddOnDemand<RecordedListSearchService, IRecordedListSearchService>();
            RootWorkItem.Services.AddOnDemand<RecordedSearchViewService, IRecordedSearchViewService>();
            WorkItem.Services.AddOnDemand<RecordedTreeBuilderService, IRecordedTreeBuilderService>();
            WorkItem.Services.AddNew<RecentPlaybackService, IRecentPlaybackService>();
            RootWorkItem.Services.AddOnDemand<RecordedService, IRecordedServiceContract>();

            IShellLayoutViewService shellService = WorkItem.Services.Get<IShellLayoutViewService>();
            if (shellService != null)
            {
                // Without a shell layout service, the last-tab and bottom-workspace fields are
                // never updated.
                shellService.WorkSpaceVisibilityChanged += new GenericEventHandler<bool>(shellService_WorkSpaceVisibilityChanged);
                shellService.TabSelectedChanged += new GenericEventHandler<string>(shellService_TabSelectedChanged);
            }

            RootWorkItem.Services.AddOnDemand<ContentManagerService, IContentManagerService>();
   
        }

        private void shellService_TabSelectedChanged(string tabName)
        {
            // The unboxing cast expects ApplicationMode to be set in root state; ExtendMenu sets
            // it when it is absent.
            ApplicationMode state = (ApplicationMode)WorkItem.RootWorkItem.State["ApplicationMode"];
            if (state == ApplicationMode.Recorded)
                m_LastSelectedTabName = tabName;
        }

        private void shellService_WorkSpaceVisibilityChanged(bool isVisible)
        {
            ApplicationMode state = (ApplicationMode)WorkItem.RootWorkItem.State["ApplicationMode"];
            if (state == ApplicationMode.Recorded)
                m_LastStateMainBottomWorkspace = isVisible;
        }

        private void RegisterActionConditions()
        {
            #region Main Application Mode Action Condition ("ChangeApplicationMode")
            IActionCatalogService actionCatalog = WorkItem.Services.Get<IActionCatalogService>();
            RecordedApplicationModeChangeActionCondition condition =
                new RecordedApplicationModeChangeActionCondition(WorkItem);
            // Attaches this module's rule to the "ChangeApplicationMode" action, so the catalog
            // consults it whenever the application mode is about to change.
            actionCatalog.RegisterSpecificCondition(
                "ChangeApplicationMode", condition);

            #endregion
        }

        /// <summary>
        /// Adds the preference entries for de-interlacing, continuous range, quick query and quick
        /// jump. Headers are created only if missing, so another module may already own them.
        /// Without a property service, the whole method is skipped and m_forwardBuffer keeps 60.
        /// </summary>
        private void AddPreferencesValues()
        {
            m_PropertyService = WorkItem.Services.Get<IPropertyService>();
            if (m_PropertyService != null)
            {
                if (!m_PropertyService.IsHeaderExist("Video Quality"))
                {
                    m_PropertyService.AddHeaderItem("Video Quality", null, null);
                }

                List<string> playBackDeInterLaceModes = new List<string>();

                playBackDeInterLaceModes.Add("Fast");
                playBackDeInterLaceModes.Add("Full");
                playBackDeInterLaceModes.Add("None");

                m_PropertyService.AddItem("Video Quality", "PlayBackDeInterLaceMode", "Playback De-Interlacing Mode",
                                          playBackDeInterLaceModes, "Full",
                                          ReviewLocalizationManager.Instance.LocalizeString("the de-interlacing algorithem being used in playback mode"),
                                          "PlayBackInterlacingModeChangedEvent");

                if (!m_PropertyService.IsHeaderExist("Application"))
                {
                    m_PropertyService.AddHeaderItem("Application", string.Empty, string.Empty);
                }

                List<string> continuousRanges = new List<string>();
                continuousRanges.Add("20");

                m_PropertyService.AddItem("Application", "ContinuousRange", "continuous range (%)",
                                          continuousRanges, "20",
                                          ReviewLocalizationManager.Instance.LocalizeString("continuous range description"),
                                          "ContinuousRangeValueChanged");

                // Reads the value back by its display name and parses it with the current culture.
                // For example, the default "20" becomes 20.0 for the control preferences; a
                // non-numeric stored value throws FormatException.
                double continuousRange = Double.Parse(m_PropertyService["continuous range (%)"]);

                NextivaVideoControlPreferences.ContinuousPlaybackRangeChangePercentage = continuousRange;

                // Instant replay time frame
                int maxTimeFrame = ReviewHelper.Instance.Settings.GetInt("InstantReplayTimeFrameInSeconds", 600);

                string quickQueryDescription = ReviewLocalizationManager.Instance.LocalizeString("The time period in seconds for quick query. Valid values are between 30 and 600");

                // Puts the configured maximum into the description text, for example a setting of
                // 900 turns "between 30 and 600" into "between 30 and 900". This works only if the
                // localized text contains the literal "600".
                quickQueryDescription = quickQueryDescription.Replace("600", maxTimeFrame.ToString());

                List<string> quickQueryValues = new List<string>();
                quickQueryValues.Add("300");

                m_PropertyService.AddItem("Application", "InstantReplayTimeFrame", "Quick query time frame (sec)",
                                          quickQueryValues, "300", quickQueryDescription, "InstantReplayTimeFrameChanged");

                //Instand Jump time frame
                int maxJumpTimeFrame = ReviewHelper.Instance.Settings.GetInt("MaxInstantJumpTimeFrameInSeconds", 600);

                 // Read from settings with a default of 60.
                 m_forwardBuffer = ReviewHelper.Instance.Settings.GetInt("InstantJumpTimeBufferInSeconds", 60);

                string quickJumpDescription = ReviewLocalizationManager.Instance.LocalizeString("the time period in seconds for quick forward and quick backward. valid values are between 30 and 600.");

                // Same substitution as for quick query: the literal "600" in the localized text is
                // replaced by MaxInstantJumpTimeFrameInSeconds.
                quickJumpDescription = quickJumpDescription.Replace("600", maxJumpTimeFrame.ToString());

                List<string> quickJumpValues = new List<string>();
                quickJumpValues.Add("60");

                m_PropertyService.AddItem("Application", "InstantJumpTimeFrame", "Quick jump time frame (sec)",
                                          quickJumpValues, "60", quickJumpDescription, "InstantJumpTimeFrameChanged");
            }
        }

        /// <summary>
        /// Builds the site toolbar, which ExtendMenu calls only when multiple stores are supported.
        /// The Add Site button appears only if sites may be added manually; the Remove and Remove
        /// All buttons are always added but start disabled.
        /// </summary>
        private void AddConnectToSiteToolBar()
        {
            m_ExtendedToolBarStrip = WorkItem.SmartParts.AddNew<ExtendedToolBarStrip>();
            m_ExtendedToolBarStrip.BackColor = System.Drawing.Color.Transparent;
            m_ExtendedToolBarStrip.LeftMargin = 0;
            m_ExtendedToolBarStrip.Name = "RecordedToolBarStrip";

            m_ExtendedToolBarStrip.Location = new System.Drawing.Point(203,0);
            m_ExtendedToolBarStrip.Size = new System.Drawing.Size(217, 22);
            m_ExtendedToolBarStrip.Space = 3;
            m_ExtendedToolBarStrip.YPosition = 0;

            // Right-to-left layout puts the buttons in order starting from the strip's right edge.
            m_ExtendedToolBarStrip.RightToLeft = RightToLeft.Yes;

            // Must be registered before the Add calls below, which look the site up by this name.
            RootWorkItem.UIExtensionSites.RegisterSite("RecordedToolBarStrip", m_ExtendedToolBarStrip);
          
            ExtendedToolBarMenuItemWrapper wrapperMenuItem;
            #region Site add
            if (SitesService.IsEnableAddSiteManually)
            {
                m_ToolbarItemAddSite = new NGImageButton("AddSite.png", "AddSite_Hover.png", "AddSite_Disable.png");
                m_ToolbarItemAddSite.Size = new System.Drawing.Size(24, 24);
                m_ToolbarItemAddSite.Text = "AddSiteMenuHeader";
                m_ToolbarItemAddSite.ToolTip = ReviewLocalizationManager.Instance.LocalizeString("Add Site");
                wrapperMenuItem = ExtendedToolBarMenuItemWrapper.CreateNewHeaderItem(m_ToolbarItemAddSite, "AddSiteMenuHeader");

                RootWorkItem.UIExtensionSites["RecordedToolBarStrip"].Add(wrapperMenuItem);
                WorkItem.Commands["AddSiteCommand"].AddInvoker(m_ToolbarItemAddSite, "Click");
            }
            #endregion


            #region Site remove
            m_ToolbarItemRemoveSite = new NGImageButton("RemoveSite.png", "RemoveSite_Hover.png", "RemoveSite_Disable.png");
            m_ToolbarItemRemoveSite.Size = new System.Drawing.Size(24, 24);
            m_ToolbarItemRemoveSite.Text = "RemoveSiteMenuHeader";
            m_ToolbarItemRemoveSite.ToolTip = ReviewLocalizationManager.Instance.LocalizeString("Remove Site");
            wrapperMenuItem = ExtendedToolBarMenuItemWrapper.CreateNewHeaderItem(m_ToolbarItemRemoveSite, "RemoveSiteMenuHeader");

            RootWorkItem.UIExtensionSites["RecordedToolBarStrip"].Add(wrapperMenuItem);
            WorkItem.Commands["RemoveSiteCommand"].AddInvoker(m_ToolbarItemRemoveSite, "Click");
            m_ToolbarItemRemoveSite.Enabled = false;
            #endregion

            #region Site RemovAll

            m_ToolbarItemRemoveAllSites = new NGImageButton("RemoveAllSites.png", "RemoveAllSites_Hover.png", "RemoveAllSites_Disable.png");
            m_ToolbarItemRemoveAllSites.Size = new System.Drawing.Size(24, 24);
            m_ToolbarItemRemoveAllSites.Text = "RemoveSiteMenuHeader";
            m_ToolbarItemRemoveAllSites.ToolTip = ReviewLocalizationManager.Instance.LocalizeString("Remove All Sites");
            wrapperMenuItem = ExtendedToolBarMenuItemWrapper.CreateNewHeaderItem(m_ToolbarItemRemoveAllSites, "RemoveAllSitesMenuHeader");

            RootWorkItem.UIExtensionSites["RecordedToolBarStrip"].Add(wrapperMenuItem);
            WorkItem.Commands["RemoveAllSites"].AddInvoker(m_ToolbarItemRemoveAllSites, "Click");
            m_ToolbarItemRemoveAllSites.Enabled = false;
            #endregion


        }
        NGImageButton m_ToolbarItemAddSite;
        NGImageButton m_ToolbarItemRemoveSite;
        NGImageButton m_ToolbarItemRemoveAllSites;
        private IWorkSpaceService m_workSpaceService;

        /// <summary>
        /// Returns null when the toolbar was never built, which is the case when multiple stores
        /// are not supported.
        /// </summary>
        internal ExtendedToolBarStrip GetUIExtentionStripBar()
        {
            return m_ExtendedToolBarStrip;
        }

        private void ExtendMenu()
        {
            if (SitesService.IsMultiStoreSupported)
                AddConnectToSiteToolBar();

            m_RecordedTabView = WorkItem.SmartParts.AddNew<RecordedTabView>("RecordedTabView");

            IShellMainToolBarService shellMainToolBarService = RootWorkItem.Services.Get<IShellMainToolBarService>();

            if (shellMainToolBarService != null)
            {
                shellMainToolBarService.AddControl(m_RecordedTabView);
            }

            AddVideoMenus();

            // If no other module has set a start-up mode yet, this module takes Recorded as the
            // start-up mode and presses its own tab.
            if (RootWorkItem.State["ApplicationMode"] == null)
            {
                RootWorkItem.State["ApplicationMode"] = ApplicationMode.Recorded;
                m_RecordedTabView.Press();
            }
        }

        private ExtendedToolBarStrip m_ExtendedToolBarStrip;

        /// <summary>
        /// The button is passed by ref so the caller's field holds the new instance. If GetShortcut
        /// throws, the shortcut becomes None and no tooltip is set. If only GetToolTip throws, the
        /// shortcut already assigned is reset to None.
        /// </summary>
        private void AddVideoMenuItem(ref NGImageButton button, string regularPic, string hoverPic, string disablePic, string shortcutName, string toolTip , string siteName, string commandName)
        {
            button = new NGImageButton(regularPic, hoverPic, disablePic);
            try
            {
                button.Shortcut = ShortCutHelper.GetShortcut(shortcutName);
                button.ToolTip = toolTip + ShortCutHelper.GetToolTip(shortcutName);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.Message);
                button.Shortcut = Shortcut.None;
            }

            ExtendedToolBarMenuItemWrapper wrapper = ExtendedToolBarMenuItemWrapper.CreateNewHeaderItem(button, siteName);
            RootWorkItem.UIExtensionSites["TileTopBar"].Add(wrapper);
            // Clicking the button runs the named command; the command must be available in
            // WorkItem.Commands under this name.
            WorkItem.Commands[commandName].AddInvoker(button, "Click");
        }


        private void AddVideoMenus()
        {
            // Adds the Quick Query button to the TileTopBar site; its tooltip gets any shortcut
            // text appended.
            AddVideoMenuItem(ref m_QuickQueryMainButton, "QuickQuery.png", "QuickQuery_Hover.png", "QuickQuery_Disabled.png",
                             "QuickQuery", ReviewLocalizationManager.Instance.LocalizeString("Quick Query"),
                             "Quick Query", "QuickQuery");

            NGToolStripMenuItemCollection childrenItems = new NGToolStripMenuItemCollection();

            m_QuickForwardMenuItem = new NGToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("Quick Forward"));
            m_QuickBackwardMenuItem = new NGToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("Quick Backward"));

            // Enabled state comes from the player on the tile that is selected at the moment the
            // menu is built.
            m_QuickForwardMenuItem.Enabled = isEnableQuickJumpForPlayer("Quick Forward", this.GetPlayerFromSelectedTile());
            m_QuickBackwardMenuItem.Enabled = isEnableQuickJumpForPlayer("Quick Backward", this.GetPlayerFromSelectedTile());
            m_QuickForwardMenuItem.ShortcutKeyDisplayString = QuickForwardShortcutKeyDisplayString;
            m_QuickBackwardMenuItem.ShortcutKeyDisplayString = QuickBackwardShortcutKeyDisplayString;

            childrenItems.Add(m_QuickForwardMenuItem);
            childrenItems.Add(m_QuickBackwardMenuItem);
            WorkItem.Commands["QuickForward"].AddInvoker(m_QuickForwardMenuItem, "Click");
            WorkItem.Commands["QuickBackward"].AddInvoker(m_QuickBackwardMenuItem, "Click");

            // Groups both jump items under a Tools drop-down on the same TileTopBar site.
            ExtendedToolBarMenuItemWrapper parentItem = ExtendedToolBarMenuItemWrapper.CreateNewChildItem(childrenItems, "Tools");
            RootWorkItem.UIExtensionSites["TileTopBar"].Add(parentItem);
        }
 
        /// <summary>
        /// Runs on a background thread rather than the publisher's thread. LoadSites comes first so
        /// that the recent playback entries are checked against the sites it loads.
        /// </summary>
        [EventSubscription("ApplicationStart", ThreadOption.Background)]
        public void OnRecordedUICreated(object sender, EventArgs args)
        {
            LoadSites();
            LoadRecentPlaybackData();
        }
    }
}
