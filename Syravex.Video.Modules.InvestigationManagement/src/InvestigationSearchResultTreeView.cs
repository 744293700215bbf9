namespace Syravex.Video.Modules.InvestigationManagement
{
    using Microsoft.Practices.CompositeUI.SmartParts;
    using Microsoft.Practices.ObjectBuilder;

    using Syravex.Video.Modules.Infrastructure.Interface;
    using Syravex.Video.Modules.Infrastructure.UI.Controls;

    /// <summary>
    /// The tree a tree service of this module builds and fills (see the services folder); the
    /// service sets its columns and handles its events.
    /// </summary>
    [SmartPart]
    public class InvestigationSearchResultTreeView : NGTree, IInvestigationSearchResultTreeView
    {
        InvestigationSearchResultTreeViewPresenter _presenter;

        /// <summary>The presenter; the service sets its WorkItem.</summary>
        [CreateNew]
        public InvestigationSearchResultTreeViewPresenter Presenter
        {
            get { return _presenter; }
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _presenter != null)
            {
                _presenter.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>Presenter of <see cref="InvestigationSearchResultTreeView"/>.</summary>
    public class InvestigationSearchResultTreeViewPresenter : Presenter<IInvestigationSearchResultTreeView>
    {
    }
}
