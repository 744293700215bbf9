/*
 * A tree control, registered as a smart part, whose node labels cannot be edited by the user. An
 * injected presenter links itself to the tree through the Presenter setter, and the tree disposes
 * that presenter along with its components.
 */
using System.ComponentModel;
using System.Windows.Forms;

using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using Syravex.Video.Modules.Infrastructure.UI.Controls;

namespace Syravex.Video.Modules.Export
{
    [SmartPart]
    public class ExportQueueTreeView : NGTree, IExportQueueTreeView
    {
        /// <summary>
        /// Null until ObjectBuilder calls the Presenter setter, so Dispose checks it before use.
        /// </summary>
        private ExportQueueTreeViewPresenter _presenter;
        private IContainer components;

        public ExportQueueTreeView()
        {
            InitializeComponent();

            // Set after InitializeComponent, so it applies from the moment the control is
            // constructed.
            SuppressLabelEdit = true;
        }

        #region Override Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_presenter != null)
                    _presenter.Dispose();

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion Override Dispose

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ResumeLayout(false);
        }

        #endregion

        #region Presenter Property

        /// <summary>
        /// CreateNew makes ObjectBuilder build a fresh presenter for each view and pass it here.
        /// The setter is write-only, so the view reaches its presenter only through the field.
        /// </summary>
        [CreateNew]
        public ExportQueueTreeViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                // Gives the presenter its back-reference as soon as it is injected.
                _presenter.View = this;
            }
        }
        #endregion Presenter Property
    }
}
