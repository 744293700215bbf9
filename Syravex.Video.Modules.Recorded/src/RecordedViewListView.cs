/*
 * Tree control view for the view list. The Presenter setter links the injected presenter to this
 * view but, unlike the tab view's setter, does not call OnViewReady, and the property has no
 * getter.
 */
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Infrastructure.UI.Controls;

namespace Syravex.Video.Modules.Recorded
{
    [SmartPart]
    public class RecordedViewListView : NGTree, IRecordedViewListView
    {

        #region Private Members
        RecordedViewListViewPresenter _presenter;
        private System.ComponentModel.IContainer components;
        #endregion
        #region Public Constructor
        public RecordedViewListView()
        {
            InitializeComponent();
        }
        #endregion

        #region Disposal

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The presenter is disposed together with the control, as is the components
                // container that InitializeComponent creates.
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
        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
        #endregion

        /// <summary>
        /// Sets the presenter.
        /// </summary>
        /// <value>The presenter.</value>
        [CreateNew]
        public RecordedViewListViewPresenter Presenter 
        { 
            // Only links the presenter; nothing in this class starts it.
            set 
            { 
                _presenter              = value;
                _presenter.View         = this;
            } 
        }
    }
}
