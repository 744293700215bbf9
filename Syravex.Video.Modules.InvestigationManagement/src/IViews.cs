/*
 * Declares the view contracts that the investigation module's presenters use. They cover a search
 * form with site-tree, user and date filters, dialogs for attaching investigations, alarms,
 * videos, images, files and receipts, and revision-history, missing-media, new-investigation and
 * open-videos lists. A set of pane interfaces declares no members at all. Several contracts hand
 * out raw WinForms or CAB controls instead of values, so whoever holds the view can attach
 * handlers to those controls or fill them directly.
 */
using System;
using Microsoft.Practices.CompositeUI.WinForms;
using System.Windows.Forms;
using System.Collections.Generic;

using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Constants;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Infrastructure.UI.Controls.NGDropDownTree;
using Syravex.Video.Modules.InvestigationManagement.UIEntities;

namespace Syravex.Video.Modules.InvestigationManagement
{
    #region IInvestigationSearchView
    /// <summary>
    /// Title, keyword, description, selected user, checked sites and a date choice together
    /// describe a search. Every filter value is read-only here, so the view owns the input and
    /// consumers only pull it.
    /// </summary>
    public interface IInvestigationSearchView
    {
        string Description { get; }
        string InvestigationTitle { get; }
        string InvestigationKeyword { get; }
        void AllowSiteSelection(bool allow);
        void FillSitesTree(NGTreeNode[] value);
        List<NGTreeNode> GetCheckedSites();
        string SelectedUser { get; }
        /// <summary>
        /// This property is set-only: the view receives the user list to display, but nothing can
        /// read it back through this interface. The chosen user comes out only as the SelectedUser
        /// string.
        /// </summary>
        List<IReviewUserData> Users { set; }

        NGTree Tree { get; }
        /// <summary>
        /// Five flags report the date choice, and the interface does not tie them to each other.
        /// StartTime and EndTime below supply the actual bounds.
        /// </summary>
        bool LastDaySelected { get; }
        bool LastWeekSelected { get; }
        bool LastMonthSelected { get; }
        bool SpecifyDateSelected { get; }
        bool NoDateSelected { get; }
        bool RootsOnly { get; }
        /// <summary>
        /// SiteTime is the only time value a consumer can write; StartTime and EndTime are
        /// read-only.
        /// </summary>
        DateTime SiteTime { get; set; }
        DateTime StartTime { get; }
        DateTime EndTime { get; }
        /// <summary>
        /// Removal takes a string, while addition takes whole nodes. A site therefore leaves the
        /// tree by a text key but enters it as prepared NGTreeNode objects.
        /// </summary>
        void RemoveSiteFromTree(string value);
        void AddSitesToTree(NGTreeNode[] value);
    }
    #endregion IInvestigationSearchView

    #region IInvestigationAttachmentView
    public interface IInvestigationAttachmentView
    {
        void ClearData();
        /// <summary>
        /// Both methods take lists, so several investigations are added or removed in one call.
        /// </summary>
        void AddInvestigationsToList(IList<IReviewInvestigation> investigations);
        void RemoveInvestigationsFromList(IList<IReviewInvestigation> investigations);
    }
    #endregion IInvestigationAttachmentView

    #region IInvestigationAddCommentView
    public interface IInvestigationAddCommentView
    {
        void InitView(bool readOnly, bool sensitive, bool enabled);
    }
    #endregion IInvestigationAddCommentView

    #region IAlarmAttachmentView
    public interface IAlarmAttachmentView
    {    
        /// <summary>
        /// The CheckBox, CheckedListBox and button themselves are exposed, so a consumer subscribes
        /// to their events and reads the checked items directly rather than through wrapper
        /// methods.
        /// </summary>
        CheckBox SelectAllAlarms { get; }        
        CheckedListBox AlarmsList { get; }
        Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton CancelButton { get; }
        void ShowChklist(bool show);
        void ShowLoadingAlarmsLabel(bool show);
        void InitControlTimes(DateTime localServerTime);
    }
    #endregion IAlarmAttachmentView

    #region IVideoAttachmentView
    public interface IVideoAttachmentView
    {
        void initControlTimes(DateTime localServerTime);
        /// <summary>
        /// Nodes are filled under a given parent, so the videos tree can be built one level at a
        /// time.
        /// </summary>
        void FillVideosTree(NGTreeNode parentNode, NGTreeNode[] nodes);
        XPButton CancelButton { get; }
        XPButton FinishButton { get; }
        XPButton AddButton { get; }
        NGDropDownTree ResourceTree { get; }
        void ReplaceVideoTreeNode(NGTreeNode node, NGTreeNode replaceNode);
        /// <summary>
        /// The flag says whether a loading placeholder is added along with the node.
        /// ReplaceVideoTreeNode above swaps one node for another.
        /// </summary>
        void AddVideoNode(NGTreeNode node, bool addLoadingNode);
        void ShowLoadingLabel(bool show);
        void ClearSelectedCameras();
    }
    #endregion IVideoAttachmentView

    #region IImageAttachmentView
    public interface IImageAttachmentView
    {
        void FocusOnTitle();
        Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton FinishButton { get; }
        void ClearData();
    }
    #endregion IImageAttachmentView

    #region IFileAttachmentView

    public interface IFileAttachmentView
    {
        void FocusOnAttachment();
        void FocusOnFileName();
        void FocusOnTitle();
        void ClearData();
        Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton FinishButton { get; }
    }
    #endregion IFileAttachmentView

    #region IReceiptAttachmentView

    public interface IReceiptAttachmentView
    {
        void AddReceiptsToList(List<IReviewReceipt> receipts);
    }
    #endregion IReceiptAttachmentView

    #region IAddAttachmentView

    public interface IAddAttachmentView
    {
        /// <summary>
        /// A DeckWorkspace shows one smart part at a time, so different attachment detail views can
        /// take turns in this single area.
        /// </summary>
        DeckWorkspace DetailsWorskpace { get; }
        GroupBox GroupBoxWorkspace { get; }
        void SetSize();
    }
    #endregion IAddAttachmentView

    #region IRevisionHistoryView
    public interface IRevisionHistoryView
    {
        /// <summary>
        /// The ListView itself is exposed, so the consumer fills its items directly;
        /// ShowLoadingLabel toggles the waiting indicator.
        /// </summary>
        ListView HistoryListView { get; }
        void ShowLoadingLabel(bool show);
    }
    #endregion IRevisionHistoryView

    #region IInvestigationMediaUnavailableView
    public interface IInvestigationMediaUnavailableView
    {
        ListView MissingMediaListView { get; }
    }
    #endregion IInvestigationMediaUnavailableView

    #region IAddNewInvestigationView
    public interface IAddNewInvestigationView
    {
        void InitSitesList(IList<IReviewSiteInformation> sites);
        /// <summary>
        /// The index refers to a position in the sites passed to InitSitesList.
        /// </summary>
        void SetSelectedSiteByIndex(int index);
    }
    #endregion IAddNewInvestigationView

    #region IAddCurrentlyOpenVideosView        
    
    public interface IAddCurrentlyOpenVideosView
    {
        void InitItemsList(ExtendedListBoxItem[] itemList);
    }
    #endregion IAddCurrentlyOpenVideosView

    #region Pane views
    /// <summary>The investigation pane (left main workspace) that holds the mode selector, details and main workspaces.</summary>
    public interface IInvestigationPane
    {
    }

    /// <summary>The "View" mode pane: the sites tree, navigation bar and investigations list.</summary>
    public interface IInvestigationViewPaneView
    {
    }

    /// <summary>The navigation bar above the investigations list.</summary>
    public interface IInvestigationNavigationBarView
    {
    }

    /// <summary>The sites tree of the "View" mode.</summary>
    public interface IInvestigationSiteTreeView
    {
    }

    /// <summary>The list (tree) of the investigations of the selected site.</summary>
    public interface IInvestigationsTreeView
    {
    }

    /// <summary>A tree of the search results (found investigations, or the selected one's content).</summary>
    public interface IInvestigationSearchResultTreeView
    {
    }

    /// <summary>Name and description of the current investigation or attachment.</summary>
    public interface IInvestigationDetailsView
    {
        /// <summary>Shows the name and description; readOnly forbids editing them.</summary>
        void FillData(string name, string description, bool readOnly);
    }
    #endregion Pane views
}
