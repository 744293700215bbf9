/*
 * Shows a modal prompt telling the user to restart their Windows session before exporting again,
 * with buttons to log off now or later. The framework injects a presenter through the Presenter
 * setter. OnLoad forwards readiness to that presenter and localizes the texts. Dispose releases
 * the presenter along with the designer components.
 */
using System.Windows.Forms;

using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.UI;

using Syravex.Video.Modules.Infrastructure.UI.WorkSpaces;



namespace Syravex.Video.Modules.Export
{
    [SmartPart]
    public partial class LogOffNotificationView : UserControl, ILogOffNotificationView
    {

        private LogOffNotificationViewPresenter _presenter;

        /// <summary>
        /// [CreateNew] has the builder create a fresh presenter; the setter links it back to this
        /// view, so it must run before OnLoad uses _presenter.
        /// </summary>
        [CreateNew]
        public LogOffNotificationViewPresenter Presenter
        {
            set
            {

                _presenter = value;
                _presenter.View = this;
            }

        }

        public LogOffNotificationView()
        {
            InitializeComponent();
        }

        #region Event Handlers

        protected override void OnLoad(System.EventArgs e)
        {
            _presenter.OnViewReady();
            base.OnLoad(e);

            // Replaces the designer's English texts with localized ones each time the control
            // loads.
            lblmsg.Text = ReviewLocalizationManager.Instance.LocalizeString("You must restart your Windows user session to export files from Review. After you log in, peform the export operation again.");
            btnLater.Text = ReviewLocalizationManager.Instance.LocalizeString("Restart Later");
            btnNow.Text = ReviewLocalizationManager.Instance.LocalizeString("Restart Now");

        }

        #endregion

        /// <summary>
        /// Both buttons set the hosting form's DialogResult, so either one closes the window; only
        /// Restart Now also logs the user off.
        /// </summary>
        private void btnNow_Click(object sender, System.EventArgs e)
        {
            ExportHelper.LogoffUser();
        }

        private void btnLater_Click(object sender, System.EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_presenter != null)
                {
                    _presenter.Dispose();
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
