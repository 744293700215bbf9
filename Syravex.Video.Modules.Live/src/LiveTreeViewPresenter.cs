/*
 * Presenter for ILiveTreeView: OnViewReady only calls the base Presenter implementation, and
 * OnCloseView closes the view through the base CloseView.
 */
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Microsoft.Practices.CompositeUI.EventBroker;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Microsoft.Practices.CompositeUI;

namespace Syravex.Video.Modules.Live
{
    public class LiveTreeViewPresenter : Presenter<ILiveTreeView>
    {
        #region Public Functions

        public override void OnViewReady()
        {
            base.OnViewReady();
        }
        #endregion

        #region Command Handlers

        public void OnCloseView()
        {
            CloseView();
        }
        #endregion
    }
}
