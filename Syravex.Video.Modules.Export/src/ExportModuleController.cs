using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Infrastructure.UI.WPF.Common;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Syravex.Video.Modules.Export.Conditions;
using Syravex.Video.Modules.Export.Interfaces;
using Syravex.Video.Modules.Export.Services;
using Syravex.Video.Modules.Export.Services.Builders;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Infrastructure.UI.WorkSpaces;

namespace Syravex.Video.Modules.Export
{
    /// <summary>
    /// The controller has no logic outside Run, its event broker subscriptions, command handlers
    /// and [Action] methods. Lazily resolved services and the batch state live in fields, so every
    /// handler sees the same lists, counter and buttons.
    /// </summary>
    public class ExportModuleController : Syravex.Video.Modules.Infrastructure.Interface.WorkItemController
    {
        /// <summary>
        /// The main toolbar export button. OnSelectedTileChanged sets its enabled state from the
        /// selected tile, and the Export All button copies that state.
        /// </summary>
        private NGImageButton m_ExportButton;
        /// <summary>
        /// Created only when the pending queue is on and stays null otherwise. OnKeyRequested and
        /// OnSelectedTileChanged check for null before using it.
        /// </summary>
        private NGImageButton m_ExportAllButton;
        /// <summary>
        /// Filled by the composite UI through the AuthorizationManagerService setter, which carries
        /// the ServiceDependency attribute, not by a lookup in this class.
        /// </summary>
        private IAuthorizationManagerService m_AuthorizationManagerService;
        /// <summary>
        /// The investigation binder button. It stays null when the InvestigationBinderToolBar
        /// extension site is absent at startup. It is enabled only for a current investigation the
        /// user may export that has no save pending.
        /// </summary>
        private NGImageButton m_ExportInvestigationBinderButton;
        /// <summary>
        /// Holds the export manager registered in the root work item by AddServices.
        /// </summary>
        private IExportManagerService m_ExportService;
        /// <summary>
        /// Cached by the ExportQueueManagerService property on first read. That queue's node count
        /// feeds the export cap, the close prompt and the in-progress checks.
        /// </summary>
        private IExportQueueService m_ExportQueueManagerService;
        /// <summary>
        /// Cached by TreeBuilderService. The builder turns export infos into the queue's tree nodes
        /// in the start-requested handlers.
        /// </summary>
        private IExportQueueTreeBuilderService m_TreeBuilderService;
        /// <summary>
        /// Cached by SitesService. It supplies the site system time used for file names and live
        /// export windows.
        /// </summary>
        private ISitesManagerService m_SitesService;
        /// <summary>
        /// Tasks still waiting for validation. They are pending-tree nodes when pending exports are
        /// moved to the queue, and ExportVideoInfo, ExportInvestigationInfo or other IExportInfo
        /// objects for automatic export. It is written from a worker thread and read on the UI
        /// thread.
        /// </summary>
        public SynchronizedListEx<object> m_AllTasksNeededToBeValidated;
        /// <summary>
        /// Pairs of a hidden export view and its pending node, for views that are validated or
        /// being validated. The node is null for automatic-export tasks, which have no pending
        /// entry.
        /// </summary>
        public SynchronizedListEx<KeyValuePair<IReviewExport, NGTreeNode>> m_ValidatedExportTasks;
        /// <summary>
        /// Counts validated exports handed to StartExportOnAllValidTasks whose main export has not
        /// reported yet. It is part of every cap total, so a batch in the middle of starting still
        /// uses room in the queue.
        /// </summary>
        private int m_NumerOfExportsPendingToStart;
        // A System.Windows.Controls.MenuItem; typed object so the controller loads where WPF does not.
        private object m_exporWpfMenuItem;
        /// <summary>
        /// Cached by PendingExportsTreeBuilder. It builds the column cells shown for an entry in
        /// the pending-exports tree.
        /// </summary>
        private IPendingExportsTreeBuilderService m_PendingExportsTreeBuilder;
        /// <summary>
        /// Cached by PendingExportsTreeViewService. This is the pending list that entries are
        /// inserted into, sorted, moved out of and cleared.
        /// </summary>
        private IPendingExportsTreeViewService m_PendingExportsTreeViewService;
        /// <summary>
        /// Null until ExportPandingQueueEnabled first reads the setting, then holds that value for
        /// the rest of the run.
        /// </summary>
        private bool? m_ExportPandingQueueEnabled;
        /// <summary>
        /// Set directly by AddPreferencesValues and lazily by PropertyService. Code that uses the
        /// field, not the property, relies on one of these having run first.
        /// </summary>
        private IPropertyService m_PropertyService;
        /// <summary>
        /// A WinForms tooltip whose ShowAlways flag is set in ExtendMenu. The buttons set their
        /// tooltips through their own ToolTip property.
        /// </summary>
        private System.Windows.Forms.ToolTip m_Tooltip = new System.Windows.Forms.ToolTip();
        /// <summary>
        /// Unique ids of investigations whose save was requested and has not yet completed or
        /// failed. It is kept on the UI thread by the save handlers and read when the current
        /// investigation changes.
        /// </summary>
        private List<int> m_PendingChangesInvestigations = new List<int>();
        /// <summary>
        /// The accepted automatic-export folder. It starts empty and is set by AddPreferencesValues
        /// and the folder-preference handler. It becomes the Destination of every default export
        /// info, upper-cased for video and other exports.
        /// </summary>
        private string m_ExportFolderPreference = string.Empty;

        /// <summary>
        /// Does nothing. Dependencies arrive from the work item and by injection, and Run does all
        /// setup.
        /// </summary>
        public ExportModuleController()
        {
        }

        /// <summary>
        /// The root registration is made by AddServices and resolved here through this work item's
        /// services on first read. The result is cached, so later re-registration is not seen by
        /// this controller.
        /// </summary>
        private IExportQueueService ExportQueueManagerService
        {
            get
            {
                if (m_ExportQueueManagerService == null)
                {
                    m_ExportQueueManagerService = WorkItem.Services.Get<IExportQueueService>();
                }
                return m_ExportQueueManagerService;
            }
        }

        /// <summary>
        /// Resolved once and cached. It is used for GetSiteSystemTime when file names and live time
        /// windows are built.
        /// </summary>
        public ISitesManagerService SitesService
        {
            get
            {
                if (m_SitesService == null)
                {
                    m_SitesService = WorkItem.Services.Get<ISitesManagerService>();
                }
                return m_SitesService;
            }
        }

        /// <summary>
        /// Resolved from this work item's services, where AddServices registers the builder only
        /// when the pending queue is on.
        /// </summary>
        private IPendingExportsTreeBuilderService PendingExportsTreeBuilder
        {
            get
            {
                if (m_PendingExportsTreeBuilder == null)
                {
                    m_PendingExportsTreeBuilder = WorkItem.Services.Get<IPendingExportsTreeBuilderService>();
                }
                return m_PendingExportsTreeBuilder;
            }
        }

        /// <summary>
        /// Each caller checks this at call time to choose between the automatic-export batch path
        /// and the pending or dialog path. A preference change therefore applies to the next
        /// request, and tasks already in a batch are affected at start time.
        /// </summary>
        public bool IsAutoExportSupported
        {
            get
            {
                // Contains is checked first because the item exists only when the pending queue
                // feature registered it.
                return PropertyService.Contains("Automatic export enabled") && m_PropertyService["Automatic export enabled"] == "On";
            }
        }

        /// <summary>
        /// Resolved once from the work item. It builds the single tree node that the
        /// start-requested handlers insert into the export queue.
        /// </summary>
        private IExportQueueTreeBuilderService TreeBuilderService
        {
            get
            {
                if (m_TreeBuilderService == null)
                {
                    m_TreeBuilderService = WorkItem.Services.Get<IExportQueueTreeBuilderService>();
                }
                return m_TreeBuilderService;
            }
        }

        /// <summary>
        /// Resolved once and cached. The root registration it finds is replaced by AddServices only
        /// when the pending queue is on.
        /// </summary>
        private IPendingExportsTreeViewService PendingExportsTreeViewService
        {
            get
            {
                if (m_PendingExportsTreeViewService == null)
                {
                    m_PendingExportsTreeViewService = WorkItem.Services.Get<IPendingExportsTreeViewService>();
                }
                return m_PendingExportsTreeViewService;
            }
        }

        /// <summary>
        /// A missing setting counts as true, so the pending queue and its preferences are on unless
        /// the setting is explicitly false.
        /// </summary>
        public bool ExportPandingQueueEnabled
        {
            get
            {
                if (!m_ExportPandingQueueEnabled.HasValue)
                {
                    // The value is read once and cached. Changing the setting while running has no
                    // effect until restart.
                    m_ExportPandingQueueEnabled = ReviewHelper.Instance.Settings.GetBoolean("ExportPandingQueueEnabled", true);
                }
                return m_ExportPandingQueueEnabled.Value;
            }
        }

        /// <summary>
        /// Setup order: services first, then UI extensions, action conditions and preferences. The
        /// batch lists are created last, once, when the pending queue is on.
        /// </summary>
        public override void Run()
        {
            // Runs before anything else so the button, preference and event paths that follow
            // resolve the new service registrations.
            AddServices();
            ExtendMenu();
            ExtendToolStrip();
            AddViews();
            RegisterActionConditions();
            AddPreferencesValues();
            // A skin change reloads the icon of the most recently built timeline context-menu
            // item.
            SkinManager.Instance.SkinChanged += new EventHandler(Instance_SkinChanged);
            // The lists are created only for the pending queue feature, and never twice. Code that
            // uses them assumes the feature is on.
            if (ExportPandingQueueEnabled && m_AllTasksNeededToBeValidated == null)
            {
                m_AllTasksNeededToBeValidated = new SynchronizedListEx<object>();
                m_ValidatedExportTasks = new SynchronizedListEx<KeyValuePair<IReviewExport, NGTreeNode>>();
                m_NumerOfExportsPendingToStart = 0;
            }
        }

        /// <summary>
        /// Registers two named conditions with the action catalog, each built with this work item.
        /// Auto-logoff and site-removal requests can then consult export state.
        /// </summary>
        private void RegisterActionConditions()
        {
            // The action catalog is looked up here and each time it is needed; it is not cached in
            // a field.
            IActionCatalogService actionCatalog = WorkItem.Services.Get<IActionCatalogService>();
            actionCatalog.RegisterSpecificCondition("AllowAutoLogoff", new AutologoffDuringExportActionCondition(WorkItem));
            actionCatalog.RegisterSpecificCondition("RemoveSiteRequested", new RemoveSiteRequestedDuringExportActionCondition(WorkItem));
        }

        /// <summary>
        /// Replaces the export services in the root work item. The pending-tree builder goes into
        /// this work item's own services instead, without a prior removal.
        /// </summary>
        private void AddServices()
        {
            // Each root service is removed before being added so that running again replaces the
            // registration instead of failing on a duplicate.
            if (WorkItem.RootWorkItem.Services.Contains<IExportManagerService>())
            {
                WorkItem.RootWorkItem.Services.Remove<IExportManagerService>();
            }
            // AddNew creates the concrete manager and registers it under the interface; the
            // instance is kept in m_ExportService.
            m_ExportService = WorkItem.RootWorkItem.Services.AddNew<ExportManagerService, IExportManagerService>();
            // The two pending-exports services exist only when the pending queue is on. The lazy
            // properties that read them are therefore only meaningful in that mode.
            if (ExportPandingQueueEnabled)
            {
                WorkItem.Services.AddNew<PendingExportsTreeBuilderService, IPendingExportsTreeBuilderService>();
                if (WorkItem.RootWorkItem.Services.Contains<IPendingExportsTreeViewService>())
                {
                    WorkItem.RootWorkItem.Services.Remove<IPendingExportsTreeViewService>();
                }
                WorkItem.RootWorkItem.Services.AddNew<PendingExportsTreeViewService, IPendingExportsTreeViewService>();
            }
            if (WorkItem.RootWorkItem.Services.Contains<IExportQueueService>())
            {
                WorkItem.RootWorkItem.Services.Remove<IExportQueueService>();
            }
            if (WorkItem.RootWorkItem.Services.Contains<IExportQueueTreeBuilderService>())
            {
                WorkItem.RootWorkItem.Services.Remove<IExportQueueTreeBuilderService>();
            }
            if (WorkItem.RootWorkItem.Services.Contains<IReviewExportService>())
            {
                WorkItem.RootWorkItem.Services.Remove<IReviewExportService>();
            }
            // The queue manager, queue tree builder and review export services are registered
            // whatever the pending queue setting is.
            WorkItem.RootWorkItem.Services.AddNew<ExportQueueManagerService, IExportQueueService>();
            WorkItem.RootWorkItem.Services.AddNew<ExportQueueTreeBuilderService, IExportQueueTreeBuilderService>();
            WorkItem.RootWorkItem.Services.AddNew<ReviewExportService, IReviewExportService>();
        }

        /// <summary>
        /// Lazily resolves the property service and shares the same field that AddPreferencesValues
        /// fills.
        /// </summary>
        public IPropertyService PropertyService
        {
            get
            {
                if (m_PropertyService == null)
                {
                    m_PropertyService = WorkItem.Services.Get<IPropertyService>();
                }
                return m_PropertyService;
            }
        }

        /// <summary>
        /// Registers the Export header and the automatic-export items, applies the enabled or
        /// disabled state that matches the stored values, then settles m_ExportFolderPreference
        /// from the settings or the item's value.
        /// </summary>
        private void AddPreferencesValues()
        {
            // Set directly so the m_PropertyService uses that follow, including those in
            // HandleAutoExportStateChanged, never meet null.
            m_PropertyService = WorkItem.Services.Get<IPropertyService>();
            // Without the pending queue none of the automatic-export preferences exist. Code that
            // reads them then depends on PropertyService lookups of missing items.
            if (!ExportPandingQueueEnabled)
            {
                return;
            }
            // The header may already exist from another registrant, so it is added only when
            // missing.
            if (!m_PropertyService.IsHeaderExist("Export"))
            {
                m_PropertyService.AddHeaderItem("Export", null, null);
            }
            // Each item is later read through the indexer by its display text, the third argument,
            // not by its key. The last argument names the topic whose handler in this class checks
            // or reacts to a change.
            m_PropertyService.AddItem("Export", "AutomaticExportDefaultPreviousMinutesToExport", "Default previous minutes to export", null, "5",
                ReviewLocalizationManager.Instance.LocalizeString("set the default minutes to export when preforming multiple exports."),
                "AutomaticExportDefaultPreviousMinutesToExportChanged");
            // The prefix uses the ExportFileFormatsPropertyChanged topic, so it is checked for
            // empty values, refused characters and a leading space before it is accepted.
            m_PropertyService.AddItem("Export", "AutomaticExportDefaultFileNamePrefix", "Automatic export default file name prefix", null, "Export_",
                ReviewLocalizationManager.Instance.LocalizeString("set the prefix of the file name when preforming multiple exports."),
                "ExportFileFormatsPropertyChanged");
            // One list of allowed values is shared by every on/off item below. Those items also
            // use ExportFileFormatsPropertyChanged, and "On" and "Off" pass the prefix checks
            // because they contain none of the refused characters.
            List<string> onOffValues = new List<string>();
            onOffValues.Add("On");
            onOffValues.Add("Off");
            // Its topic is handled by OnAutomaticExportPreferenceValueChanged, which enables or
            // disables all the dependent items.
            m_PropertyService.AddItem("Export", "AutomaticExportEnabled", "Automatic export enabled", onOffValues, "Off",
                ReviewLocalizationManager.Instance.LocalizeString("set it to true to enable automatic exports"),
                "AutomaticExportPreferenceValueChanged");
            // This is the folder SetViewExportInfo saves whenever a view is filled from an export
            // info.
            string lastExportDirectory = ReviewHelper.Instance.Settings.GetString("LastExportDirectory");
            // The last folder used for a manual export becomes the default when none was ever set.
            m_PropertyService.AddItem("Export", "AutomaticExportFolder", "Automatic export folder", null,
                string.IsNullOrEmpty(lastExportDirectory) ? "C:\\ProgramData\\Review\\Export" : lastExportDirectory,
                ReviewLocalizationManager.Instance.LocalizeString("set the location of automtic export"),
                "AutomaticExportFolderPreferenceValueChanged");
            // The first entry is the default. SetAutomaticPreferencesPreferencesState and
            // GetExportReviewExportOptionFromPreferences compare the stored type against it.
            List<string> exportTypes = new List<string>() { "Syravex AVI", "Export generic AVI and subtitle files" };
            m_PropertyService.AddItem("Export", "AutomaticExportType", "Automatic export type", exportTypes, "Syravex AVI",
                ReviewLocalizationManager.Instance.LocalizeString("set the automatic export codec type to be uesd when preforming automtic exports."),
                "AutomaticExportTypePropertyChanged");
            m_PropertyService.AddItem("Export", "AutomaticExportCodecInstallation", "Automatic export codec installation", onOffValues, "Off",
                ReviewLocalizationManager.Instance.LocalizeString("set the automatic export to contain codec installation when preforming automtic exports."),
                "ExportFileFormatsPropertyChanged");
            m_PropertyService.AddItem("Export", "AutomaticExportAutorunFunctionality", "Automatic export autorun functionality", onOffValues, "Off",
                ReviewLocalizationManager.Instance.LocalizeString("set the automatic export to contain autorun functionality for codec when preforming automtic exports."),
                "ExportFileFormatsPropertyChanged");
            m_PropertyService.AddItem("Export", "AutomaticExportSiteName", "Automatic export site name", onOffValues, "Off",
                ReviewLocalizationManager.Instance.LocalizeString("set the automatic export to contain site name when preforming automtic exports."),
                "ExportFileFormatsPropertyChanged");
            // The offline-review item exists only when an exported-media manager service is
            // registered. The same check guards every later change to that item.
            if (WorkItem.Services.Get<IExportedMediaManagerService>() != null)
            {
                m_PropertyService.AddItem("Export", "AutomaticReviewExport", "Automatic export Review Offline", onOffValues, "Off",
                    ReviewLocalizationManager.Instance.LocalizeString("set the automatic review offline export to export review offline application when preforming automtic exports."),
                    "AutomaticReviewExportPropertyChanged");
            }
            // The dependent items are enabled or disabled to match the stored on/off value once
            // they all exist.
            HandleAutoExportStateChanged(m_PropertyService["Automatic export enabled"]);
            // A folder stored in the settings takes precedence over the registered default and is
            // written back into the property grid.
            if (string.IsNullOrEmpty(ReviewHelper.Instance.Settings.GetString("AutomaticExportFolderLocation")))
            {
                m_ExportFolderPreference = m_PropertyService["Automatic export folder"];
            }
            else
            {
                m_ExportFolderPreference = ReviewHelper.Instance.Settings.GetString("AutomaticExportFolderLocation");
                m_PropertyService["Automatic export folder"] = ReviewHelper.Instance.Settings.GetString("AutomaticExportFolderLocation");
            }
        }

        /// <summary>
        /// Any state other than exactly "On", including null, disables the dependent items. When
        /// on, the codec and autorun items are then narrowed to the current export type.
        /// </summary>
        private void HandleAutoExportStateChanged(string state)
        {
            bool enabled = state == "On";
            m_PropertyService.ChangeItemState("Automatic export folder", enabled);
            m_PropertyService.ChangeItemState("Automatic export type", enabled);
            m_PropertyService.ChangeItemState("Automatic export codec installation", enabled);
            m_PropertyService.ChangeItemState("Automatic export autorun functionality", enabled);
            m_PropertyService.ChangeItemState("Automatic export site name", enabled);
            if (WorkItem.Services.Get<IExportedMediaManagerService>() != null)
            {
                m_PropertyService.ChangeItemState("Automatic export Review Offline", enabled);
            }
            // Even when enabled, the type selector stays locked if generic AVI is hidden, so the
            // user cannot leave the Syravex AVI default.
            bool hideGenericAvi = ReviewHelper.Instance.Settings.GetBoolean("HideExportGenericAVIOption");
            m_PropertyService.ChangeItemState("Automatic export type", enabled && !hideGenericAvi);
            // When off, codec and autorun stay disabled from the calls above. When on, they are
            // re-enabled only if the current type is the first type option.
            if (enabled)
            {
                SetAutomaticPreferencesPreferencesState(m_PropertyService["Automatic export type"]);
            }
        }

        /// <summary>
        /// The topic is raised by the "Automatic export enabled" item registered in
        /// AddPreferencesValues. The new value arrives in eArgs.Value.
        /// </summary>
        [EventSubscription("AutomaticExportPreferenceValueChanged", ThreadOption.UserInterface)]
        public void OnAutomaticExportPreferenceValueChanged(object sender, PropertyItemEventArgs eArgs)
        {
            HandleAutoExportStateChanged(eArgs.Value);
        }

        /// <summary>
        /// Reacts only through the offline-review item, and only when the exported-media manager
        /// service is registered.
        /// </summary>
        [EventSubscription("AutomaticServerSideExportPreferenceValueChanged", ThreadOption.UserInterface)]
        public void OnAutomaticServerSideExportPreferenceValueChanged(object sender, PropertyItemEventArgs eArgs)
        {
            HandleServerSideExportPreferenceValueChanged(eArgs.Value);
        }

        /// <summary>
        /// Either state writes "Off" into the offline-review item. Only its editable state depends
        /// on whether server-side export is on.
        /// </summary>
        private void HandleServerSideExportPreferenceValueChanged(string state)
        {
            bool enabled = state == "On";
            if (WorkItem.Services.Get<IExportedMediaManagerService>() != null)
            {
                // Offline-review export is forced off and locked while server-side export is on,
                // and becomes editable again when it is turned off.
                m_PropertyService["Automatic export Review Offline"] = "Off";
                m_PropertyService.ChangeItemState("Automatic export Review Offline", !enabled);
            }
        }

        /// <summary>
        /// Shared by the file-name prefix and the codec, autorun and site-name items. Setting
        /// Cancel refuses the edit, and each failing check shows its own message.
        /// </summary>
        [EventSubscription("ExportFileFormatsPropertyChanged", ThreadOption.UserInterface)]
        public void OnExportFileFormatsPropertyChanged(object sender, PropertyItemEventArgs eArgs)
        {
            string value = eArgs.Value;
            // Dots are refused along with path and shell characters, so a prefix cannot carry its
            // own extension.
            string invalidCharsPattern = "[`~!$%^&#.@/\\\\:*?<>|\"]";
            // For example, "Export_" passes, "" fails here, "Cam.1" fails the pattern because of
            // the dot, and " Lobby" fails the leading-space check. Inside the character class the
            // C# literal "\\\\" becomes a regex "\\", which matches one backslash.
            if (string.IsNullOrEmpty(value))
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("can't leave an empty file prefix"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                eArgs.Cancel = true;
                return;
            }
            if (Regex.IsMatch(value, invalidCharsPattern))
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("A file name cannot contain any of the following characters:") + "[ ` ~ ! $ % ^ & # . @ / \\ : * ? < > | \" ]", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                eArgs.Cancel = true;
                return;
            }
            // Only a leading space is refused. Spaces inside or at the end of the prefix are
            // accepted.
            if (value.StartsWith(" "))
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("File name cannot start with space character"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                eArgs.Cancel = true;
            }
        }

        /// <summary>
        /// Raised by the type item. The codec and autorun items follow the newly chosen type.
        /// </summary>
        [EventSubscription("AutomaticExportTypePropertyChanged", ThreadOption.UserInterface)]
        public void OnAutomaticExportTypePropertyChanged(object sender, PropertyItemEventArgs eArgs)
        {
            SetAutomaticPreferencesPreferencesState(eArgs.Value);
        }

        /// <summary>
        /// Both items are enabled only when the value is exactly the first type option; any other
        /// type, including the generic one, disables them.
        /// </summary>
        private void SetAutomaticPreferencesPreferencesState(string value)
        {
            // Codec and autorun options apply only to the Syravex AVI format.
            m_PropertyService.ChangeItemState("Automatic export codec installation", value == "Syravex AVI");
            m_PropertyService.ChangeItemState("Automatic export autorun functionality", value == "Syravex AVI");
        }

        /// <summary>
        /// Setting Cancel refuses the edit. int.TryParse with the default style accepts surrounding
        /// whitespace and a leading sign, so " 30 " and "+30" pass as 30.
        /// </summary>
        [EventSubscription("AutomaticExportDefaultPreviousMinutesToExportChanged", ThreadOption.UserInterface)]
        public void OnAutomaticExportDefaultPreviousMinutesToExportChanged(object sender, PropertyItemEventArgs eArgs)
        {
            string value = eArgs.Value;
            int minutes = 0;
            // For example, "0", "1441" and "abc" are all refused; 1440 minutes is 24 hours.
            if (string.IsNullOrEmpty(value) || !int.TryParse(value, out minutes) || minutes < 1 || minutes > 1440)
            {
                ExtendedMessageBox.ShowMessage("Default previous minutes to export duration must be between minimum of 1 minute and maximum of 24 hours (1440 minutes)", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                eArgs.Cancel = true;
            }
        }

        /// <summary>
        /// Returns true when the path equals the name of any drive DriveInfo.GetDrives reports.
        /// Every drive type is listed, so any drive root matches, fixed disks included.
        /// </summary>
        private bool IsCDorDVDDrive(string exportLocation)
        {
            if (!string.IsNullOrEmpty(exportLocation))
            {
                // The comparison is ordinal and case-sensitive. The folder handler passes an
                // upper-cased path, which matches drive names in the form "E:\".
                foreach (DriveInfo drive in DriveInfo.GetDrives())
                {
                    // Drive names look like "D:\". Only an exact root path matches; subfolders do
                    // not.
                    if (exportLocation == drive.Name)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Checks and normalizes a new automatic-export folder. The accepted path is stored in
        /// m_ExportFolderPreference, the property item and the AutomaticExportFolderLocation
        /// setting, which AddPreferencesValues reads at the next start.
        /// </summary>
        [EventSubscription("AutomaticExportFolderPreferenceValueChanged", ThreadOption.UserInterface)]
        public void OnAutomaticExportFolderPreferenceValueChanged(object sender, PropertyItemEventArgs eArgs)
        {
            // Fewer than two characters cannot form even a drive letter plus colon.
            if (string.IsNullOrEmpty(eArgs.Value) || eArgs.Value.Length < 2)
            {
                ExtendedMessageBox.ShowMessage("must provide a valid folder for the default export location", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                eArgs.Cancel = true;
                return;
            }
            // The path is upper-cased and has forward slashes removed for comparison, then a
            // trailing backslash is added, so "d:/exp" becomes "D:EXP\".
            string folder = eArgs.Value.ToUpper().Replace("/", string.Empty);
            if (!folder.EndsWith("\\"))
            {
                folder += "\\";
            }
            // The comparison is with the raw upper-cased value, which matches what was stored only
            // when it already ended in a backslash.
            if (m_ExportFolderPreference == eArgs.Value.ToUpper())
            {
                return;
            }
            // A folder that does not exist is accepted only if it is a drive root, such as a CD or
            // DVD drive, or the default export folder, which is left to be created later.
            if (!Directory.Exists(folder))
            {
                // For example, "Q:\NEW\" that does not exist is refused, while "E:\" passes as a
                // drive root and "c:\programdata\review\export" passes because the comparison
                // ignores case.
                if (!IsCDorDVDDrive(folder) && string.Compare(folder, "C:\\ProgramData\\Review\\Export\\", true) != 0)
                {
                    ExtendedMessageBox.ShowMessage("must provide a valid folder for the default export location", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    eArgs.Cancel = true;
                    return;
                }
                if (ExportHelper.HasAccessToDirectory(folder.ToUpper()) && !IsCDorDVDDrive(folder) && string.Compare(folder, "C:\\ProgramData\\Review\\Export\\", true) != 0)
                {
                    ExtendedMessageBox.ShowMessage("must provide a valid folder for the default export location", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    eArgs.Cancel = true;
                    return;
                }
            }
            // The accepted folder is saved in the settings as well, so it wins over the property
            // default at the next start.
            m_ExportFolderPreference = folder;
            // The normalized form, upper-cased with a trailing backslash, replaces what the user
            // typed in the property item.
            PropertyService.ChangeValue("Automatic export folder", folder);
            ReviewHelper.Instance.Settings.SetString("AutomaticExportFolderLocation", m_ExportFolderPreference);
        }

        /// <summary>
        /// Adds an "Export Video" item to a timeline context menu that does not yet contain the
        /// current item. The topic must deliver the menu as EventArgs&lt;ContextMenu&gt;.
        /// </summary>
        [EventSubscription("OnTimeLineContextMenuOpening", ThreadOption.UserInterface)]
        public void OnTimeLineContextMenuOpeningHandler(object sender, EventArgs args)
        {
            // The cast assumes the event arguments carry the WPF ContextMenu. The handler has no
            // try block, so another argument type throws to the publisher.
            System.Windows.Controls.ContextMenu contextMenu = ((EventArgs<System.Windows.Controls.ContextMenu>)args).Data;
            // The menu item is built once per context menu; the shared field always points at the
            // latest one, which is the one reskinned.
            if (!contextMenu.Items.Contains(m_exporWpfMenuItem))
            {
                System.Windows.Controls.MenuItem menuItem = new System.Windows.Controls.MenuItem();
                menuItem.Header = ReviewLocalizationManager.Instance.LocalizeString("Export Video");
                menuItem.Icon = SkinManager.Instance.GetWPFBitmapImage("Export.png");
                // The command calls OnExportCommand with null arguments, so that method falls back
                // to the selected tile.
                menuItem.Command = new ExtendedCommand<object>(obj => OnExportCommand(null, null), true);
                m_exporWpfMenuItem = menuItem;
                contextMenu.Items.Add(menuItem);
            }
        }

        /// <summary>
        /// Swaps the icon of the latest timeline menu item for the new skin's image. Errors are
        /// logged and not rethrown.
        /// </summary>
        private void Instance_SkinChanged(object sender, EventArgs e)
        {
            try
            {
                // Null until the first timeline context menu opens, so a skin change before then
                // does nothing here.
                if (m_exporWpfMenuItem != null)
                {
                    ((System.Windows.Controls.MenuItem)m_exporWpfMenuItem).Icon = SkinManager.Instance.GetWPFBitmapImage("Export.png");
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Sets up the tooltip and adds the tile toolbar buttons.
        /// </summary>
        private void ExtendMenu()
        {
            // ShowAlways lets a WinForms tooltip show even when its form is not active.
            m_Tooltip.ShowAlways = true;
            AddVideoMenus();
        }

        /// <summary>
        /// Creates the toolbar export button, and the Export All button when the pending queue is
        /// on, as smart parts. Both are placed in the TileTopBar site and wired to commands whose
        /// handlers are in this class.
        /// </summary>
        private void AddVideoMenus()
        {
            // Added through SmartParts so the work item owns the button and disposes it with the
            // work item.
            m_ExportButton = WorkItem.SmartParts.AddNew<NGImageButton>();
            m_ExportButton.DefaultImageName = "Export.png";
            m_ExportButton.HoverImageName = "Export_Hover.png";
            m_ExportButton.DisabledImageName = "Export_Disabled.png";
            m_ExportButton.AccessibleName = "ExportButton";
            ExtendedToolBarMenuItemWrapper exportWrapper = ExtendedToolBarMenuItemWrapper.CreateNewHeaderItem(m_ExportButton, "Export");
            WorkItem.RootWorkItem.UIExtensionSites["TileTopBar"].Add<ExtendedToolBarMenuItemWrapper>(exportWrapper);
            // A click runs the Export command, which OnExportCommand handles using the selected
            // tile.
            WorkItem.Commands["Export"].AddInvoker(m_ExportButton, "Click");
            // If the shortcut lookup throws, the shortcut is cleared and the tooltip may keep its
            // earlier value; the error is only logged.
            try
            {
                m_ExportButton.Shortcut = ShortCutHelper.GetShortcut("VideoExport");
                m_ExportButton.ToolTip = ReviewLocalizationManager.Instance.LocalizeString("Export Video") + ShortCutHelper.GetToolTip("VideoExport");
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.Message);
                m_ExportButton.Shortcut = Shortcut.None;
            }
            // The Export All button exists only in pending-queue mode. OnExportAllTilesCommand
            // chooses auto export or pending entries at click time.
            if (ExportPandingQueueEnabled)
            {
                m_ExportAllButton = WorkItem.SmartParts.AddNew<NGImageButton>();
                m_ExportAllButton.DefaultImageName = "ExportAll.png";
                m_ExportAllButton.HoverImageName = "Export_All_Hover.png";
                m_ExportAllButton.DisabledImageName = "Export_All_Disabled.png";
                m_ExportAllButton.AccessibleName = "ExportAll";
                ExtendedToolBarMenuItemWrapper exportAllWrapper = ExtendedToolBarMenuItemWrapper.CreateNewHeaderItem(m_ExportAllButton, "Export All");
                WorkItem.RootWorkItem.UIExtensionSites["TileTopBar"].Add<ExtendedToolBarMenuItemWrapper>(exportAllWrapper);
                WorkItem.Commands["ExportAllTilesCommand"].AddInvoker(m_ExportAllButton, "Click");
                try
                {
                    // The fixed Ctrl+Alt+E text matches the key combination OnKeyRequested
                    // handles; no shortcut is assigned through ShortCutHelper for it.
                    m_ExportAllButton.ToolTip = string.Format("{0} (Ctrl+Alt+E)", ReviewLocalizationManager.Instance.LocalizeString("export all tiles"));
                }
                catch (Exception ex)
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.Message);
                    m_ExportAllButton.Shortcut = Shortcut.None;
                }
            }
        }

        /// <summary>
        /// Removes export temp folders once when the application starts.
        /// </summary>
        [EventSubscription("ApplicationStart", ThreadOption.UserInterface)]
        public void OnApplicationStart(object sender, EventArgs args)
        {
            try
            {
                // A failure here is logged and does not stop startup.
                ExportHelper.DeleteTempFolders();
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Fires ExportAllTiles globally. That topic leads to OnExportAllTilesCommand, the same
        /// handler the Export All button's command uses.
        /// </summary>
        [EventSubscription("KeyRequestedEvent", ThreadOption.UserInterface)]
        public void OnKeyRequested(object sender, EventArgs<Keys> e)
        {
            try
            {
                Keys keys = e.Data;
                // The hard-coded Ctrl+Alt+E works only while the Export All button is enabled,
                // which follows the selected tile.
                if (ExportPandingQueueEnabled && m_ExportAllButton != null && m_ExportAllButton.Enabled && keys == (Keys.E | Keys.Control | Keys.Alt))
                {
                    WorkItem.EventTopics["ExportAllTiles"].Fire(this, null, WorkItem, PublicationScope.Global);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Disables the binder button and records the investigation id so completion can re-enable
        /// it.
        /// </summary>
        [EventSubscription("InvestigationSaveRequestEvent", ThreadOption.UserInterface)]
        public void SaveInvestigationRequest(object sender, EventArgs<IReviewInvestigation> args)
        {
            // The binder button stays disabled while any save is pending, tracked by investigation
            // id so that overlapping saves are each cleared.
            GenericEventHandler handler = new GenericEventHandler(() =>
            {
                m_ExportInvestigationBinderButton.Enabled = false;
                if (args.Data != null)
                {
                    m_PendingChangesInvestigations.Add(args.Data.UniquID);
                }
            });
            // Invoke blocks the publisher until the UI thread has disabled the button and recorded
            // the id, so a completion event that arrives afterwards finds the id.
            ReviewHelper.Instance.UISyncContextControl.Invoke(handler);
        }

        /// <summary>
        /// The same handler serves completion and failure, because either ends the pending save.
        /// </summary>
        [EventSubscription("InvestigationSaveCompletedEvent", ThreadOption.UserInterface)]
        [EventSubscription("InvestigationSaveFailedEvent", ThreadOption.UserInterface)]
        public void InvestigationSaveCompletedEvent(object sender, EventArgs<IReviewInvestigation> args)
        {
            try
            {
                GenericEventHandler handler = new GenericEventHandler(() =>
                {
                    // Completion or failure of a save that was never recorded here leaves the
                    // button as it is.
                    if (args.Data != null && m_PendingChangesInvestigations.Contains(args.Data.UniquID))
                    {
                        m_PendingChangesInvestigations.Remove(args.Data.UniquID);
                        m_ExportInvestigationBinderButton.Enabled = true;
                    }
                });
                ReviewHelper.Instance.UISyncContextControl.Invoke(handler);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// A torn-off player tile gets its own export button. Other tile kinds get nothing.
        /// </summary>
        [EventSubscription("WorkspaceTileTearOff", ThreadOption.UserInterface)]
        public void OnTearOffDisplayed(object sender, EventArgs<IWorkspaceTile> args)
        {
            try
            {
                // Only player tiles can export from a tear-off; other workspace tiles are ignored.
                IPlayerTile player = args.Data as IPlayerTile;
                if (player != null)
                {
                    AddTearOffExportButton(player);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Error occurred while tearing off tile."), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Finds and removes the toolbar wrapper that AddTearOffExportButton placed in the tile's
        /// own top-bar site. It matches by the header name "Export" plus the tile id.
        /// </summary>
        private void RemoveTearOffButton(IPlayerTile player)
        {
            if (WorkItem.RootWorkItem.UIExtensionSites.Contains("TileTopBar" + player.TileID))
            {
                UIExtensionSite site = WorkItem.RootWorkItem.UIExtensionSites["TileTopBar" + player.TileID];
                // Several wrappers can share the site, so the export one is picked out by type and
                // header name.
                object exportItem = site.Find(wrapper => wrapper is ExtendedToolBarMenuItemWrapper && ((ExtendedToolBarMenuItemWrapper)wrapper).HeaderName == "Export" + player.TileID);
                if (exportItem != null)
                {
                    WorkItem.RootWorkItem.UIExtensionSites["TileTopBar" + player.TileID].Remove(exportItem);
                }
            }
        }

        /// <summary>
        /// Undoes both halves of AddTearOffExportButton: the command invoker and Items entry first,
        /// then the toolbar wrapper.
        /// </summary>
        [EventSubscription("WorkspaceTileTearOffReturned", ThreadOption.UserInterface)]
        public void OnTileTearOffReturned(object sender, EventArgs<IWorkspaceTile> args)
        {
            try
            {
                IPlayerTile player = args.Data as IPlayerTile;
                if (player != null)
                {
                    // The invoker must be removed through the Items entry while it still exists;
                    // RemoveTearOffButton only handles the visual wrapper.
                    RemoveTearOffExportButton(player);
                    RemoveTearOffButton(player);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Error occurred while tearing off tile."), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// On closing, only the invoker and Items entry are removed; the toolbar wrapper is left in
        /// the tile's site.
        /// </summary>
        [EventSubscription("TearOffClosing", ThreadOption.UserInterface)]
        public void OnTearOffClosing(object sender, EventArgs<IWorkspaceTile> args)
        {
            IPlayerTile player = args.Data as IPlayerTile;
            if (player != null)
            {
                RemoveTearOffExportButton(player);
            }
        }

        /// <summary>
        /// For a live or recorded camera tile, the button follows the user's export privilege at
        /// the camera's site. A receipt tile enables it without a privilege check, and any other
        /// tile disables it.
        /// </summary>
        [EventSubscription("SeletectedTileChangedEvent", ThreadOption.UserInterface)]
        public void OnSelectedTileChanged(object sender, SelectedTileChangedEventArgs e)
        {
            try
            {
                IPlayer player = e.NewTile as IPlayer;
                if (player != null && (player.PlayingItem is IReviewLiveMediaContent || player.PlayingItem is IReviewRecordedMediaContent))
                {
                    IReviewCamera camera = player.PlayingItem.ContentItem as IReviewCamera;
                    // A player with live or recorded content whose item is not a camera is
                    // disabled.
                    m_ExportButton.Enabled = camera != null && HasExportPrivilege(camera.SiteID);
                }
                else
                {
                    // For example, selecting a map tile disables both buttons, and selecting a
                    // receipt tile enables them.
                    m_ExportButton.Enabled = e.NewTile is IReceiptTile;
                }
                if (m_ExportAllButton != null)
                {
                    // Export All shares the same rule as the single export, so it is never enabled
                    // when single export would be refused.
                    m_ExportAllButton.Enabled = m_ExportButton.Enabled;
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Asks the authorization service whether the user has the allow permission for both
        /// operations at the given site.
        /// </summary>
        private bool HasExportPrivilege(string siteID)
        {
            bool hasPrivilege = false;
            try
            {
                // Both checks run because the result is combined with &, not &&, so the second
                // call is made even when the first returns false.
                bool canExport = AuthorizationManagerService.HasPrivilegePermissions(siteID, ReviewPrivilegeTypes.Operations.ExportVideo, ReviewPermissions.Allow);
                bool canViewRecorded = AuthorizationManagerService.HasPrivilegePermissions(siteID, ReviewPrivilegeTypes.Operations.RecordedVideo, ReviewPermissions.Allow);
                // Export needs both the export privilege and the recorded-video privilege. Any
                // failure during the check counts as no privilege.
                hasPrivilege = canExport & canViewRecorded;
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
            return hasPrivilege;
        }

        /// <summary>
        /// The binder button is enabled only when it exists, an investigation is current, the user
        /// may export at its site and that investigation has no save pending. Otherwise it is
        /// disabled.
        /// </summary>
        [EventSubscription("CurrentInvestigationChangedEvent", ThreadOption.UserInterface)]
        public void OnCurrentInvestigationChanged(object sender, EventArgs<IReviewInvestigation> e)
        {
            IReviewInvestigation investigation = e.Data;
            if (m_ExportInvestigationBinderButton != null && investigation != null && HasExportPrivilege(investigation.SiteID))
            {
                // A save requested for this investigation still holds the button disabled until
                // InvestigationSaveCompletedEvent clears its id.
                if (m_PendingChangesInvestigations.Contains(investigation.UniquID))
                {
                    m_ExportInvestigationBinderButton.Enabled = false;
                    return;
                }
                m_ExportInvestigationBinderButton.Enabled = true;
                return;
            }
            if (m_ExportInvestigationBinderButton != null)
            {
                m_ExportInvestigationBinderButton.Enabled = false;
            }
        }

        /// <summary>
        /// Removes the click invoker and the WorkItem.Items entry of a tear-off button. For a tile
        /// id of "7", the id is "ExportButtonTearOff7".
        /// </summary>
        private void RemoveTearOffExportButton(IPlayerTile player)
        {
            if (player != null && player.TileID != null)
            {
                // The id pattern must match the one used in AddTearOffExportButton, or the invoker
                // is never removed.
                string itemId = string.Format("{0}{1}{2}", "ExportButton", "TearOff", player.TileID);
                if (WorkItem.Items.Contains(itemId))
                {
                    // The invoker is removed before the item so the button no longer runs the
                    // Export command once it leaves the work item.
                    WorkItem.Commands["Export"].RemoveInvoker(WorkItem.Items[itemId], "Click");
                    WorkItem.Items.Remove(WorkItem.Items[itemId]);
                }
            }
        }

        /// <summary>
        /// Builds a tear-off export button and enables it for camera content the user may export.
        /// It then places it in the tile's top-bar site, wires it to the Export command and stores
        /// it in Items under the id RemoveTearOffExportButton expects.
        /// </summary>
        private void AddTearOffExportButton(IPlayerTile player)
        {
            // Created with new, not through SmartParts, so its only link to the work item is the
            // Items entry added at the end.
            NGImageButton exportButton = new NGImageButton("Export.png", "Export_Hover.png", "Export_Disabled.png");
            exportButton.AccessibleName = "ExportButton";
            try
            {
                exportButton.Shortcut = ShortCutHelper.GetShortcut("VideoExport");
                exportButton.ToolTip = ReviewLocalizationManager.Instance.LocalizeString("Export Video") + ShortCutHelper.GetToolTip("VideoExport");
                if (player != null)
                {
                    // Content with no camera video keeps the tear-off button disabled.
                    if (player.PlayMode == ContentType.Map || player.PlayMode == ContentType.WebPage || player.PlayMode == ContentType.Receipt || player.PlayMode == ContentType.Image)
                    {
                        exportButton.Enabled = false;
                    }
                    else
                    {
                        IReviewCamera camera = player.PlayingItem.ContentItem as IReviewCamera;
                        if (camera != null && HasExportPrivilege(camera.SiteID))
                        {
                            exportButton.Enabled = true;
                        }
                        else
                        {
                            exportButton.Enabled = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.Message);
                exportButton.Shortcut = Shortcut.None;
            }
            if (player != null)
            {
                ExtendedToolBarMenuItemWrapper wrapper = ExtendedToolBarMenuItemWrapper.CreateNewHeaderItem(exportButton, "Export" + player.TileID);
                if (WorkItem.RootWorkItem.UIExtensionSites.Contains("TileTopBar" + player.TileID))
                {
                    WorkItem.RootWorkItem.UIExtensionSites["TileTopBar" + player.TileID].Add<ExtendedToolBarMenuItemWrapper>(wrapper);
                }
            }
            // The invoker is added for any player. The Items entry that lets
            // RemoveTearOffExportButton undo it is added only for a non-null player.
            WorkItem.Commands["Export"].AddInvoker(exportButton, "Click");
            if (player != null)
            {
                // The id must match the format in RemoveTearOffExportButton exactly.
                WorkItem.Items.Add(exportButton, string.Format("{0}{1}{2}", "ExportButton", "TearOff", player.TileID));
            }
        }

        /// <summary>
        /// Adds or refreshes the tile's Export context-menu item when a player tile opens. Other
        /// tile kinds are ignored.
        /// </summary>
        [EventSubscription("TileOpened", ThreadOption.UserInterface)]
        public void OnPlayerOpened(object sender, EventArgs<ITile> e)
        {
            try
            {
                IPlayerTile player = e.Data as IPlayerTile;
                if (player != null)
                {
                    AddPlayerContextMenuItems(player);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// This runs on a background thread and touches only the LightItems dictionary, not
        /// controls.
        /// </summary>
        [EventSubscription("TileClosed", ThreadOption.Background)]
        public void OnPlayerClosed(object sender, EventArgs<ITile> e)
        {
            IPlayerTile player = e.Data as IPlayerTile;
            if (player != null)
            {
                RemovePlayerContextMenuItems(player);
            }
        }

        /// <summary>
        /// Keeps one menu item per tile in the root LightItems dictionary under "Export" plus the
        /// tile id. The same instance is reused across openings and enabled only for camera content
        /// the user may export.
        /// </summary>
        private void AddPlayerContextMenuItems(IPlayerTile player)
        {
            ExtendedToolStripMenuItem exportItem;
            // An existing entry is reused so reopening a tile does not add a second item.
            if (!WorkItem.RootWorkItem.LightItems.ContainsKey("Export" + player.TileID))
            {
                exportItem = new ExtendedToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("Export"));
                exportItem.Image = SkinManager.Instance.GetImage("Export.png");
                // The item's EventName ties it to the ExportEvent topic, which OnExportCommand
                // also subscribes to.
                exportItem.EventName = "ExportEvent";
                try
                {
                    exportItem.ShortcutKeys = ShortCutHelper.GetShortcutKeyForContextMenu("VideoExport");
                }
                catch (Exception ex)
                {
                    exportItem.ShortcutKeys = Keys.None;
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                }
                WorkItem.RootWorkItem.LightItems.Add("Export" + player.TileID, exportItem);
            }
            else
            {
                exportItem = WorkItem.RootWorkItem.LightItems["Export" + player.TileID] as ExtendedToolStripMenuItem;
            }
            // The item is added to the tile's context-menu site only if it is not already there.
            // This relies on a site named "ContextMenuTile" plus the tile id.
            if (exportItem != null && !WorkItem.RootWorkItem.UIExtensionSites["ContextMenuTile" + player.TileID].Contains(exportItem))
            {
                WorkItem.RootWorkItem.UIExtensionSites["ContextMenuTile" + player.TileID].Add<ToolStripMenuItem>(exportItem);
            }
            // A player with no playing item, or with content that is neither live nor recorded,
            // leaves the item disabled.
            if (exportItem != null && player.PlayingItem != null)
            {
                if (player.PlayingItem is IReviewLiveMediaContent || player.PlayingItem is IReviewRecordedMediaContent)
                {
                    IReviewCamera camera = player.PlayingItem.ContentItem as IReviewCamera;
                    if (camera != null && HasExportPrivilege(camera.SiteID))
                    {
                        exportItem.Enabled = true;
                        return;
                    }
                    exportItem.Enabled = false;
                    return;
                }
            }
            if (exportItem != null)
            {
                exportItem.Enabled = false;
            }
        }

        /// <summary>
        /// Drops the dictionary entry only. The menu item is not removed from the tile's
        /// context-menu site here.
        /// </summary>
        private void RemovePlayerContextMenuItems(IPlayerTile player)
        {
            IWorkspaceTile tile = player;
            if (tile != null)
            {
                // Removing a missing key does nothing, so a tile that never opened through
                // OnPlayerOpened causes no error.
                WorkItem.RootWorkItem.LightItems.Remove("Export" + tile.TileID);
            }
        }

        /// <summary>
        /// Adds the binder export button to the investigation binder toolbar if that site exists.
        /// Any error is logged and the button may stay null.
        /// </summary>
        private void ExtendToolStrip()
        {
            try
            {
                if (WorkItem.RootWorkItem.UIExtensionSites.Contains("InvestigationBinderToolBar"))
                {
                    m_ExportInvestigationBinderButton = new NGImageButton("ExportInvestigation.png", "ExportInvestigation_Hover.png", "ExportInvestigation_Disabled.png");
                    // Text is the header key used for the wrapper, not a localized caption; the
                    // localized text is the tooltip.
                    m_ExportInvestigationBinderButton.Text = "BurnBinderMenuHeader";
                    m_ExportInvestigationBinderButton.AccessibleName = "ExportInvestigation";
                    ExtendedToolBarMenuItemWrapper wrapper = ExtendedToolBarMenuItemWrapper.CreateNewHeaderItem(m_ExportInvestigationBinderButton, "BurnBinderMenuHeader");
                    WorkItem.RootWorkItem.UIExtensionSites["InvestigationBinderToolBar"].Add<ExtendedToolBarMenuItemWrapper>(wrapper);
                    WorkItem.Commands["ExportBinder"].AddInvoker(m_ExportInvestigationBinderButton, "Click");
                    m_ExportInvestigationBinderButton.ToolTip = ReviewLocalizationManager.Instance.LocalizeString("Burn binder");
                    // Starts disabled until OnCurrentInvestigationChanged finds an investigation
                    // the user may export.
                    m_ExportInvestigationBinderButton.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        private void AddViews()
        {
        }

        /// <summary>
        /// Runs on the binder button's command. It checks the investigation-management privilege at
        /// the current site, refuses a binder with nothing to export, then runs the export action
        /// that ShowExportInvestigation handles.
        /// </summary>
        [CommandHandler("ExportBinder")]
        public void OnExportBinderCommand(object sender, EventArgs e)
        {
            IReviewSite site = WorkItem.RootWorkItem.State["Site"] as IReviewSite;
            // This reads site.SiteID without a null check, so there must be a current site in root
            // state.
            if (!ActionCatalogService.CanExecute("PriviligeInvestigationManagement", WorkItem, site.SiteID, null))
            {
                return;
            }
            // Child investigations count toward attachments, so a binder with only children can
            // still be exported.
            if (NumberOfAttachmentsInInvestigationBinder() == 0)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("You can't export an investigation binder without any attachments"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            IReviewInvestigation investigation = WorkItem.RootWorkItem.State["CurrentInvestigation"] as IReviewInvestigation;
            if (investigation != null)
            {
                // The privilege is checked against the investigation's own site, which can differ
                // from the current site checked above.
                ActionCatalogService.Execute("PriviligeExportVideoInvestigation", WorkItem, investigation.SiteID, "Export Video");
            }
        }

        /// <summary>
        /// The failed export is flagged and handed to the queue manager as finished.
        /// </summary>
        [EventSubscription("ExportFailed", ThreadOption.UserInterface)]
        public void OnExportFailed(object sender, EventArgs<string> args)
        {
            IReviewExport export = sender as IReviewExport;
            if (export != null)
            {
                // IsFailed is set before ExportFinished so the queue manager sees the export as
                // failed when it processes it.
                export.IsFailed = true;
                ExportQueueManagerService.ExportFinished(export, true);
            }
        }

        /// <summary>
        /// Tells the queue manager a view-based export is done. Events from senders that are not
        /// IReviewExport are ignored.
        /// </summary>
        [EventSubscription("ExportViewFinished", ThreadOption.UserInterface)]
        public void OnExportViewFinished(object sender, EventArgs args)
        {
            if (sender is IReviewExport)
            {
                ExportQueueManagerService.ExportFinished(sender as IReviewExport, true);
            }
        }

        /// <summary>
        /// Passes the failed export and its message to the queue manager for a retry. The args must
        /// be an EventArgs&lt;string&gt;.
        /// </summary>
        [EventSubscription("ExportViewFailedRetry", ThreadOption.UserInterface)]
        public void OnExportViewFailedRetry(object sender, EventArgs args)
        {
            if (sender is IReviewExport)
            {
                EventArgs<string> messageArgs = args as EventArgs<string>;
                ExportQueueManagerService.ExportFailedRetry(sender as IReviewExport, messageArgs.Data);
            }
        }

        /// <summary>
        /// Same as the finished case, but through ExportPartiallyFinished with false as the flag.
        /// </summary>
        [EventSubscription("ExportViewPartiallyFinished", ThreadOption.UserInterface)]
        public void OnExportViewPartiallyFinished(object sender, EventArgs args)
        {
            if (sender is IReviewExport)
            {
                ExportQueueManagerService.ExportPartiallyFinished(sender as IReviewExport, false);
            }
        }

        /// <summary>
        /// Marks the export as waiting in the queue, then asks the queue manager to start the
        /// disc-burning step.
        /// </summary>
        [EventSubscription("ExportCDReady", ThreadOption.UserInterface)]
        public void OnExportCDReady(object sender, EventArgs args)
        {
            if (sender is IReviewExport)
            {
                ExportQueueManagerService.UpdateText(sender as IReviewExport, ReviewLocalizationManager.Instance.LocalizeString("Waiting in queue"));
            }
            // This call runs even when the sender is not an IReviewExport, and then passes null.
            ExportQueueManagerService.StartCDDVDProcess(sender as IReviewExport);
        }

        /// <summary>
        /// Counts what a binder export would contain for the investigation in the root state's
        /// CurrentInvestigation. With no current investigation the count is 0.
        /// </summary>
        private int NumberOfAttachmentsInInvestigationBinder()
        {
            IReviewInvestigation investigation = ReviewHelper.Instance.WorkItem.RootWorkItem.State["CurrentInvestigation"] as IReviewInvestigation;
            if (investigation != null)
            {
                if (investigation.ChildrenInvestigations != null && investigation.InvestigationAttachments != null)
                {
                    // Attachments plus children, for example 3 attachments and 2 children give 5.
                    // Children are ignored when there are no attachments.
                    return investigation.InvestigationAttachments.Count + investigation.ChildrenInvestigations.Count;
                }
                // Reached when children are null, so only attachments count. When attachments are
                // null the result is 0, even if there are children.
                if (investigation.InvestigationAttachments != null)
                {
                    return investigation.InvestigationAttachments.Count;
                }
                return 0;
            }
            return 0;
        }

        /// <summary>
        /// The two action parameters are not read. The current investigation is taken from root
        /// state instead.
        /// </summary>
        [Action("PriviligeExportVideoInvestigation")]
        public void ShowExportInvestigation(object stringID, object id)
        {
            ExportInvestigationInfo info = CreateExportInfoForInvestigation();
            // Without the pending queue, a modeless binder dialog opens at once, and only if no
            // other binder view exists.
            if (!ExportPandingQueueEnabled)
            {
                ExtendedWindowSmartPartInfo smartPartInfo = new ExtendedWindowSmartPartInfo();
                smartPartInfo.Title = ReviewLocalizationManager.Instance.LocalizeString("Investigation Management Binder Export");
                smartPartInfo.Modal = false;
                smartPartInfo = CreateExtendedWindowSmartPartInfo(smartPartInfo);
                ExportInvestigationView view = CreateInvestigationBinderExportView(info, smartPartInfo);
                if (view != null)
                {
                    WorkItem.Workspaces["ExtendedModalWindowAutoDispose"].Show(view, smartPartInfo);
                }
                return;
            }
            // Sets the file name, destination and options on the info before any view or pending
            // entry is made from it.
            AddDefaultExportInformationToExport(info);
            if (IsAutoExportSupported)
            {
                // Only one investigation binder export may be in a dialog or the pending list at
                // any time.
                if (CanUserInitiateAdditionalExports(1, true) && !CheckIfAnotherExportOfAnInvestigationIsInProcess(true))
                {
                    IActionCatalogService actionCatalog = WorkItem.Services.Get<IActionCatalogService>();
                    if (!actionCatalog.CanExecute("AutoExportInvestigationValidationRequested", WorkItem, this, null))
                    {
                        return;
                    }
                    // An investigation gets a single validated task, and the progress view is
                    // shown after it has been queued.
                    CreateExportViewTask((NGTreeNode)null, info, true);
                    ShowAutoExportValidationView();
                }
            }
            else if (!CheckIfAnotherExportOfAnInvestigationIsInProcess(true))
            {
                // Without automatic export, the investigation becomes one entry in the pending
                // list. It is refused if another binder export is already there or open.
                NGTreeNodeSubItem[] columns = PendingExportsTreeBuilder.GetExportColumnNodes(info, (IReviewExport)null);
                PendingExportsTreeViewService.Insert((NGTreeNode)null, columns, 0, info, null);
            }
        }

        /// <summary>
        /// Returns false when the new request would push all in-flight exports past the configured
        /// cap, showing a message if asked. Callers pass the number of exports the request would
        /// add.
        /// </summary>
        private bool CanUserInitiateAdditionalExports(int numberOfExportsToInitiate, bool showMessage)
        {
            int exportQueueCount = ExportQueueManagerService.Nodes.Count;
            int tasksNeededToBeValidatedCount = m_AllTasksNeededToBeValidated.Count;
            int validatedExportTasksCount = m_ValidatedExportTasks.Count;
            int numerOfExportsPendingToStart = m_NumerOfExportsPendingToStart;
            // Without a stored value the cap is 16.
            int maxNumberOfExportsInExportsQueue = ReviewHelper.Instance.Settings.GetInt("MaxNumberOfExportsInExportsQueue", 16);
            // The cap counts everything already in flight: live queue nodes, the new request,
            // tasks still awaiting validation, validated views not yet started, and views started
            // but not yet confirmed. With the default cap of 16, 10 queued plus 3 awaiting
            // validation plus 2 pending start leaves room for 1 more, so a request for 2 is
            // refused.
            int total = exportQueueCount + numberOfExportsToInitiate + tasksNeededToBeValidatedCount + validatedExportTasksCount + numerOfExportsPendingToStart;
            // The number is substituted before localization, so the lookup key carries the
            // configured cap and a non-default cap may not match any localized entry.
            string message = ReviewLocalizationManager.Instance.LocalizeString("the maximum number of simultaneous exports in the exports queue is 16, please wait for exports to complete or try to start less exports.".Replace("16", maxNumberOfExportsInExportsQueue.ToString()));
            // Every part of the total is logged so a refused request can be traced.
            ReviewHelper.Instance.WriteToLog(TraceLevel.Info, string.Format("Current number of exportQueue: {0}, maxNumberOfExportsInExportsQueue: {1} , \r\n                                tasksNeededToBeValidatedCount: {2}, validatedExportTasksCount: {3}, numerOfExportsPendingToStart:{4} ,total: {5}",
                exportQueueCount, maxNumberOfExportsInExportsQueue, tasksNeededToBeValidatedCount, validatedExportTasksCount, numerOfExportsPendingToStart, total));
            // The check is strictly greater-than, so a total exactly equal to the cap is allowed.
            if (total > maxNumberOfExportsInExportsQueue)
            {
                if (showMessage)
                {
                    ExtendedMessageBox.ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Shows the modal "export progress" view that stays up while a batch is created and
        /// validated. It is closed through the AllValidationTasksCompleted topic.
        /// </summary>
        private void ShowAutoExportValidationView()
        {
            // BeginInvoke queues the same method on the UI thread and returns at once, so a worker
            // thread never blocks on the modal view.
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler handler = new GenericEventHandler(ShowAutoExportValidationView);
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(handler);
                return;
            }
            try
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "ShowAutoExportValidationView  - Started");
                ExtendedWindowSmartPartInfo smartPartInfo = new ExtendedWindowSmartPartInfo();
                smartPartInfo.Title = string.Format(ReviewLocalizationManager.Instance.LocalizeString("export progress"));
                smartPartInfo.FormStartPosition = FormStartPosition.CenterParent;
                smartPartInfo.Modal = true;
                smartPartInfo.ControlBox = false;
                smartPartInfo.Height = 75;
                smartPartInfo.Width = 400;
                smartPartInfo.TopMost = true;
                smartPartInfo.Icon = SkinManager.Instance.GetIcon("ApplicationIcon.ico");
                smartPartInfo.FormStartPosition = FormStartPosition.CenterParent;
                smartPartInfo.DockStyle = DockStyle.Fill;
                smartPartInfo.FormBorderStyle = FormBorderStyle.FixedSingle;
                ValidatingExportsView view = null;
                // Each call gets a fresh smart part id, so no id clash blocks a second progress
                // view.
                string viewId = Guid.NewGuid().ToString();
                view = WorkItem.SmartParts.AddNew<ValidatingExportsView>("ValidatingExportsView" + viewId);
                // The later CenterScreen setting overrides both earlier CenterParent settings.
                smartPartInfo.FormStartPosition = FormStartPosition.CenterScreen;
                ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "ShowAutoExportValidationView  - showing..");
                ReviewHelper.Instance.WorkItem.Workspaces["ExtendedModalWindowAutoDispose"].Show(view, smartPartInfo);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "ShowAutoExportValidationView  - Completed");
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Returns true when a binder export view is open or a binder export waits in the pending
        /// list, and can warn the user. It is used to allow only one investigation export at a
        /// time.
        /// </summary>
        private bool CheckIfAnotherExportOfAnInvestigationIsInProcess(bool showMessage)
        {
            bool inPendingExports = IsAnotherExportOfAnInvestigationIsInPendingExports();
            ReviewHelper.Instance.WriteToLog(TraceLevel.Warning, string.Format("IsAnotherExportOfAnInvestigationIsInPendingExports = {0}", inPendingExports));
            bool anotherView = WorkItem.SmartParts.Contains("ExportInvestigationView");
            ReviewHelper.Instance.WriteToLog(TraceLevel.Warning, string.Format("anotherView = {0}", anotherView));
            // The flags above are only logged; the condition reads both sources again.
            if (WorkItem.SmartParts.Contains("ExportInvestigationView") || IsAnotherExportOfAnInvestigationIsInPendingExports())
            {
                if (showMessage)
                {
                    ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("only one investigation export at a time is allowed"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                return true;
            }
            return false;
        }

        private bool IsAnotherExportOfAnInvestigationIsInPendingExports()
        {
            // The nodes are copied to an array first so the scan does not iterate the live
            // collection while another thread changes it.
            NGTreeNode[] nodes = new NGTreeNode[PendingExportsTreeViewService.Nodes.Count];
            PendingExportsTreeViewService.Nodes.CopyTo(nodes, 0);
            foreach (NGTreeNode node in nodes)
            {
                if (node.Tag is ExportInvestigationInfo)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Builds one queue node from the investigation info and the sender's export, and inserts
        /// it into the export queue.
        /// </summary>
        [EventSubscription("InvestigationExportStartRequested", ThreadOption.UserInterface)]
        public void OnInvestigationExportStartRequested(object sender, EventArgs<ExportInvestigationInfo> eArgs)
        {
            try
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "OnInvestigationExportStartRequested");
                NGTreeNode node = TreeBuilderService.GetExportColumnNodes(eArgs.Data, sender as IReviewExport);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "OnInvestigationExportStartRequested item is null = " + (node == null ? "true" : "false"));
                // The null parent and index 0 match the video and POS start handlers, so every
                // kind of export enters the queue the same way.
                ExportQueueManagerService.Insert((NGTreeNode)null, node, 0);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Handles a POS export start on a background thread. Its node goes into the queue the same
        /// way as a video export.
        /// </summary>
        [EventSubscription("ExportPOSStartRequested", ThreadOption.Background)]
        public void OnExportStartRequested(object sender, EventArgs<IExportPOSEntityInfo> eArgs)
        {
            try
            {
                NGTreeNode node = TreeBuilderService.GetExportColumnNodes(eArgs.Data, sender as IReviewExport);
                ExportQueueManagerService.Insert((NGTreeNode)null, node, 0);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Runs on a background thread. The builder and queue services receive the insert from that
        /// thread.
        /// </summary>
        [EventSubscription("ExportStartRequested", ThreadOption.Background)]
        public void OnExportStartRequested(object sender, EventArgs<IExportVideoInfo> eArgs)
        {
            try
            {
                NGTreeNode node = TreeBuilderService.GetExportColumnNodes(eArgs.Data, sender as IReviewExport);
                ExportQueueManagerService.Insert((NGTreeNode)null, node, 0);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Adds a video export to the pending list with its columns built from the info. The
        /// sender's view, if any, is kept with the entry.
        /// </summary>
        [EventSubscription("AddExportToPendingExports", ThreadOption.Background)]
        public void OnAddExportToPendingExports(object sender, EventArgs<IExportVideoInfo> eArgs)
        {
            try
            {
                NGTreeNodeSubItem[] columns = PendingExportsTreeBuilder.GetExportColumnNodes(eArgs.Data, sender as IReviewExport);
                PendingExportsTreeViewService.Insert((NGTreeNode)null, columns, 0, eArgs.Data, sender as IReviewExport);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Passes the new status text to the queue manager. A sender that is not an IReviewExport
        /// is passed on as null.
        /// </summary>
        [EventSubscription("ExportStatusTextChanged", ThreadOption.Background)]
        public void OnExportStatusTextChanged(object sender, EventArgs<string> eArgs)
        {
            ExportQueueManagerService.UpdateText(sender as IReviewExport, eArgs.Data);
        }

        /// <summary>
        /// Exports every open tile that can be exported. Non-player tiles are always kept, and
        /// player tiles are kept only for live or recorded camera content the user may export at
        /// its site.
        /// </summary>
        [CommandHandler("ExportAllTilesCommand")]
        [EventSubscription("ExportAllTiles", ThreadOption.UserInterface)]
        public void OnExportAllTilesCommand(object sender, EventArgs eArgs)
        {
            try
            {
                IWorkSpaceService workSpaceService = WorkItem.Services.Get<IWorkSpaceService>();
                if (workSpaceService == null)
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Unable to get workspace service, can't export!");
                    return;
                }
                List<IWorkspaceTile> exportableTiles = new List<IWorkspaceTile>();
                // Only tiles that report CanBeExported are considered.
                foreach (IWorkspaceTile tile in workSpaceService.GetOpenedTiles<IWorkspaceTile>())
                {
                    if (tile.CanBeExported())
                    {
                        exportableTiles.Add(tile);
                    }
                }
                // Nothing exportable is a quiet no-op; only the log records it.
                if (exportableTiles.Count == 0)
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Warning, "No open tiles detected for export, nothing to export.");
                    return;
                }
                // For example, three open tiles (a camera the user may export, a camera at a site
                // without the privilege, and a receipt tile) give a list of two: the first camera
                // and the receipt tile.
                List<IWorkspaceTile> tilesToExport = new List<IWorkspaceTile>();
                foreach (IWorkspaceTile tile in exportableTiles)
                {
                    IPlayerTile player = tile as IPlayerTile;
                    if (player == null)
                    {
                        tilesToExport.Add(tile);
                    }
                    else if (player.PlayingItem is IReviewLiveMediaContent || player.PlayingItem is IReviewRecordedMediaContent)
                    {
                        IReviewCamera camera = player.PlayingItem.ContentItem as IReviewCamera;
                        // For a player tile with live or recorded content, an item that is not a
                        // camera is skipped.
                        if (camera != null && HasExportPrivilege(camera.SiteID))
                        {
                            tilesToExport.Add(player);
                        }
                    }
                }
                // With auto export the kept tiles become one validated batch. Otherwise each
                // becomes a dialog or a pending entry.
                if (IsAutoExportSupported)
                {
                    HandleMultipleAutoExportRequests(tilesToExport);
                }
                else
                {
                    HandleMultipleExportRequest(tilesToExport);
                }
                // This message is logged on both branches, whichever export path was taken.
                ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "Export all tiles, AutoExportSupported= false, moving all export requests to pending queue.");
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread started by HandleMultipleAutoExportRequests. It turns tiles
        /// into export infos with default settings, then starts validation of one task, or reports
        /// there is nothing to validate.
        /// </summary>
        public void HandleMultipleAutoExportRequestsAsync(List<IWorkspaceTile> openedTiles)
        {
            try
            {
                foreach (IWorkspaceTile tile in openedTiles)
                {
                    IPlayerTile player = tile as IPlayerTile;
                    if (player != null)
                    {
                        // A null result means the recorded range was too long and the user was
                        // told, so the tile is skipped.
                        ExportVideoInfo videoInfo = CreateExportVideoInfoParam(player);
                        if (videoInfo == null)
                        {
                            continue;
                        }
                        // The ExportVideoInfo overload is chosen here at compile time, setting the
                        // file name, duration, live time window and options.
                        AddDefaultExportInformationToExport(videoInfo);
                        // Collection runs on a thread-pool thread through the BeginInvoke below,
                        // so m_AllTasksNeededToBeValidated is a synchronized list shared with the
                        // UI thread.
                        m_AllTasksNeededToBeValidated.Add(videoInfo);
                    }
                    else
                    {
                        EventArgs<IWorkspaceTile, IExportInfo> infoArgs = new EventArgs<IWorkspaceTile, IExportInfo>(tile, null);
                        // Non-player tiles supply their own export info through this topic. A tile
                        // that answers with nothing is skipped without notice.
                        WorkItem.EventTopics["AutoExportTileExportInformationRequested"].Fire(this, infoArgs, WorkItem, PublicationScope.Global);
                        if (infoArgs.Data2 != null)
                        {
                            // This call resolves to the IExportInfo overload because Data2 is
                            // typed IExportInfo. Only destination, options and the server-side
                            // flag are set.
                            AddDefaultExportInformationToExport(infoArgs.Data2);
                            m_AllTasksNeededToBeValidated.Add(infoArgs.Data2);
                        }
                    }
                }
                // Only the first collected task is started on this worker thread. The others are
                // driven from OnExportViewValidationCompleted on the UI thread.
                if (m_AllTasksNeededToBeValidated.Count > 0)
                {
                    // Dequeue removes one collected task from the shared list; the rest wait for
                    // each validation-completed event.
                    IExportInfo exportInfo = m_AllTasksNeededToBeValidated.Dequeue() as IExportInfo;
                    ExportVideoInfo videoInfo = exportInfo as ExportVideoInfo;
                    if (videoInfo != null)
                    {
                        CreateExportViewTask((NGTreeNode)null, videoInfo, true);
                    }
                    else
                    {
                        EventArgs<IExportInfo, IReviewExport> viewArgs = new EventArgs<IExportInfo, IReviewExport>(exportInfo, null);
                        WorkItem.EventTopics["AutoExportTileExportViewRequested"].Fire(this, viewArgs, WorkItem, PublicationScope.Global);
                        if (viewArgs.Data2 != null)
                        {
                            // The view from a subscriber is added with shouldValidate false, so it
                            // counts as validated at once and fires the completion topic that
                            // pulls the next task.
                            CreateExportViewTask((NGTreeNode)null, viewArgs.Data2, exportInfo, false);
                        }
                    }
                }
                else
                {
                    // Firing AllValidationTasksCompleted with an empty message lets the progress
                    // view close when no tile produced a task.
                    WorkItem.EventTopics["AllValidationTasksCompleted"].Fire(this, new EventArgs<string>(string.Empty), WorkItem, PublicationScope.Global);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// The async completion callback. EndInvoke ends the BeginInvoke call started in
        /// HandleMultipleAutoExportRequests; exceptions there are logged.
        /// </summary>
        public void HandleMultipleAutoExportRequestsAsyncCompleted(IAsyncResult res)
        {
            try
            {
                GenericEventHandler<List<IWorkspaceTile>> handler = res.AsyncState as GenericEventHandler<List<IWorkspaceTile>>;
                handler.EndInvoke(res);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Auto-exports a single tile through the same batch path as Export All. The event
        /// arguments must be an EventArgs&lt;IWorkspaceTile&gt;.
        /// </summary>
        [EventSubscription("AutoExportTileRequested", ThreadOption.UserInterface)]
        public void OnAutoExportTileRequested(object sender, EventArgs e)
        {
            EventArgs<IWorkspaceTile> tileArgs = e as EventArgs<IWorkspaceTile>;
            IWorkspaceTile tile = tileArgs.Data;
            List<IWorkspaceTile> tiles = new List<IWorkspaceTile>();
            tiles.Add(tile);
            HandleMultipleAutoExportRequests(tiles);
        }

        /// <summary>
        /// Work on the caller's thread ends with the veto and cap checks and two BeginInvoke calls.
        /// It returns before any export view exists.
        /// </summary>
        private void HandleMultipleAutoExportRequests(List<IWorkspaceTile> allOpenPlayers)
        {
            try
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "HandleMultipleAutoExportRequests started");
                IActionCatalogService actionCatalog = WorkItem.Services.Get<IActionCatalogService>();
                // The action catalog can veto the whole batch before the cap check and before any
                // dialog appears.
                if (!actionCatalog.CanExecute("AutoExportValidationRequested", WorkItem, this, allOpenPlayers))
                {
                    return;
                }
                // The whole batch counts against the cap, so a request that does not fit is
                // refused entirely and none of its tiles are exported.
                if (!CanUserInitiateAdditionalExports(allOpenPlayers.Count, true))
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Info, string.Format("CanUserInitiateAdditionalExports false, current request size={0}", allOpenPlayers.Count));
                    return;
                }
                // The modal progress view is queued to the UI thread before collection starts, so
                // it is already up while tasks are created and validated.
                GenericEventHandler showValidationView = new GenericEventHandler(ShowAutoExportValidationView);
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(showValidationView);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "HandleMultipleAutoExportRequests started");
                GenericEventHandler<List<IWorkspaceTile>> handler = new GenericEventHandler<List<IWorkspaceTile>>(HandleMultipleAutoExportRequestsAsync);
                // The delegate is passed as async state so the completion callback can call
                // EndInvoke on it. That releases the async call, and any exception is logged
                // there.
                handler.BeginInvoke(allOpenPlayers, new AsyncCallback(HandleMultipleAutoExportRequestsAsyncCompleted), handler);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "HandleMultipleAutoExportRequests BeginInvoke");
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Non-auto path: each player tile goes through HandleExportRequest, giving a dialog or a
        /// pending entry. Every other tile is offered to other modules through ExportTileRequested.
        /// </summary>
        private void HandleMultipleExportRequest(List<IWorkspaceTile> tiles)
        {
            try
            {
                foreach (IWorkspaceTile tile in tiles)
                {
                    if (tile is IPlayerTile)
                    {
                        HandleExportRequest(tile as IPlayerTile);
                    }
                    else
                    {
                        // The event carries the tile itself, so subscribers can export tile kinds
                        // this controller cannot build an info for.
                        WorkItem.EventTopics["ExportTileRequested"].Fire(this, new EventArgs<ITile>(tile), WorkItem, PublicationScope.Global);
                    }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Entry point for the Export command and the context-menu ExportEvent topic. It finds the
        /// player and runs the privilege-checked PriviligeExportVideo action, which
        /// StartSingleExport handles.
        /// </summary>
        [CommandHandler("Export")]
        [EventSubscription("ExportEvent", ThreadOption.UserInterface)]
        public void OnExportCommand(object sender, EventArgs eArgs)
        {
            IPlayer player;
            EventArgs<ITile> tileArgs = eArgs as EventArgs<ITile>;
            if (tileArgs != null)
            {
                player = tileArgs.Data as IPlayerTile;
            }
            else
            {
                // Toolbar clicks and the timeline command pass arguments that are not
                // EventArgs<ITile>, so the selected tile is used.
                player = GetSelectedPlayer();
            }
            // A player with content goes through the privilege-checked action. Anything else is
            // handed to other modules through ExportTileRequested.
            if (player != null && player.PlayingItem != null && player.PlayingItem.ContentItem != null)
            {
                string siteID = player.PlayingItem.ContentItem.SiteID;
                // The content item's site is passed so the action catalog can check the privilege
                // at that site before StartSingleExport runs.
                ActionCatalogService.Execute("PriviligeExportVideo", WorkItem, siteID, player);
                return;
            }
            WorkItem.EventTopics["ExportTileRequested"].Fire(this, eArgs, WorkItem, PublicationScope.Global);
        }

        /// <summary>
        /// The action target is the player from OnExportCommand. The siteID parameter is not read.
        /// </summary>
        [Action("PriviligeExportVideo")]
        public void StartSingleExport(object siteID, object target)
        {
            try
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "Starting single export, creating export info.");
                List<IWorkspaceTile> tiles = new List<IWorkspaceTile>();
                // A target that is not an IPlayerTile is added as null.
                tiles.Add(target as IPlayerTile);
                if (IsAutoExportSupported)
                {
                    HandleMultipleAutoExportRequests(tiles);
                }
                else
                {
                    HandleMultipleExportRequest(tiles);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Turns one player into a dialog, when the pending queue is off, or a pending entry, when
        /// it is on. It is always run on the UI thread.
        /// </summary>
        private void HandleExportRequest(IPlayer player)
        {
            // Re-posting to the UI thread is needed because this is reached from background-thread
            // subscriptions and the view and tree calls touch controls.
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<IPlayer> handler = new GenericEventHandler<IPlayer>(HandleExportRequest);
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(handler, new object[] { player });
                return;
            }
            ExportMediaView view = null;
            ExportVideoInfo info = CreateExportVideoInfoParam(player);
            // With the pending queue off, a dialog opens at once. With it on, the request is only
            // added to the pending list and nothing exports until the user starts it.
            if (!ExportPandingQueueEnabled && info != null)
            {
                // The dialog is modeless, titled with the camera name and created in the
                // auto-dispose modal workspace.
                ExtendedWindowSmartPartInfo smartPartInfo = CreateExportViewSmartPart(info);
                view = CreateExportView(info, smartPartInfo);
                WorkItem.Workspaces["ExtendedModalWindowAutoDispose"].Show(view, smartPartInfo);
                return;
            }
            // A null info means the 24-hour limit was exceeded and the user has already been told.
            if (info != null)
            {
                AddDefaultExportInformationToExport(info);
                NGTreeNodeSubItem[] columns = PendingExportsTreeBuilder.GetExportColumnNodes((IExportVideoInfo)info, (IReviewExport)null);
                PendingExportsTreeViewService.Insert((NGTreeNode)null, columns, 0, info, null);
            }
        }

        /// <summary>
        /// Sets the investigation export's HTML file name from the site's current time, the
        /// destination from the accepted folder, and options from preferences. Server-side export
        /// is always off.
        /// </summary>
        private void AddDefaultExportInformationToExport(ExportInvestigationInfo info)
        {
            // This assumes the info carries an investigation. Its site's system time is converted
            // to local time before formatting.
            DateTime siteTime = ReviewHelper.Instance.DateTimeManager.ToLocalTime(SitesService.GetSiteSystemTime(info.Investigation.SiteID));
            string time = siteTime.ToLongTimeString();
            string date = ReviewHelper.Instance.DateTimeManager.ToLongDateString(siteTime);
            // Commas and colons are stripped because colons cannot appear in Windows file names.
            // For example, a date of "Monday, May 5 2014" at 10:15:30 and a name "Case1" give
            // "Monday May 5 2014 10.15.30 Case1.html".
            info.FileName = string.Format("{0} {1} {2}.html", date.Replace(",", ""), time.Replace(":", "."), info.FileName);
            // The folder is used as stored; unlike the video and general overloads, it is not
            // upper-cased here.
            string destination = m_ExportFolderPreference;
            info.Destination = destination;
            info.ReviewExportOptions = GetExportReviewExportOptionFromPreferences();
            info.ServerSideExport = false;
        }

        /// <summary>
        /// Builds export flags from the automatic-export preferences. It also writes the shared
        /// ServerSideExport state when automatic export is on.
        /// </summary>
        private ReviewExportOptions GetExportReviewExportOptionFromPreferences()
        {
            // For example, with the first type, codec installation On, autorun Off and site name
            // On, the result is IncludeCodecs and IncludeSiteName. With the generic type it is
            // StandardAvi, and the codec and autorun items are not read.
            ReviewExportOptions options = ReviewExportOptions.None;
            // The stored type is compared with the localized text of the option. Under a
            // localization that changes it, a stored "Syravex AVI" would read as standard AVI.
            if (PropertyService["Automatic export type"] == ReviewLocalizationManager.Instance.LocalizeString("Syravex AVI"))
            {
                if (PropertyService["Automatic export codec installation"] == "On")
                {
                    options |= ReviewExportOptions.IncludeCodecs;
                }
                if (PropertyService["Automatic export autorun functionality"] == "On")
                {
                    options |= ReviewExportOptions.AutoRun;
                }
            }
            else
            {
                options |= ReviewExportOptions.StandardAvi;
            }
            // The site-name flag is read for both types.
            if (PropertyService["Automatic export site name"] == "On")
            {
                options |= ReviewExportOptions.IncludeSiteName;
            }
            // When automatic export is off, the offline-review flag comes from the user's last
            // manual choice, not from the preference.
            if (PropertyService["Automatic export enabled"] == "On")
            {
                if (PropertyService["Automatic export Review Offline"] == "On")
                {
                    options |= ReviewExportOptions.ReviewOffline;
                }
                if (PropertyService["Automatic Server Side Export"] == "On")
                {
                    // The shared ServerSideExport state is only updated when another module has
                    // already created the key; it is never created here.
                    if (ReviewHelper.Instance.WorkItem.State["ServerSideExport"] != null)
                    {
                        ReviewHelper.Instance.WorkItem.State["ServerSideExport"] = true;
                    }
                }
                else if (ReviewHelper.Instance.WorkItem.State["ServerSideExport"] != null)
                {
                    ReviewHelper.Instance.WorkItem.State["ServerSideExport"] = false;
                }
            }
            else
            {
                bool isReviewExportLastChecked = ReviewHelper.Instance.Settings.GetBoolean("IsReviewExportLastChecked");
                if (isReviewExportLastChecked)
                {
                    options |= ReviewExportOptions.ReviewOffline;
                }
            }
            return options;
        }

        /// <summary>
        /// Fills a video export with the upper-cased folder, a file name built from the prefix,
        /// camera and site time, the preferred duration and options, and the server-side flag. For
        /// live video it also sets the start and end.
        /// </summary>
        private void AddDefaultExportInformationToExport(ExportVideoInfo info)
        {
            string destination = m_ExportFolderPreference;
            // Upper-casing keeps the destination in the same form the folder handler stores.
            destination = destination.ToUpper();
            // Read by display text; the default is "Export_", and the prefix handler refuses empty
            // or unsafe values.
            string prefix = PropertyService["Automatic export default file name prefix"];
            string fileName = null;
            // Preset exports put the preset name ahead of the camera name so each preset's file
            // stays apart.
            if (info.DigitalPreset == null)
            {
                // The seventh argument repeats the camera name but the format uses only five
                // slots, so it is ignored. The seven-character Guid fragment keeps names from
                // colliding when several tiles export in the same second.
                fileName = string.Format("{0}_{1}_{2}{3} {4}",
                    prefix,
                    info.Camera.Name,
                    ReviewHelper.Instance.DateTimeManager.ToLongDateString(SitesService.GetSiteSystemTime(info.Camera.SiteID)).Replace(",", ""),
                    ReviewHelper.Instance.DateTimeManager.ToLongTimeString(SitesService.GetSiteSystemTime(info.Camera.SiteID)).Replace(":", ""),
                    Guid.NewGuid().ToString().Substring(0, 7),
                    info.Camera.Name);
            }
            else
            {
                // With a preset the format has six slots, so the seventh argument is again
                // ignored. For example, prefix "Export_", preset "Door" and camera "Lobby" give
                // "Export_Door_Lobby_" followed by the date, time and Guid fragment.
                fileName = string.Format("{0}_{1}_{2}_{3}{4} {5}",
                    prefix,
                    info.DigitalPreset.Name,
                    info.Camera.Name,
                    ReviewHelper.Instance.DateTimeManager.ToLongDateString(SitesService.GetSiteSystemTime(info.Camera.SiteID)).Replace(",", ""),
                    ReviewHelper.Instance.DateTimeManager.ToLongTimeString(SitesService.GetSiteSystemTime(info.Camera.SiteID)).Replace(":", ""),
                    Guid.NewGuid().ToString().Substring(0, 7),
                    info.Camera.Name);
            }
            // int.Parse throws if the stored value is not numeric. The preference handler only
            // allows whole numbers from 1 to 1440, but a value stored elsewhere is not checked
            // here.
            int minutesToExport = int.Parse(PropertyService["Default previous minutes to export"]);
            // For recorded video, the duration is stored but the start and end dates from the
            // player markers are kept.
            info.ExportDurationInMinutes = minutesToExport;
            info.ReviewExportOptions = GetExportReviewExportOptionFromPreferences();
            info.Destination = destination;
            info.FileName = fileName;
            // True only when automatic export is on and the server-side preference exists and
            // reads "On".
            info.ServerSideExport = GetDefaultServerSidePreference();
            // Live exports cover the most recent window ending at the site's current time. With 5
            // minutes and a site time of 12:00, the range is 11:55 to 12:00.
            if (info.CameraMode == ContentType.Live)
            {
                info.EndDate = SitesService.GetSiteSystemTime(info.Camera.SiteID);
                info.StartDate = info.EndDate.AddMinutes(Convert.ToDouble(-1 * minutesToExport));
            }
        }

        /// <summary>
        /// For exports that are neither video nor investigation. Only destination, options and the
        /// server-side flag are set; file name and duration are left to the info's owner.
        /// </summary>
        private void AddDefaultExportInformationToExport(IExportInfo info)
        {
            string destination = m_ExportFolderPreference;
            destination = destination.ToUpper();
            info.ReviewExportOptions = GetExportReviewExportOptionFromPreferences();
            info.Destination = destination;
            info.ServerSideExport = GetDefaultServerSidePreference();
        }

        private bool GetDefaultServerSidePreference()
        {
            // Contains is checked because the server-side preference is registered by another
            // module and may not exist.
            if (PropertyService["Automatic export enabled"] == "On" && PropertyService.Contains("Automatic Server Side Export") && PropertyService["Automatic Server Side Export"] == "On")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Logs each stage. It returns null when the window info is null or the view could not be
        /// created.
        /// </summary>
        private ExportMediaView CreateExportView(ExportVideoInfo info, ExtendedWindowSmartPartInfo sm)
        {
            ExportMediaView view = null;
            ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "Info Created, creating export view.");
            if (sm != null)
            {
                view = CraeteExportView(info, sm);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "View Created.");
            }
            else
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "SM was NOT craeted Created.");
            }
            if (view == null)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "View was NOT craeted Created. Can't export");
            }
            return view;
        }

        /// <summary>
        /// Creates an export media view with a fresh ViewGuid and announces it through
        /// ExportDialogOpened. It does not show the view; callers show it normally or hidden.
        /// </summary>
        public ExportMediaView CraeteExportView(ExportVideoInfo info, ExtendedWindowSmartPartInfo sm)
        {
            ExportMediaView view = null;
            try
            {
                // The Guid is stored on the info so the smart part id, the workspace registration
                // and the ExportDialogOpened event all use the same value.
                info.ViewGuid = Guid.NewGuid().ToString();
                view = WorkItem.SmartParts.AddNew<ExportMediaView>("ExportMediaView" + info.ViewGuid);
                view.ExportVideoInfoParam = info;
                view.RegisterWorkspace(info.ViewGuid);
                sm.FormStartPosition = FormStartPosition.CenterScreen;
                // Any failure above is caught and logged, and the caller gets whatever view was
                // created so far, possibly null.
                WorkItem.EventTopics["ExportDialogOpened"].Fire(this, new EventArgs<string>(info.ViewGuid), WorkItem, PublicationScope.Global);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
            return view;
        }

        /// <summary>
        /// Copies the info into the view's controls and sets it to close when the export ends. It
        /// stores the destination as the last export directory.
        /// </summary>
        private void SetViewExportInfo(ExportVideoInfo info, ExportMediaView view)
        {
            view.TextBoxExportFolder.Text = info.Destination;
            view.TextBoxFileName.Text = info.FileName;
            // NumericUpDown throws when Value is outside its Minimum and Maximum, so the duration
            // must fit the view's control range.
            view.NumericUpDownExportMinutes.Value = info.ExportDurationInMinutes;
            view.IsAutoCloseExport = true;
            bool standardAvi = (info.ReviewExportOptions & ReviewExportOptions.StandardAvi) == ReviewExportOptions.StandardAvi;
            view.ExportStandardAvi = standardAvi;
            // With standard AVI the codec and autorun boxes are cleared, whatever flags the info
            // holds.
            if (standardAvi)
            {
                view.ExportAutoRunSelected = false;
                view.ExportCodecsSelected = false;
            }
            else
            {
                view.ExportSyravexAvi = true;
                view.ExportAutoRunSelected = (info.ReviewExportOptions & ReviewExportOptions.AutoRun) == ReviewExportOptions.AutoRun;
                view.ExportCodecsSelected = (info.ReviewExportOptions & ReviewExportOptions.IncludeCodecs) == ReviewExportOptions.IncludeCodecs;
            }
            view.ExportIncludeSiteNameSelected = (info.ReviewExportOptions & ReviewExportOptions.IncludeSiteName) == ReviewExportOptions.IncludeSiteName;
            view.ExportReviewSelected = (info.ReviewExportOptions & ReviewExportOptions.ReviewOffline) == ReviewExportOptions.ReviewOffline;
            // AddPreferencesValues uses this directory as the default automatic-export folder the
            // next time the item is registered.
            ReviewHelper.Instance.Settings.SetString("LastExportDirectory", info.Destination);
        }

        /// <summary>
        /// Creates and shows the pending-media view with a fresh id, firing topics before and after
        /// the show. It returns null if anything throws.
        /// </summary>
        public ExportPendingMediaView CreateAndShowExportPendingMediaView(ExtendedWindowSmartPartInfo sm)
        {
            ExportPendingMediaView view = null;
            try
            {
                string viewId = Guid.NewGuid().ToString();
                view = WorkItem.SmartParts.AddNew<ExportPendingMediaView>("ExportPendingMediaView" + viewId);
                view.RegisterWorkspace();
                sm.FormStartPosition = FormStartPosition.CenterScreen;
                // Fired before Show so subscribers can prepare while the view is not yet
                // displayed.
                WorkItem.EventTopics["BeforeExportPendingDialogOpened"].Fire(this, EventArgs.Empty, WorkItem, PublicationScope.Global);
                ReviewHelper.Instance.WorkItem.Workspaces["ExtendedModalWindowAutoDispose"].Show(view, sm);
                WorkItem.EventTopics["ExportPendingDialogOpened"].Fire(this, new EventArgs<string>(viewId), WorkItem, PublicationScope.Global);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
            return view;
        }

        /// <summary>
        /// Builds the modeless window settings for a video export. It returns null if building
        /// fails, for example when the info has no camera.
        /// </summary>
        public ExtendedWindowSmartPartInfo CreateExportViewSmartPart(ExportVideoInfo info)
        {
            try
            {
                ExtendedWindowSmartPartInfo smartPartInfo = new ExtendedWindowSmartPartInfo();
                // The camera name is appended directly to the localized text, with no separator.
                smartPartInfo.Title = string.Format(ReviewLocalizationManager.Instance.LocalizeString("Export Media") + info.Camera.Name);
                smartPartInfo.FormStartPosition = FormStartPosition.CenterParent;
                smartPartInfo.Modal = false;
                smartPartInfo = CreateExtendedWindowSmartPartInfo(smartPartInfo);
                return smartPartInfo;
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Creates the one binder export view, using the fixed smart part id
        /// "ExportInvestigationView". If one already exists it warns and returns null.
        /// </summary>
        private ExportInvestigationView CreateInvestigationBinderExportView(ExportInvestigationInfo info, ExtendedWindowSmartPartInfo sm)
        {
            if (WorkItem.SmartParts.Contains("ExportInvestigationView"))
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("only one investigation export at a time is allowed"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return null;
            }
            // The fixed id is what CheckIfAnotherExportOfAnInvestigationIsInProcess looks for, so
            // it enforces one binder export view at a time.
            ExportInvestigationView view = WorkItem.SmartParts.AddNew<ExportInvestigationView>("ExportInvestigationView");
            view.ExportInvestigationInfoParam = info;
            WorkItem.EventTopics["InvestigationExportDialogOpened"].Fire(this, new EventArgs(), WorkItem, PublicationScope.Global);
            return view;
        }

        /// <summary>
        /// Creates a binder export info for the current investigation and builds a file name from
        /// the investigation's name with the listed characters removed. With no current
        /// investigation, FileName is left unset.
        /// </summary>
        private ExportInvestigationInfo CreateExportInfoForInvestigation()
        {
            ExportInvestigationInfo info = new ExportInvestigationInfo();
            IReviewInvestigation investigation = WorkItem.RootWorkItem.State["CurrentInvestigation"] as IReviewInvestigation;
            info.Investigation = investigation;
            if (investigation != null)
            {
                char[] invalidChars = new char[] { '[', '#', '.', '@', '/', '\\', ':', '*', '<', '>', '|', '"', ']', '$', '!', '%', '^', '&', '`', '~' };
                // For example, "[Case #12]" is trimmed to "Case #12" and the loop then removes
                // '#', giving "Case 12".
                info.FileName = investigation.Name.Trim(invalidChars);
                foreach (char invalidChar in invalidChars)
                {
                    info.FileName = info.FileName.Replace(invalidChar.ToString(), "");
                }
            }
            return info;
        }

        private ExportVideoInfo CreateExportVideoInfoParam(IPlayer player)
        {
            ExportVideoInfo info = new ExportVideoInfo();
            // The play mode decides below whether the export range comes from the markers.
            info.CameraMode = player.PlayMode;
            if (info.CameraMode == ContentType.Recorded)
            {
                // An export marker set to DateTime.MinValue means unset, so the playback marker is
                // used instead.
                info.StartDate = player.StartExportMarker != DateTime.MinValue ? player.StartExportMarker : player.StartMarker;
                info.EndDate = player.EndExportMarker != DateTime.MinValue ? player.EndExportMarker : player.EndMarker;
            }
            // This applies only to recorded mode; in live mode both dates are still default, so
            // the difference is zero. For example, markers from 08:00 to 08:30 the next day span
            // 24.5 hours and are refused.
            if (info.EndDate - info.StartDate > TimeSpan.FromHours(ExportConstant.MAX_HOURS_TO_EXPORT))
            {
                string cameraName = ((IReviewCamera)player.PlayingItem.ContentItem).Name;
                string message = ReviewLocalizationManager.Instance.LocalizeString("time duration for exported video query can not exceed") + " " + ExportConstant.MAX_HOURS_TO_EXPORT.ToString() + " " + ReviewLocalizationManager.Instance.LocalizeString("Hours");
                ExtendedMessageBox.ShowMessage(cameraName + ": " + message, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return null;
            }
            // A content item that is not a camera leaves Camera null. Callers that read the camera
            // name then depend on it being set.
            IReviewCamera camera = player.PlayingItem.ContentItem as IReviewCamera;
            info.Camera = camera;
            if (info.Camera != null && camera != null)
            {
                info.Camera.HasAudioAssociated = camera.HasAudioAssociated;
            }
            IReviewLiveMediaContent liveContent = player.PlayingItem as IReviewLiveMediaContent;
            IReviewRecordedMediaContent recordedContent = player.PlayingItem as IReviewRecordedMediaContent;
            // The preset from live or recorded content is stored.
            // AddDefaultExportInformationToExport uses it to choose the longer file-name format.
            if (liveContent != null)
            {
                info.DigitalPreset = liveContent.DigitalPreset;
            }
            if (recordedContent != null)
            {
                info.DigitalPreset = recordedContent.DigitalPreset;
            }
            // The digital PTZ position is copied only when the player has one, so otherwise the
            // info keeps its default.
            if (player.DigitalPtzPosition != null)
            {
                info.DigitalPosition = player.DigitalPtzPosition;
            }
            return info;
        }

        /// <summary>
        /// Returns the workspace's selected tile as a player, or null when the service is missing
        /// or the tile is not a player.
        /// </summary>
        private IPlayer GetSelectedPlayer()
        {
            IWorkSpaceService workSpaceService = WorkItem.Services.Get<IWorkSpaceService>();
            if (workSpaceService != null)
            {
                return workSpaceService.SelectedTile as IPlayer;
            }
            return null;
        }

        /// <summary>
        /// Applies the shared export window style, 530 by 315, fixed border, no control box and
        /// topmost, to the given object and returns it. Callers that want CenterScreen set it
        /// afterwards.
        /// </summary>
        private ExtendedWindowSmartPartInfo CreateExtendedWindowSmartPartInfo(ExtendedWindowSmartPartInfo sm)
        {
            sm.ControlBox = false;
            sm.Height = 315;
            sm.Width = 530;
            sm.TopMost = true;
            sm.Icon = SkinManager.Instance.GetIcon("ApplicationIcon.ico");
            sm.FormStartPosition = FormStartPosition.CenterParent;
            sm.DockStyle = DockStyle.Fill;
            sm.FormBorderStyle = FormBorderStyle.FixedSingle;
            return sm;
        }

        /// <summary>
        /// The composite UI fills this through the setter when the controller is built, so
        /// HasExportPrivilege can use the field without a lookup.
        /// </summary>
        [Microsoft.Practices.CompositeUI.ServiceDependency()]
        public Syravex.Video.Modules.Infrastructure.Interface.Services.IAuthorizationManagerService AuthorizationManagerService
        {
            get
            {
                return m_AuthorizationManagerService;
            }
            set
            {
                m_AuthorizationManagerService = value;
            }
        }

        /// <summary>
        /// Removes one pending entry chosen by the user. Errors are logged only.
        /// </summary>
        [EventSubscription("RemovePendingExport", ThreadOption.UserInterface)]
        public void OnRemovePendingExport(object sender, EventArgs<NGTreeNode> eArgs)
        {
            try
            {
                PendingExportsTreeViewService.Remove(eArgs.Data);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Asks for confirmation only when entries exist; an empty list gets no prompt.
        /// </summary>
        [EventSubscription("ClearAllPendingExports", ThreadOption.UserInterface)]
        public void OnClearAllPendingExports(object sender, EventArgs eArgs)
        {
            try
            {
                if (PendingExportsTreeViewService.Nodes.Count > 0)
                {
                    DialogResult result = ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("are you sure you want to clear all exports?"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (result == DialogResult.Yes)
                    {
                        PendingExportsTreeViewService.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Opens the modal pending-media view only when the pending list has entries.
        /// </summary>
        [EventSubscription("StartAllPendingExports", ThreadOption.UserInterface)]
        public void OnStartAllPendingExports(object sender, EventArgs eArgs)
        {
            try
            {
                if (PendingExportsTreeViewService.Nodes.Count > 0)
                {
                    ExtendedWindowSmartPartInfo smartPartInfo = new ExtendedWindowSmartPartInfo();
                    smartPartInfo.Title = string.Format(ReviewLocalizationManager.Instance.LocalizeString("Export Pending Media"));
                    smartPartInfo.AccessibiltyName = "ExportPendingMedia";
                    smartPartInfo.FormStartPosition = FormStartPosition.CenterParent;
                    smartPartInfo.Modal = true;
                    smartPartInfo = CreateExtendedWindowSmartPartInfo(smartPartInfo);
                    CreateAndShowExportPendingMediaView(smartPartInfo);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Drives the validation chain. Each success pulls the next waiting task, the end of the
        /// chain starts the exports, and any error message abandons the batch and shows the error.
        /// </summary>
        [EventSubscription("ExportViewValidationCompleted", ThreadOption.UserInterface)]
        public void OnExportViewValidationCompleted(object sender, EventArgs<string> eArgs)
        {
            try
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Info, string.Format("Validating, message:{0}", eArgs.Data));
                // An empty message means the view that fired passed validation; any text is the
                // error to show.
                if (string.IsNullOrEmpty(eArgs.Data))
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Info, string.Format("Validating, views left to validate:{0}", m_AllTasksNeededToBeValidated.Count));
                    // More tasks are waiting, so the next one is validated. Each completed
                    // validation pulls exactly one more, which forms a chain until the list is
                    // empty.
                    if (m_AllTasksNeededToBeValidated.Count > 0)
                    {
                        object task = m_AllTasksNeededToBeValidated.Dequeue();
                        CreateExportViewTask(task, true);
                    }
                    else
                    {
                        ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "Validating, Starting export");
                        // Exports start only after every task has validated, so one failure can
                        // cancel the whole batch before anything begins.
                        if (m_ValidatedExportTasks.Count > 0)
                        {
                            ReviewHelper.Instance.WriteToLog(TraceLevel.Info, string.Format("Validating, Starting export tasks: {0}", m_ValidatedExportTasks.Count));
                            // Subscribers can close the progress view here.
                            // StartExportOnAllValidTasks fires the same topic again once it runs.
                            WorkItem.EventTopics["AllValidationTasksCompleted"].Fire(this, eArgs, WorkItem, PublicationScope.Global);
                            StartExportOnAllValidTasks();
                        }
                    }
                }
                else
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "Validating, Failed Validation moving back to pending if needed");
                    // The extended error must be read before HandleExportTasksValidationFailed
                    // empties m_ValidatedExportTasks, because it looks at the last validated
                    // entry.
                    string extendedError = GetExtendedErrorInformaiton();
                    HandleExportTasksValidationFailed();
                    if (string.IsNullOrEmpty(extendedError))
                    {
                        ExtendedMessageBox.ShowMessage(eArgs.Data, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    else
                    {
                        extendedError = string.Format("{0} \n {1}", eArgs.Data, extendedError);
                        ExtendedMessageBox.ShowMessage(extendedError, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    // Listeners receive the error text in the event, while the success paths send
                    // an empty string.
                    WorkItem.EventTopics["AllValidationTasksCompleted"].Fire(this, eArgs, WorkItem, PublicationScope.Global);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                // On an unexpected error both lists are dropped without reinserting pending nodes,
                // so those tasks are lost from the pending list.
                m_AllTasksNeededToBeValidated.Clear();
                m_ValidatedExportTasks.Clear();
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Export failed"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Adds the pending id of the export that failed validation to the error message, when
        /// there is one. Returns an empty string otherwise or on error.
        /// </summary>
        private string GetExtendedErrorInformaiton()
        {
            string errorInformation = string.Empty;
            try
            {
                if (m_ValidatedExportTasks.Count > 0)
                {
                    // The last validated entry is the view that just failed, since each task is
                    // added to m_ValidatedExportTasks before its validation runs.
                    KeyValuePair<IReviewExport, NGTreeNode> lastTask = m_ValidatedExportTasks[m_ValidatedExportTasks.Count - 1];
                    // Only in pending-queue mode without auto export do tasks carry pending nodes
                    // whose first column can be shown.
                    if (lastTask.Value != null && ExportPandingQueueEnabled && !IsAutoExportSupported)
                    {
                        // Column 0 of the pending node is read as the pending export id shown to
                        // the user.
                        errorInformation = string.Format("{0} {1}", ReviewLocalizationManager.Instance.LocalizeString("The error occurred in pending export id:"), lastTask.Value[0].Text);
                    }
                }
                return errorInformation;
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                return errorInformation;
            }
        }

        /// <summary>
        /// Abandons the whole batch. Pending nodes go back into the pending list where applicable,
        /// every hidden view is closed, and both lists end up empty.
        /// </summary>
        private void HandleExportTasksValidationFailed()
        {
            try
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "HandleExportTasksValidationFailed - adding  m_AllTasksNeededToBeValidated to pending queue");
                ReviewHelper.Instance.WriteToLog(TraceLevel.Info, string.Format("HandleExportTasksValidationFailed - m_AllTasksNeededToBeValidated count:{0}", m_AllTasksNeededToBeValidated.Count));
                while (m_AllTasksNeededToBeValidated.Count > 0)
                {
                    object task = m_AllTasksNeededToBeValidated.Dequeue();
                    // Unvalidated video or investigation infos from auto export have no pending
                    // node and are simply dropped. Only tree nodes return to the pending list.
                    if (task is NGTreeNode && ExportPandingQueueEnabled && !IsAutoExportSupported)
                    {
                        PendingExportsTreeViewService.Insert((NGTreeNode)null, task as NGTreeNode, 0);
                    }
                }
                ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "HandleExportTasksValidationFailed - adding  m_VlidatedExportTasks to pending queue");
                ReviewHelper.Instance.WriteToLog(TraceLevel.Info, string.Format("HandleExportTasksValidationFailed - m_VlidatedExportTasks count:{0}", m_ValidatedExportTasks.Count));
                while (m_ValidatedExportTasks.Count > 0)
                {
                    KeyValuePair<IReviewExport, NGTreeNode> validatedTask = m_ValidatedExportTasks.Dequeue();
                    if (validatedTask.Value != null && ExportPandingQueueEnabled && !IsAutoExportSupported)
                    {
                        PendingExportsTreeViewService.Insert((NGTreeNode)null, validatedTask.Value, 0);
                    }
                    // Every hidden view opened for validation is closed and disposed, including
                    // ones that passed, because the whole batch is abandoned.
                    CloseExportView(validatedTask);
                }
                ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "HandleExportTasksValidationFailed -completed");
                m_AllTasksNeededToBeValidated.Clear();
                m_ValidatedExportTasks.Clear();
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
            finally
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "HandleExportTasksValidationFailed -enavling buttons");
            }
        }

        /// <summary>
        /// Starts the next validated export each time one reports its main export has started,
        /// continuing the sequence begun by StartExportOnAllValidTasks.
        /// </summary>
        [EventSubscription("ExportViewStartMainExportCompleted", ThreadOption.UserInterface)]
        public void OnExportViewStartMainExportCompleted(object sender, EventArgs eArgs)
        {
            try
            {
                // This decrement pairs with the count set in StartExportOnAllValidTasks. An extra
                // completion event from outside a batch would push the counter below zero and
                // shrink the cap check's total.
                m_NumerOfExportsPendingToStart--;
                if (m_ValidatedExportTasks.Count > 0)
                {
                    KeyValuePair<IReviewExport, NGTreeNode> task = m_ValidatedExportTasks.Dequeue();
                    // Auto export and pending export start the same view type through different
                    // entry points, and that choice is made per task at start time using the
                    // current preference.
                    if (IsAutoExportSupported)
                    {
                        if (task.Key is ExportMediaView)
                        {
                            ((ExportMediaView)task.Key).StartAutoExport();
                        }
                        else if (task.Key is ExportInvestigationView)
                        {
                            ((ExportInvestigationView)task.Key).StartExport();
                        }
                        else if (task.Key != null)
                        {
                            task.Key.StartExport();
                        }
                    }
                    else if (task.Key is ExportMediaView)
                    {
                        ((ExportMediaView)task.Key).StartPendingExport();
                    }
                    else if (task.Key is ExportInvestigationView)
                    {
                        ((ExportInvestigationView)task.Key).StartExport();
                    }
                    else if (task.Key != null)
                    {
                        task.Key.StartExport();
                    }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Starts the first validated export on the UI thread and resets the start counter for the
        /// batch.
        /// </summary>
        private void StartExportOnAllValidTasks()
        {
            // BeginInvoke defers the start until after the current validation-completed handler
            // has returned, and runs it on the UI thread.
            ReviewHelper.Instance.UISyncContextControl.BeginInvoke(new GenericEventHandler(() =>
            {
                try
                {
                    // The counter is set to the full validated count before the first task is
                    // dequeued. OnExportViewStartMainExportCompleted then decrements once per
                    // started export, so the counter falls back to 0 when the last one reports.
                    m_NumerOfExportsPendingToStart = m_ValidatedExportTasks.Count;
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "StartExportOnAllValidTasks");
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Info, string.Format("StartExportOnAllValidTasks m_NumerOfExportsPendingToStart: {0}", m_NumerOfExportsPendingToStart));
                    WorkItem.EventTopics["AllValidationTasksCompleted"].Fire(this, new EventArgs<string>(string.Empty), WorkItem, PublicationScope.Global);
                    // Only the first export starts here. Each later one is started from
                    // OnExportViewStartMainExportCompleted when the previous reports its main
                    // export started, so exports start in sequence.
                    if (m_ValidatedExportTasks.Count > 0)
                    {
                        KeyValuePair<IReviewExport, NGTreeNode> task = m_ValidatedExportTasks.Dequeue();
                        if (IsAutoExportSupported)
                        {
                            if (task.Key is ExportMediaView)
                            {
                                ((ExportMediaView)task.Key).StartAutoExport();
                            }
                            else if (task.Key is ExportInvestigationView)
                            {
                                ((ExportInvestigationView)task.Key).StartExport();
                            }
                            else
                            {
                                task.Key.StartExport();
                            }
                        }
                        else if (task.Key is ExportMediaView)
                        {
                            ((ExportMediaView)task.Key).StartPendingExport();
                        }
                        else if (task.Key is ExportInvestigationView)
                        {
                            ((ExportInvestigationView)task.Key).StartExport();
                        }
                        else
                        {
                            task.Key.StartExport();
                        }
                    }
                }
                catch (Exception ex)
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                }
            }));
        }

        /// <summary>
        /// Closes a hidden export view through its presenter and disposes it, on the UI thread.
        /// Views of other IReviewExport types are left as they are.
        /// </summary>
        private void CloseExportView(KeyValuePair<IReviewExport, NGTreeNode> item)
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<KeyValuePair<IReviewExport, NGTreeNode>> handler = new GenericEventHandler<KeyValuePair<IReviewExport, NGTreeNode>>(CloseExportView);
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(handler, new object[] { item });
                return;
            }
            // Each view is closed through its presenter before Dispose, so the presenter's close
            // logic runs on a view that still exists.
            if (item.Key is ExportMediaView)
            {
                ((ExportMediaView)item.Key).Presenter.CloseExportMediaView();
                ((ExportMediaView)item.Key).Dispose();
                return;
            }
            if (item.Key is ExportInvestigationView)
            {
                ((ExportInvestigationView)item.Key).Presenter.CloseView();
                ((ExportInvestigationView)item.Key).Dispose();
            }
        }

        /// <summary>
        /// This dispatches a queued task by its runtime type. Tree nodes come from the pending
        /// list, and info objects come from auto export, which has no pending node.
        /// </summary>
        private void CreateExportViewTask(object taskToCreate, bool shouldValidate)
        {
            try
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "ValidateTask started object");
                // The concrete info types are tested before the general IExportInfo branch, so
                // each takes its own overload and defaults.
                if (taskToCreate is NGTreeNode)
                {
                    CreateExportViewTask(taskToCreate as NGTreeNode, shouldValidate);
                }
                else if (taskToCreate is ExportVideoInfo)
                {
                    CreateExportViewTask((NGTreeNode)null, taskToCreate as ExportVideoInfo, shouldValidate);
                }
                else if (taskToCreate is ExportInvestigationInfo)
                {
                    CreateExportViewTask((NGTreeNode)null, taskToCreate as ExportInvestigationInfo, shouldValidate);
                }
                else if (taskToCreate is IExportInfo)
                {
                    // Other export kinds cannot build their view here. A subscriber to this topic
                    // fills Data2; if none does, the task is silently dropped.
                    EventArgs<IExportInfo, IReviewExport> viewArgs = new EventArgs<IExportInfo, IReviewExport>(taskToCreate as IExportInfo, null);
                    WorkItem.EventTopics["AutoExportTileExportViewRequested"].Fire(this, viewArgs, WorkItem, PublicationScope.Global);
                    if (viewArgs.Data2 != null)
                    {
                        // Views for these export kinds are passed with shouldValidate false, so
                        // they count as validated straight away.
                        CreateExportViewTask((NGTreeNode)null, viewArgs.Data2, taskToCreate as IExportInfo, false);
                    }
                }
                else
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "A task that is not Node and IExportVideoInfo - Invalid!!!");
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Rebuilds the export view for a pending node from its Tag. For other export kinds it uses
        /// the ready view in TagObject, and the node is kept with the view for a possible return to
        /// the pending list.
        /// </summary>
        private void CreateExportViewTask(NGTreeNode pendingNode, bool shouldValidate)
        {
            try
            {
                ExportVideoInfo mediaExportInfo = null;
                ExportInvestigationInfo investigationExportInfo = null;
                ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "ValidateTask started NGTreeNode");
                // The pending node's Tag holds the export info and, for other export kinds,
                // TagObject holds a ready view.
                mediaExportInfo = pendingNode.Tag is ExportVideoInfo ? pendingNode.Tag as ExportVideoInfo : null;
                investigationExportInfo = pendingNode.Tag is ExportInvestigationInfo ? pendingNode.Tag as ExportInvestigationInfo : null;
                if (mediaExportInfo != null)
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "ValidateTask mediaExportInfo");
                    CreateExportViewTask(pendingNode, mediaExportInfo, shouldValidate);
                }
                else if (investigationExportInfo != null)
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "ValidateTask investigationExport");
                    CreateExportViewTask(pendingNode, investigationExportInfo, shouldValidate);
                }
                else
                {
                    IExportInfo exportInfo = pendingNode.Tag as IExportInfo;
                    // The topic is fired before TagObject is checked, so it is raised even when no
                    // view is found and the node is dropped.
                    WorkItem.EventTopics["GeneralExportDialogOpened"].Fire(this, new EventArgs<IExportInfo>(exportInfo), WorkItem, PublicationScope.Global);
                    IReviewExport view = pendingNode.TagObject as IReviewExport;
                    if (view != null)
                    {
                        CreateExportViewTask(pendingNode, view, exportInfo, shouldValidate);
                    }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Shows a ready view hidden, records it with its node, then either validates it or reports
        /// success at once. It is always run on the UI thread.
        /// </summary>
        private void CreateExportViewTask(NGTreeNode node, IReviewExport view, IExportInfo info, bool shouldValidate)
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<NGTreeNode, IReviewExport, IExportInfo, bool> handler = new GenericEventHandler<NGTreeNode, IReviewExport, IExportInfo, bool>(CreateExportViewTask);
                // Invoke, not BeginInvoke, is used so the view is registered in
                // m_ValidatedExportTasks before the calling background thread goes on to the next
                // task.
                ReviewHelper.Instance.UISyncContextControl.Invoke(handler, new object[] { node, view, info, shouldValidate });
                return;
            }
            // The title comes from the info's ExportTitle. The view is hidden twice and shown
            // through ShowHidden, so it can validate without appearing.
            ExtendedWindowSmartPartInfo smartPartInfo = CreateExportViewSmartPartFrmInfo(info);
            ExtendedWindowWorkSpace workspace = WorkItem.Workspaces["ExtendedModalWindowAutoDispose"] as ExtendedWindowWorkSpace;
            ((Control)view).Visible = false;
            view.SetViewVisibility(false);
            workspace.ShowHidden(view, smartPartInfo);
            // The task is recorded before validation starts, because validation may finish
            // synchronously and fire ExportViewValidationCompleted, which reads this list.
            m_ValidatedExportTasks.Add(new KeyValuePair<IReviewExport, NGTreeNode>(view, node));
            if (shouldValidate)
            {
                view.ValidateExport();
                return;
            }
            // Callers that skip validation still fire the completion topic so the validation chain
            // moves on to the next task.
            WorkItem.EventTopics["ExportViewValidationCompleted"].Fire(view, new EventArgs<string>(string.Empty), WorkItem, PublicationScope.Global);
        }

        private ExtendedWindowSmartPartInfo CreateExportViewSmartPartFrmInfo(IExportInfo info)
        {
            try
            {
                ExtendedWindowSmartPartInfo smartPartInfo = new ExtendedWindowSmartPartInfo();
                // string.Format with no arguments throws if the title contains braces. The catch
                // then returns null, which later makes showing the view fail.
                smartPartInfo.Title = string.Format(info.ExportTitle);
                smartPartInfo = CreateExtendedWindowSmartPartInfo(smartPartInfo);
                smartPartInfo.FormStartPosition = FormStartPosition.CenterScreen;
                smartPartInfo.Modal = false;
                return smartPartInfo;
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Builds a media export view from the info, fills its controls, shows it hidden and
        /// records it before validating. Calls from a worker thread are marshalled with Invoke.
        /// </summary>
        private void CreateExportViewTask(NGTreeNode task, ExportVideoInfo mediaExportInfo, bool shouldValidate)
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<NGTreeNode, ExportVideoInfo, bool> handler = new GenericEventHandler<NGTreeNode, ExportVideoInfo, bool>(CreateExportViewTask);
                ReviewHelper.Instance.UISyncContextControl.Invoke(handler, new object[] { task, mediaExportInfo, shouldValidate });
                return;
            }
            // The window settings and view come from the same helpers the direct dialog uses, so
            // hidden and visible exports are set up alike.
            ExtendedWindowSmartPartInfo smartPartInfo = CreateExportViewSmartPart(mediaExportInfo);
            ExportMediaView view = CraeteExportView(mediaExportInfo, smartPartInfo);
            SetViewExportInfo(mediaExportInfo, view);
            ExtendedWindowWorkSpace workspace = WorkItem.Workspaces["ExtendedModalWindowAutoDispose"] as ExtendedWindowWorkSpace;
            view.Visible = false;
            view.SetViewVisibility(false);
            workspace.ShowHidden(view, smartPartInfo);
            // The order matters as above: the entry must exist before ValidateExport can raise
            // completion.
            m_ValidatedExportTasks.Add(new KeyValuePair<IReviewExport, NGTreeNode>(view, task));
            if (shouldValidate)
            {
                view.ValidateExport();
                return;
            }
            WorkItem.EventTopics["ExportViewValidationCompleted"].Fire(view, new EventArgs<string>(string.Empty), WorkItem, PublicationScope.Global);
        }

        /// <summary>
        /// The investigation version of the hidden-view task: it builds the binder view, fills it,
        /// shows it hidden, records it and validates it. Any failure is only logged.
        /// </summary>
        private void CreateExportViewTask(NGTreeNode pendingNode, ExportInvestigationInfo exportInvestigationInfo, bool shouldValidate)
        {
            try
            {
                if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
                {
                    GenericEventHandler<NGTreeNode, ExportInvestigationInfo, bool> handler = new GenericEventHandler<NGTreeNode, ExportInvestigationInfo, bool>(CreateExportViewTask);
                    ReviewHelper.Instance.UISyncContextControl.Invoke(handler, new object[] { pendingNode, exportInvestigationInfo, shouldValidate });
                }
                else
                {
                    ExtendedWindowSmartPartInfo smartPartInfo = new ExtendedWindowSmartPartInfo();
                    smartPartInfo.Title = ReviewLocalizationManager.Instance.LocalizeString("Investigation Management Binder Export");
                    smartPartInfo.Modal = false;
                    smartPartInfo = CreateExtendedWindowSmartPartInfo(smartPartInfo);
                    ExportInvestigationView view = CreateInvestigationBinderExportView(exportInvestigationInfo, smartPartInfo);
                    // If another investigation view already exists,
                    // CreateInvestigationBinderExportView returns null. The calls that follow then
                    // throw, and the catch below only logs it.
                    SetViewExportInfo(exportInvestigationInfo, view);
                    ExtendedWindowWorkSpace workspace = WorkItem.Workspaces["ExtendedModalWindowAutoDispose"] as ExtendedWindowWorkSpace;
                    InitializeInvestigationView(view, smartPartInfo, workspace);
                    // The investigation view is recorded before validation, for the same reason as
                    // the video path.
                    m_ValidatedExportTasks.Add(new KeyValuePair<IReviewExport, NGTreeNode>(view, pendingNode));
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "CreateAndValidateExportInvestigationView ValidateExport");
                    if (shouldValidate)
                    {
                        view.ValidateExport();
                    }
                    else
                    {
                        WorkItem.EventTopics["ExportViewValidationCompleted"].Fire(view, new EventArgs<string>(string.Empty), WorkItem, PublicationScope.Global);
                    }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Hides the binder view and shows it in the workspace without displaying it. A failure is
        /// logged, and the caller still records and validates the view.
        /// </summary>
        private void InitializeInvestigationView(ExportInvestigationView view, ExtendedWindowSmartPartInfo sm, ExtendedWindowWorkSpace woekSpace)
        {
            try
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "CreateAndValidateExportInvestigationView started");
                view.SetViewVisibility(false);
                woekSpace.ShowHidden(view, sm);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Moves as many approved pending exports as the cap allows into the validation chain. It
        /// applies the user's summary destination and options to each, then starts validating the
        /// first.
        /// </summary>
        public void ValidateAllExportsFromPenddingStateToExport(IExportPendingQueueSummaryInfo summaryInfo)
        {
            try
            {
                // Counts are taken before any node moves, so the room computed below reflects the
                // state when the request began.
                int validatedExportTasksCount = m_ValidatedExportTasks.Count;
                int allTasksNeededToBeValidatedCount = m_AllTasksNeededToBeValidated.Count;
                int numerOfExportsPendingToStart = m_NumerOfExportsPendingToStart;
                IActionCatalogService actionCatalog = WorkItem.Services.Get<IActionCatalogService>();
                IPendingExportsTreeViewService pendingExportsService = WorkItem.Services.Get<IPendingExportsTreeViewService>();
                List<IExportInfo> pendingExports = pendingExportsService.GetPendingExports();
                // If the action catalog vetoes the list, PendingExportValidationFailed is fired
                // and nothing moves.
                if (!actionCatalog.CanExecute("PendingExportValidationRequested", WorkItem, pendingExports, summaryInfo))
                {
                    WorkItem.EventTopics["PendingExportValidationFailed"].Fire(this, EventArgs.Empty, WorkItem, PublicationScope.Global);
                    return;
                }
                // For example, with a cap of 16, 10 queued and 2 pending to start, there is room
                // for 4. With 6 approved pending exports the warning is shown, 4 move and 2 stay.
                int pendingExportsCount = pendingExports.Count;
                int maxNumberOfExportsInExportsQueue = ReviewHelper.Instance.Settings.GetInt("MaxNumberOfExportsInExportsQueue", 16);
                int queueExportsCount = ExportQueueManagerService.Nodes.Count;
                string message = ReviewLocalizationManager.Instance.LocalizeString("The maximum number of simultaneous exports in the exports queue is 16, the remaining exports will remain in the pending exports.".Replace("16", maxNumberOfExportsInExportsQueue.ToString()));
                // This total leaves out the pending exports themselves; they are the ones being
                // moved, and the free room is worked out against the cap below.
                int totalExportsCount = queueExportsCount + validatedExportTasksCount + allTasksNeededToBeValidatedCount + numerOfExportsPendingToStart;
                ReviewHelper.Instance.WriteToLog(TraceLevel.Info, string.Format("Current number of pending exports: {0}, queue exports: {1}, maxNumberOfExportsInExportsQueue: {2},\r\n                validatedExportTasksCount: {3}, allTasksNeededToBeValidatedCount: {4}, numerOfExportsPendingToStart:{5}, totalExportsCount:{6}",
                    pendingExportsCount, queueExportsCount, maxNumberOfExportsInExportsQueue, validatedExportTasksCount, allTasksNeededToBeValidatedCount, numerOfExportsPendingToStart, totalExportsCount));
                // The warning only informs the user. The loop below still moves as many as fit,
                // and the rest stay in the pending list.
                if (pendingExportsCount > maxNumberOfExportsInExportsQueue - totalExportsCount)
                {
                    ExtendedMessageBox.ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                // This can be zero or negative when the queue is already full. The loop then moves
                // nothing, and any tasks already queued for validation are still driven below.
                int exportsToMove = maxNumberOfExportsInExportsQueue - totalExportsCount;
                ReviewHelper.Instance.WriteToLog(TraceLevel.Info, string.Format("Number of exports that can be moved into export queue: {0}", exportsToMove));
                // Walking backwards from the end of the id-sorted list moves the highest-sorted
                // nodes first. Sorting is undone afterwards so the user's view order comes back.
                PendingExportsTreeViewService.SortById();
                int movedCount = 0;
                int nodeIndex = PendingExportsTreeViewService.Nodes.Count;
                // Nodes whose tag is not in the list the action catalog approved are skipped but
                // left in place, so only approved exports move.
                while (movedCount < exportsToMove && nodeIndex > 0)
                {
                    NGTreeNode node = PendingExportsTreeViewService.Nodes[nodeIndex - 1];
                    // IExportInfo tags are compared by list membership, so a node with a
                    // non-IExportInfo tag is always skipped.
                    if (!pendingExports.Contains(node.Tag as IExportInfo))
                    {
                        nodeIndex--;
                    }
                    else
                    {
                        // Video and investigation infos are updated through their overloads. Other
                        // kinds get the summary's destination and options directly.
                        if (node.Tag is ExportInvestigationInfo)
                        {
                            UpdateExportInfoFromSummery(node.Tag as ExportInvestigationInfo, summaryInfo);
                        }
                        else if (node.Tag is ExportVideoInfo)
                        {
                            UpdateExportInfoFromSummery(node.Tag as ExportVideoInfo, summaryInfo);
                        }
                        else
                        {
                            IExportInfo exportInfo = node.Tag as IExportInfo;
                            exportInfo.Destination = summaryInfo.DestinationFolder;
                            exportInfo.ReviewExportOptions = summaryInfo.ExportOptions;
                        }
                        // The node itself, not its info, is queued, so that on a validation
                        // failure it can be put back into the pending list unchanged.
                        m_AllTasksNeededToBeValidated.Add(node);
                        // The node leaves the pending list before validation. On failure,
                        // HandleExportTasksValidationFailed reinserts it only in pending-queue
                        // mode without auto export.
                        PendingExportsTreeViewService.Remove(node);
                        nodeIndex--;
                        movedCount++;
                    }
                }
                PendingExportsTreeViewService.RestoreSort();
                // Only the first task is started here. The rest are pulled one at a time as each
                // view reports ExportViewValidationCompleted, so validations run one after another
                // and never in parallel.
                if (m_AllTasksNeededToBeValidated.Count > 0)
                {
                    object task = m_AllTasksNeededToBeValidated.Dequeue();
                    CreateExportViewTask(task, true);
                }
                else
                {
                    // With nothing to validate, listeners are still told that validation is over
                    // so any waiting UI can close.
                    WorkItem.EventTopics["AllValidationTasksCompleted"].Fire(this, new EventArgs<string>(string.Empty), WorkItem, PublicationScope.Global);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Internal entry point for moving pending exports into the queue. Errors are logged only.
        /// </summary>
        internal void AddPendingTasksToExportQueue(IExportPendingQueueSummaryInfo data)
        {
            try
            {
                ValidateAllExportsFromPenddingStateToExport(data);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Only destination and options are replaced; the file name set when the entry was created
        /// is kept.
        /// </summary>
        private void UpdateExportInfoFromSummery(ExportInvestigationInfo info, IExportPendingQueueSummaryInfo iExportPendingQueueSummaryInfo)
        {
            info.Destination = iExportPendingQueueSummaryInfo.DestinationFolder;
            info.ReviewExportOptions = iExportPendingQueueSummaryInfo.ExportOptions;
        }

        /// <summary>
        /// Copies the binder info into the view's controls, sets it to close automatically and
        /// stores the destination as the last export directory.
        /// </summary>
        private void SetViewExportInfo(ExportInvestigationInfo info, ExportInvestigationView view)
        {
            view.TextBoxExportFolder.Text = info.Destination;
            view.TextBoxFileName.Text = info.FileName;
            view.ExportInvestigationInfoParam = info;
            view.IsAutoCloseExport = true;
            view.ExportAutoRunSelected = (info.ReviewExportOptions & ReviewExportOptions.AutoRun) == ReviewExportOptions.AutoRun;
            view.ExportCodecsSelected = (info.ReviewExportOptions & ReviewExportOptions.IncludeCodecs) == ReviewExportOptions.IncludeCodecs;
            view.ExportIncludeSiteNameSelected = (info.ReviewExportOptions & ReviewExportOptions.IncludeSiteName) == ReviewExportOptions.IncludeSiteName;
            view.ExportStandardAvi = (info.ReviewExportOptions & ReviewExportOptions.StandardAvi) == ReviewExportOptions.StandardAvi;
            ReviewHelper.Instance.Settings.SetString("LastExportDirectory", info.Destination);
        }

        /// <summary>
        /// The video form of the summary update: destination and options are replaced, and file
        /// name, duration and dates are kept.
        /// </summary>
        private void UpdateExportInfoFromSummery(ExportVideoInfo exportInfo, IExportPendingQueueSummaryInfo iExportPendingQueueSummaryInfo)
        {
            exportInfo.Destination = iExportPendingQueueSummaryInfo.DestinationFolder;
            exportInfo.ReviewExportOptions = iExportPendingQueueSummaryInfo.ExportOptions;
        }

        /// <summary>
        /// Prompts before shutdown when exports are queued or, in pending mode, waiting. A No
        /// answer cancels closing.
        /// </summary>
        [EventSubscription("ApplicationClosing", ThreadOption.UserInterface)]
        public void OnApplicationClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Another handler may already have cancelled closing; then no second prompt is
                // shown.
                if (e.Cancel)
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Warning, "Export, OnApplicationClosing, closing canceled, before - investigation save is in process");
                    return;
                }
                // Without parentheses, && binds tighter than ||, so the pending list is consulted
                // only when the pending queue feature is on.
                if (ExportQueueManagerService.Nodes.Count != 0 || ExportPandingQueueEnabled && PendingExportsTreeViewService.Nodes.Count != 0)
                {
                    // Yes leaves closing as it is. No cancels it and tells other modules the
                    // prompt was cancelled.
                    DialogResult result = MessageBox.Show(ReviewLocalizationManager.Instance.LocalizeString("Some Export are still running, are you sure that you would like to close Review?"), ReviewLocalizationManager.Instance.LocalizeString("Nextiva Review"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (result == DialogResult.No)
                    {
                        e.Cancel = true;
                        WorkItem.EventTopics["OnApplicationPromptCanceled"].Fire(this, null, WorkItem, PublicationScope.Global);
                    }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Reports whether the queue, or in pending mode the pending list, holds an export for the
        /// given site. A positive answer is logged at error level.
        /// </summary>
        internal bool IsExportInProgressForSite(string siteID)
        {
            // The same precedence applies: the pending list counts only when the feature is on.
            if (ExportQueueManagerService.IsExportInProgressForSite(siteID) || ExportPandingQueueEnabled && PendingExportsTreeViewService.IsExportInProgressForSite(siteID))
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, string.Format("IsExportInProgressForSite export is in progress ofr site:{0}", siteID));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reports whether any export is queued or, in pending mode, pending. An exception while
        /// checking is logged and gives false.
        /// </summary>
        internal bool IsExportInProgress()
        {
            try
            {
                if (ExportQueueManagerService.IsExportInProgress() || ExportPandingQueueEnabled && PendingExportsTreeViewService.IsExportInProgress())
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "IsExportInProgress export is in progress");
                    return true;
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
            return false;
        }
    }
}
