/*
 * Declares string constants used as view identifiers, grouped under comment headings. Each value
 * equals its constant name except the tracking tab entry. No two values are equal under
 * case-sensitive comparison. As const fields, the values are compiled into each calling assembly,
 * so changing one needs those callers rebuilt.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.Constants
{
    /// <summary>
    /// Smart parts (views) identifiers, which are used to identify
    /// smart parts here, and in the resources files.
    /// </summary>
    public class SmartPartsNames
    {
        //Media Download View
        public const string ExportMediaView = "ExportMediaView";
        /// <summary>
        /// The entries in this group are distinguished only by their leading words, since all four
        /// end in the same suffix.
        /// </summary>
        public const string ExportPendingMediaView = "ExportPendingMediaView";
        public const string ValidatingExportsView = "ValidatingExportsView";
        public const string ExportInvestigationView = "ExportInvestigationView";

        //Get Admin Details Lib
        public const string GetAdminDetailsView = "GetAdminDetailsView";
        //Message Host Lib
        public const string LogOffNotificationView = "LogOffNotificationView";

        // Keyboards Library
        public const string AddNewKeyboardView = "AddNewKeyboardView";
        /// <summary>
        /// Configure and delete follow the add entry, forming the three keyboard keys.
        /// </summary>
        public const string ConfigureKeyboardView = "ConfigureKeyboardView";
        public const string DeleteKeyboardView = "DeleteKeyboardView";

        // Investigation Library
        public const string InvestigationPaneView = "InvestigationPaneView";
        /// <summary>
        /// This is the largest block. Names such as InvestigationPaneView and
        /// InvestigationViewPaneView differ by a single word, so check the exact constant when
        /// wiring a view.
        /// </summary>
        public const string InvestigationViewPaneView = "InvestigationViewPaneView";
        public const string InvestigationSearchView = "InvestigationSearchView";
        public const string InvestigationSearchResultsView = "InvestigationSearchResultsView";
        public const string InvestigationSearchPaneView = "InvestigationSearchPaneView";
        public const string InvestigationDetailsView = "InvestigationDetailsView";
        public const string InvestigationSitesTreeView = "InvestigationSitesTreeView";
        public const string InvestigationSearchResultTopTreeView = "InvestigationSearchResultTopTreeView";
        public const string InvestigationSearchResultBottomTreeView = "InvestigationSearchResultBottomTreeView";
        public const string InvestigationsTreeView = "InvestigationsTreeView";
        public const string InvestigationModeSelectorView = "InvestigationModeSelectorView";
        public const string InvestigationMediaUnavailableView = "InvestigationMediaUnavailableView";
        /// <summary>
        /// From here several entries lack the Investigation prefix of the lines above but still
        /// belong to this group's heading.
        /// </summary>
        public const string RevisionHistoryView = "RevisionHistoryView";
        public const string AddInvestigationView = "AddInvestigationView";
        public const string InvestigationAddCommentView = "InvestigationAddCommentView";
        public const string VideoAttachmentView = "VideoAttachmentView";
        public const string AlarmAttachmentView = "AlarmAttachmentView";
        public const string FileAttachmentView = "FileAttachmentView";
        public const string ImageAttachmentView = "ImageAttachmentView";
        public const string AddAttachmentView = "AddAttachmentView";
        public const string AddCurrentlyOpenVideosView = "AddCurrentlyOpenVideosView";
        public const string ExistingInvestigationAttachmentView = "ExistingInvestigationAttachmentView";
        public const string ReceiptAttachmentView = "ReceiptAttachmentView";
        public const string AddNewInvestigationView = "AddNewInvestigationView";
        public const string InvestigationTreePaneView = "InvestigationTreePaneView";
        public const string InvestigationNavigationBar = "InvestigationNavigationBar";

        //Guard tours
        public const string SelectGuardTourView = "SelectGuardTourView";
        /// <summary>
        /// The two tour keys differ only by the leading verb and the plural.
        /// </summary>
        public const string GuardToursView = "GuardToursView";

        // Live Library
        public const string LiveTabView = "LiveTabView";

        // Recorded Library
        public const string RecordedTabView = "RecordedTabView";
        /// <summary>
        /// Unlike its neighbours, this value does not end in the View suffix.
        /// </summary>
        public const string RecordedQueryTime = "RecordedQueryTime";
        public const string RecordedTreeView = "RecordedTreeView";

        /// <summary>
        /// These four follow the recorded block, separated only by a blank line and without a
        /// heading of their own.
        /// </summary>
        public const string SearchBookmarkView = "SearchBookmarkView";
        public const string AlarmSearchView = "AlarmSearchView";
        public const string AlarmTreeSearchView = "AlarmTreeSearchView";
        public const string AddBookmarkView = "AddBookmarkView";

        // WorkSpaces Library
        public const string CreateNewLayout = "CreateNewLayout";
        /// <summary>
        /// Manage, delete and save share the WorkSpace stem; the create entry above uses a
        /// different stem.
        /// </summary>
        public const string ManageWorkSpaceView = "ManageWorkSpaceView";
        public const string DeleteWorkSpaceView = "DeleteWorkSpaceView";
        public const string SaveWorkSpaceView = "SaveWorkSpaceView";

        //Shell Library
        public const string DayLightSavingDialogView = "DayLightSavingDialogView";
        /// <summary>
        /// The shell entries mix suffixes: most end in View, and the first also includes Dialog
        /// before it.
        /// </summary>
        public const string MediaDownloadView = "MediaDownloadView";
        public const string AboutView = "AboutView";
        public const string EULAView = "EULAView";
        public const string ReviewVideoAuthenticationView = "ReviewVideoAuthenticationView";
        public const string TearOffView = "TearOffView";

        /// <summary>
        /// The second of these two adds only the Investigation prefix to the first; the designation
        /// entries after them sit in the same unlabelled block.
        /// </summary>
        public const string ServerSideExportCheckBoxView = "ServerSideExportCheckBoxView";
        public const string InvestigationServerSideExportCheckBoxView = "InvestigationServerSideExportCheckBoxView";
        public const string DesignationTabView = "DesignationTabView";
        public const string DesignationPaneView = "DesignationPaneView";

        // Tracking Library
        public const string TrackingPaneView = "TrackingPaneView";
        /// <summary>
        /// Its value has a capital A in the middle, so it does not equal the constant name. Under
        /// case-sensitive comparison only this constant's exact value matches, so pass the constant
        /// rather than retyping the name.
        /// </summary>
        public const string TrackingTabView = "TrackingTAbView";
        public const string TrackingTreeView = "TrackingTreeView";
        public const string TrackingDetailsView = "TrackingDetailsView";

        //Exported Media
        public const string ExportedMediaTabView = "ExportedMediaTabView";
        /// <summary>
        /// Both exported media keys share one stem and differ only in the final word before View.
        /// </summary>
        public const string ExportedMediaPaneView = "ExportedMediaPaneView";

    }
}
