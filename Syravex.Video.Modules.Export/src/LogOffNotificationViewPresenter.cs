/*
 * Presenter for the logoff prompt, holding the ILogOffNotificationView that the view assigns to
 * it. OnViewReady only defers to the base presenter, and OnCloseView closes the bound view through
 * the base CloseView.
 */
using System.Windows.Forms;

using Microsoft.Practices.CompositeUI.Collections;

using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.UI.WorkSpaces;


namespace Syravex.Video.Modules.Export
{
    public class LogOffNotificationViewPresenter : Presenter<ILogOffNotificationView>
    {
        #region Overrides

        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        #endregion

        /// <summary>
        /// Closes the view.
        /// </summary>
        public void OnCloseView()
        {
            CloseView();
        }
    }
}
