/*
 * Presenter for ILiveSearchListView that adds no behaviour of its own; its OnViewReady override
 * only calls the base Presenter implementation.
 */
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI;
using Syravex.Video.Modules.Infrastructure.Interface.UI;

namespace Syravex.Video.Modules.Live
{
    public class LiveSearchListViewPresenter : Presenter<ILiveSearchListView>
    {
        #region Public Functions

        public override void OnViewReady()
        {
            base.OnViewReady();
        }


        #endregion
    }
}
