/*
 * A tree smart part derived from NGTree that adds only presenter wiring and disposal to the base
 * tree. Its presenter is injected through the Presenter property, whose setter points the
 * presenter's View back at this control, and is disposed together with the control.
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
    public class LiveTreeView : NGTree, ILiveTreeView
    {
        private LiveTreeViewPresenter _presenter;
        private System.ComponentModel.IContainer components;

        #region Public Constructor
        public LiveTreeView()
        {
            InitializeComponent();
        }
        #endregion

        #region Dispose

        /// <summary>
        /// On explicit dispose the presenter and the components container are disposed first, each
        /// only if set, then the base tree releases its own resources.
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
            this.SuspendLayout();
            // 
            // NGTree
            // 
            this.ResumeLayout(false);

        }

        #endregion

        #region Control Presenter

        /// <summary>
        /// Presenter property
        /// </summary>
        [CreateNew]
        public LiveTreeViewPresenter Presenter
        {
            get { return _presenter; }
            // Setter used by injection: it stores the presenter, then sets its View to this
            // control so the presenter can reach the view as soon as it is assigned.
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }
        #endregion
    }
}
