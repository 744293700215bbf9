/*
 * Presenter for the recorded search list view. It only calls the base view-ready handling and adds
 * no behaviour of its own.
 */
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Services;

namespace Syravex.Video.Modules.Recorded
{
    public class RecordedSearchListViewPresenter : Presenter<IRecordedSearchListView>
    {
        #region Public Methods (1) 

        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        #endregion Public Methods 
    }
}
