using System.Windows.Forms;


using Syravex.Video.Modules.Infrastructure.Interface;

namespace Syravex.Video.Modules.Recorded
{
    /// <summary>
    /// Lifecycle-only presenter for the recorded tree. It adds no behaviour of its own.
    /// </summary>
    public class RecordedTreeViewPresenter : Presenter<IRecordedTreeView>
    {
        #region Public Methods

        /// <summary>
        /// Called when [view ready].
        /// </summary>
        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        /// <summary>
        /// Called when [close view].
        /// </summary>
        public void OnCloseView()
        {
            CloseView();
        }

        #endregion
    }
}
