namespace Syravex.Video.Modules.InvestigationManagement
{
    using System;
    using System.Windows.Forms;

    using Microsoft.Practices.CompositeUI;
    using Microsoft.Practices.CompositeUI.EventBroker;
    using Microsoft.Practices.CompositeUI.SmartParts;
    using Microsoft.Practices.CompositeUI.WinForms;

    using Syravex.Video.Modules.Infrastructure.Interface.Helpers;

    /// <summary>
    /// The search results view: InvestigationSearchResultsTopWorkspace holds the search view, or
    /// the found investigations once a search runs; InvestigationSearchResultsBottomWorkspace
    /// holds the content of the one selected. <see cref="ShowSearchPanel"/>, shown while results
    /// are shown, goes back to the search view.
    /// </summary>
    [SmartPart]
    public class InvestigationSearchResultsView : UserControl
    {
        private readonly Panel m_ShowSearchPanel = new Panel();

        public InvestigationSearchResultsView()
        {
            Name = "InvestigationSearchResultsView";
            SplitContainer split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            DeckWorkspace top = new DeckWorkspace { Name = "InvestigationSearchResultsTopWorkspace", Dock = DockStyle.Fill };
            DeckWorkspace bottom = new DeckWorkspace { Name = "InvestigationSearchResultsBottomWorkspace", Dock = DockStyle.Fill };
            split.Panel1.Controls.Add(top);
            split.Panel2.Controls.Add(bottom);

            LinkLabel showSearch = new LinkLabel { Text = ReviewLocalizationManager.Instance.LocalizeString("Search"), Dock = DockStyle.Fill };
            showSearch.Click += delegate(object sender, EventArgs e) { OnGoToSearchClicked(e); };
            m_ShowSearchPanel.Height = 20;
            m_ShowSearchPanel.Dock = DockStyle.Top;
            m_ShowSearchPanel.Visible = false;
            m_ShowSearchPanel.Controls.Add(showSearch);

            Controls.Add(split);
            Controls.Add(m_ShowSearchPanel);
        }

        /// <summary>The panel that leads back to the search view.</summary>
        public Panel ShowSearchPanel
        {
            get { return m_ShowSearchPanel; }
        }

        /// <summary>The module's WorkItem.</summary>
        [ServiceDependency]
        public WorkItem WorkItem { get; set; }

        /// <summary>Tells the controller the user goes back from the results to the search view.</summary>
        private void OnGoToSearchClicked(EventArgs e)
        {
            WorkItem.EventTopics["InvestigationGoToSearchClicked"].Fire(this, e, WorkItem, PublicationScope.Global);
        }
    }
}
