/*
 * Presenter for the investigation pane view. OnViewReady adds nothing to the base behavior, and
 * OnCloseView only forwards to the base CloseView.
 */
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.InvestigationManagement.BusinessEntities;

namespace Syravex.Video.Modules.InvestigationManagement
{
    public class InvestigationViewPaneViewPresenter : Presenter<IInvestigationViewPaneView>
    {

        public override void OnViewReady()
        {
            base.OnViewReady();
        }
        public void OnCloseView()
        {
            CloseView();
        }
    }
}
