/*
 * Presenter for the recorded pane view. It adds nothing to the base view-ready handling, and
 * OnCloseView closes the view through the base CloseView.
 */
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

using Syravex.Video.Modules.Infrastructure.Interface;
using System.Windows.Forms;


namespace Syravex.Video.Modules.Recorded
{
    public class RecordedPaneViewPresenter: Presenter<IRecordedPaneView>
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
