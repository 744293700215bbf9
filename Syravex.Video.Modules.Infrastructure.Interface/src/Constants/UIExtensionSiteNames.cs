/*
 * Holds string names for the application's menus, menu headers, tool strips, status areas and
 * context menus as compile-time constants, so code names a field instead of repeating a literal.
 * There is no state and no call order. Each value is copied into referencing assemblies when they
 * are built, so changing one means rebuilding them.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.Constants
{
    /// <summary>
    /// This is a plain, non-partial class, so all of its names are in this one declaration. Its
    /// const fields are implicitly static.
    /// </summary>
    public class UIExtensionSiteNames
    {
        #region Main View Items

        public const string MainMenu = "MainMenu";

        public const string MainToolbar = "MainToolbar";

        public const string MainStatus = "MainStatus";

        public const string LeftStatus = "LeftStatus";

        public const string ToolBarStrip = "ToolBarStrip";

        /// <summary>
        /// The value repeats the member name letter for letter, so literal matches must use this
        /// exact text.
        /// </summary>
        public const string LeayoutOptionsMenuHeader = "LeayoutOptionsMenuHeader";

        public const string ToolsConfigurationMenuHeader = "ToolsConfigurationMenuHeader";

        public const string FileMenuHeader = "FileMenuHeader";

        public const string ViewMenuHeader = "ViewMenuHeader";

        public const string WorkSpacesMenuHeader = "WorkSpacesMenuHeader";

        public const string AlarmToolBarStrip = "AlarmToolBarStrip";

        public const string AlarmConnectToSiteToolBarStrip = "AlarmConnectToSiteToolBarStrip";

        public const string LiveToolBarStrip = "LiveToolBarStrip";

        public const string RecordedToolBarStrip = "RecordedToolBarStrip";

        public const string POSToolBarStrip = "POSToolBarStrip";

        public const string AddSiteMenuHeader = "AddSiteMenuHeader";

        public const string RemoveSiteMenuHeader = "RemoveSiteMenuHeader";

        public const string RemoveAllSitesMenuHeader = "RemoveAllSitesMenuHeader";

        public const string RefreshSiteMenuHeader = "RefreshSiteMenuHeader";

        /// <summary>
        /// TopMainWorkSpace is unrelated by string to the MainMenu, MainToolbar and MainStatus
        /// values.
        /// </summary>
        public const string TopMainWorkSpace = "TopMainWorkSpace";

        public const string StatesBarStrip = "StatesBarStrip";

        public const string TileTopBar = "TileTopBar";

        public const string TileTopBarChild = "TileTopBarChild";

        /// <summary>
        /// The four investigation tool bar values differ in their middle words but all start with
        /// "Investigation".
        /// </summary>
        public const string InvestigationBinderToolBar = "InvestigationBinderToolBar";

        public const string InvestigationBinderViewAttachmentToolBar = "InvestigationBinderViewAttachmentToolBar";

        public const string InvestigationConnectToSiteToolBar = "InvestigationConnectToSiteToolBar";

        public const string InvestigationBinderSearchAttachmentToolBar = "InvestigationBinderSearchAttachmentToolBar";

        public const string NewBinderMenuHeader = "NewBinderMenuHeader";

        public const string SaveBinderMenuHeader = "SaveBinderMenuHeader";

        public const string AddAttachmentMenuHeader = "AddAttachmentMenuHeader";

        public const string DeleteAttachmentMenuHeader = "DeleteAttachmentMenuHeader";

        public const string BurnBinderMenuHeader = "BurnBinderMenuHeader";

        public const string DeleteBinderMenuHeader = "DeleteBinderMenuHeader";

        public const string RevisionMenuHeader = "RevisionMenuHeader";

        public const string InvestigationFilterMenu = "InvestigationFilterMenu";

        public const string InvestigationFilterMenuHeader = "InvestigationFilterMenuHeader";

        /// <summary>
        /// From here, several values are spaced words rather than identifier-style text. The member
        /// ExportAll holds "Export All", and "Export" is a prefix of it.
        /// </summary>
        public const string Export = "Export";

        public const string ExportAll = "Export All";

        public const string QuickQuery = "Quick Query";

        public const string ImageToolKit = "Image ToolKit";

        public const string DigitalPTZ = "Digital PTZ";

        /// <summary>
        /// The member is BookMark but the value is "Bookmark", so under case-sensitive comparison
        /// only the value's casing counts.
        /// </summary>
        public const string BookMark = "Bookmark";

        /// <summary>
        /// The member MenuTools holds just "Tools".
        /// </summary>
        public const string MenuTools = "Tools";

        public const string SetFrameAdvance = "Set Frame Advance";

        public const string PTZ = "PTZ";

        public const string HelpMenuHeader = "HelpMenuHeader";
        public const string ContextMenuTile = "ContextMenuTile";
        public const string MonitorsThumbnailContext = "MonitorsThumbnailContext";


        public const string LayoutManagement = "Layout Management";

        public const string CustomLayouts = "Custom Layouts";

        public const string AlarmSearchTreeBar = "AlarmSearchTreeBar";

        public const string TrackingToolBar = "TrackingToolBar";

        /// <summary>
        /// Stop, resume and object lost are three tracking menu header values.
        /// </summary>
        public const string StopTrackingMenuHeader = "StopTrackingMenuHeader";
        public const string ResumeTrackingMenuHeader = "ResumeTrackingMenuHeader";
        public const string ObjectLostMenuHeader = "ObjectLostMenuHeader";
        public const string OutputRelays = "OutputRelays";
        #endregion
    }
}
