/*
 * Presenter for ILiveViewListView with no behaviour of its own; OnViewReady only calls the base
 * Presenter implementation.
 */
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI;

namespace Syravex.Video.Modules.Live
{
    public class LiveViewListViewPresenter : Presenter<ILiveViewListView>
    {
        #region Public Functions

        public override void OnViewReady()
        {
            base.OnViewReady();
        }
        #endregion
    }
}
