/*
 * Presenter for the recorded view pane that adds almost nothing of its own. It relies on the base
 * Presenter for its view, its work item, which the view uses to register and subscribe, and
 * closing.
 */
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Syravex.Video.Modules.Recorded.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Infrastructure.Library;
using Syravex.Video.Modules.Infrastructure.UI;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using System.Windows.Forms;
using Syravex.Video.Modules.Recorded.BusinessEntities;
using Syravex.VideoSolutions.Business.Client;

namespace Syravex.Video.Modules.Recorded
{
    public class RecordedViewPaneViewPresenter : Syravex.Video.Modules.Infrastructure.Interface.Presenter<IRecordedViewPaneView>
    {
        /// <summary>
        /// Called from the view's OnLoad before the Load event fires; it only runs the base
        /// handling.
        /// </summary>
        public override void OnViewReady()
        {
            base.OnViewReady();
            
        }

        /// <summary>
        /// Public entry point that forwards to the inherited CloseView.
        /// </summary>
        public void OnCloseView()
        {
            this.CloseView();
        }
    }
}
