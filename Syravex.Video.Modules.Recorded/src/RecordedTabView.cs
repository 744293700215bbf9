/*
 * Shows a 95-pixel-wide Recorded tab button. It exposes the button's Click and MouseUp events and
 * Press/UnPress to the presenter through IRecordedTabView. The presenter is injected through the
 * Presenter setter, which links it to this view and starts it. Dispose disposes the presenter
 * together with the control.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;

namespace Syravex.Video.Modules.Recorded
{
    [SmartPart]
    public class RecordedTabView : NGStateButton, IRecordedTabView
    {
        #region Private Members
        RecordedTabViewPresenter    _presenter              = null;
        private System.ComponentModel.IContainer components;
        #endregion
        #region Public Constructor
        public RecordedTabView()
            : base(ReviewLocalizationManager.Instance.LocalizeString("Recorded"), "Recorded.png")
        {
            InitializeComponent();
            // Width is fixed at 95 while the height stays as the base constructor left it.
            // RequestedSize gets the same 95.
            this.Size                   = new Size(95, this.Height);
            this.RequestedSize          = 95;
            this.AccessibleName = "RecordedTab";
        }
        #endregion

        #region Implementation  of IRecordedTabView
        public void CancelClick()
        {
            // Sets the m_CancelClick field, which this class inherits from the base button. The
            // presenter calls this when a mode change on mouse-up did not take effect.
            m_CancelClick           = true;
            //Under some conditions the MouseUp event cannot us cancel the Click event,
            //thats why we need a local member to notify the click event to cancel
            //the process
        }

        #endregion
        #region Disposal

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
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
            this.components             = new System.ComponentModel.Container();
        }

        #endregion
        #endregion

        /// <summary>
        /// Sets the presenter.
        /// </summary>
        /// <value>The presenter.</value>
        [CreateNew]
        public RecordedTabViewPresenter Presenter
        {
            // View must be assigned before OnViewReady, because OnViewReady subscribes to this
            // view's Click and MouseUp events.
            set
            {
                _presenter              = value;
                _presenter.View         = this;
                _presenter.OnViewReady();
            }
        }

        #region IRecordedTabView Members

        /// <summary>
        /// These explicit interface events forward to the control's own Click and MouseUp, so
        /// presenter handlers attach directly to the base events.
        /// </summary>
        event EventHandler IRecordedTabView.Click
        {
            add { base.Click        += value; }
            remove { base.Click     -= value; }
        }

        event MouseEventHandler IRecordedTabView.MouseUp
        {
            add { base.MouseUp      += value; }
            remove { base.MouseUp   -= value; }
        }

        /// <summary>
        /// Press and UnPress are reached only through the interface and call the base button's
        /// versions.
        /// </summary>
        void IRecordedTabView.Press()
        {
            base.Press();
        }

        void IRecordedTabView.UnPress()
        {
            base.UnPress();
        }
        #endregion
    }
}
