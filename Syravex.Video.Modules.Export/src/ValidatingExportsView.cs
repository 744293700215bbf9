/*
 * A small smart part that shows a localized "validating exports" message while pending exports are
 * checked. The object builder injects a new presenter through the Presenter setter, which also
 * hands the view back to it. Loading the control calls the presenter's OnViewReady. Disposing the
 * control disposes the presenter. The view is closed by the presenter's event handlers, not by the
 * control itself.
 */
using System;
using System.Windows.Forms;

using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.UI;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Syravex.Video.Modules.Export
{
    [SmartPart]
    public partial class ValidatingExportsView : UserControl, IValidatingExportsView
    {  
        ValidatingExportsViewPresenter _presenter;

        public ValidatingExportsView()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the localized text replaces the designer's
            // placeholder and default strings.
            GlobalizeText();
        }

        private void GlobalizeText()
        {
            gbTitle.Text = ReviewLocalizationManager.Instance.LocalizeString("auto exporting media");            
            lblProdgress.Text = ReviewLocalizationManager.Instance.LocalizeString("validating exports, this process might take a few seconds to complete."); 
        }

        [Microsoft.Practices.ObjectBuilder.CreateNew]
        public ValidatingExportsViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                // The presenter gets its View here, so the presenter must be injected before
                // OnLoad uses it.
                _presenter.View = this;
            }
        }

        #region Overrides

        protected override void OnLoad(EventArgs e)
        {
            // The presenter is notified before the base load raises the Load event.
            _presenter.OnViewReady();
            base.OnLoad(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The presenter is disposed together with the control, since each view owns its
                // own injected presenter.
                if (_presenter != null)
                    _presenter.Dispose();
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Overrides
    }
}
