namespace Syravex.Video.Modules.InvestigationManagement
{
    using System.Windows.Forms;

    using Microsoft.Practices.CompositeUI.SmartParts;
    using Microsoft.Practices.CompositeUI.WinForms;

    /// <summary>
    /// The "Search" mode pane (shown in InvestigationPaneMainWorkspace); its one workspace,
    /// InvestigationSearchPaneViewWorkspace, holds the search results view.
    /// </summary>
    [SmartPart]
    public class InvestigationSearchPaneView : UserControl
    {
        public InvestigationSearchPaneView()
        {
            Name = "InvestigationSearchPaneView";
            DeckWorkspace workspace = new DeckWorkspace();
            workspace.Name = "InvestigationSearchPaneViewWorkspace";
            workspace.Dock = DockStyle.Fill;
            Controls.Add(workspace);
        }
    }
}
