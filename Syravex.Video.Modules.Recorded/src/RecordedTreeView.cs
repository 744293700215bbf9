/*
 * Tree control view whose presenter is injected through the Presenter property. Unlike the tab
 * view, the setter links the presenter to the view but does not call OnViewReady, and the property
 * can also be read back.
 */
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Infrastructure.UI.Controls;

namespace Syravex.Video.Modules.Recorded
{
    [SmartPart]
    public class RecordedTreeView : NGTree, IRecordedTreeView
    {
        #region Private Members
        RecordedTreeViewPresenter _presenter;
        private System.ComponentModel.IContainer components;
        #endregion
        #region Public Constructor
        public RecordedTreeView()
        {
            InitializeComponent();
        }
        #endregion

        #region Disposal

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The presenter is disposed together with this control.
                if (_presenter != null)
                    _presenter.Dispose();
                //Dispose of any contained components (not created with new)
                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Private Methods
        #region Windows Form Designer generated code
        /// <summary>
        /// No components container is created here, so components stays null and Dispose skips it.
        /// </summary>
        void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // RecordedTreeView
            // 
            this.ResumeLayout(false);

        }

        #endregion
        #endregion

        /// <summary>
        /// Gets or sets the presenter.
        /// </summary>
        /// <value>The presenter.</value>
        [CreateNew]
        public RecordedTreeViewPresenter Presenter
        {
            set
            {
                _presenter          = value;
                _presenter.View     = this;

            }

            get { return _presenter; }
        }
    }
}
