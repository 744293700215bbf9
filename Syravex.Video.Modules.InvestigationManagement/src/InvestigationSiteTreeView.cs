/*
 * Site tree smart part built on NGTree, adding only its name and accessible name plus presenter
 * injection. ObjectBuilder creates the presenter through the CreateNew property, and the setter
 * links it back to this view.
 */
namespace Syravex.Video.Modules.InvestigationManagement
{
	using Microsoft.Practices.CompositeUI.SmartParts;
	using Microsoft.Practices.ObjectBuilder;

	using Syravex.Video.Modules.Infrastructure.Interface.UI;
	using Syravex.Video.Modules.Infrastructure.UI.Controls;

	[SmartPart]
	public partial class InvestigationSiteTreeView : NGTree, IInvestigationSiteTreeView
	{
		InvestigationSiteTreeViewPresenter _presenter;

		public InvestigationSiteTreeView()
		{
			InitializeComponent();
			Name = "InvestigationsSiteTreeView";
			AccessibleName = "InvestigationsSiteTreeView";
		}

		#region IInvestigationSiteTreeView Members

       #endregion

		#region IView Members

		[CreateNew]
		public InvestigationSiteTreeViewPresenter Presenter
		{
			get { return _presenter; }
			// Links the injected presenter back to this view.
			set
			{
				_presenter = value;
				_presenter.View = this;
			}
		}

		#endregion
	}
}
