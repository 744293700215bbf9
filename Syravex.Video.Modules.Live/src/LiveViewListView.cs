/*
 * A tree smart part derived from NGTree that adds only presenter wiring and disposal to the base
 * tree. Its presenter arrives through a write-only Presenter property, which points the
 * presenter's View back at this control, and is disposed with the control.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Microsoft.Practices.CompositeUI;

namespace Syravex.Video.Modules.Live
{
    [SmartPart]
    public class LiveViewListView : NGTree, ILiveViewListView
    {
        private LiveViewListViewPresenter _presenter;
        private System.ComponentModel.IContainer components;

        #region Public Constructor

        public LiveViewListView()
        {
            InitializeComponent();
        }

        #endregion

        #region Dispose

        /// <summary>
        /// The components container is never assigned in this class, so only the presenter, if set,
        /// is disposed before the base tree.
        /// </summary>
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

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
        }

        #endregion

        #region Control Presenter

        /// <summary>
        /// Presenter property
        /// </summary>
        [CreateNew]
        public LiveViewListViewPresenter Presenter
        {
            // Setter used by injection: stores the presenter, then sets its View to this control.
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }
        #endregion
    }
}
