/*
 * Presenter for ILiveSearchPaneView with no behaviour of its own; OnViewReady only calls the base
 * Presenter implementation.
 */
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.EventBroker;

namespace Syravex.Video.Modules.Live
{
    public class LiveSearchPaneViewPresenter : Presenter<ILiveSearchPaneView>
    {
        #region Public Functions

        public override void OnViewReady()
        {
            base.OnViewReady();
        }


        #endregion

    }
}
