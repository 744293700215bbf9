/*
 * A state button serving as the Live tab, passing a localized Live caption and Live.png to the
 * base button and fixing its width at 65. Its presenter is injected through the Presenter
 * property, whose setter also calls OnViewReady at once, so the presenter hooks MouseUp while the
 * button is being built. ILiveTabView's Click and MouseUp events forward to the control's own
 * events, and Press, UnPress and CancelClick let the presenter drive the button state.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Library;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

namespace Syravex.Video.Modules.Live
{
    [SmartPart]
    public class LiveTabView : NGStateButton, Syravex.Video.Modules.Live.ILiveTabView
    {
        private LiveTabViewPresenter _presenter;
        private System.ComponentModel.IContainer components;

		#region Public Constructor

		public LiveTabView()
            : base(ReviewLocalizationManager.Instance.LocalizeString("Live"), "Live.png")
        {
			InitializeComponent();

            // Width becomes 65 while keeping the height the base chose, and RequestedSize is given
            // the same 65.
            Size = new Size(65, Height);
			RequestedSize = 65;
            AccessibleName = "LiveTab";
		}
		#endregion

		#region Functions
		
        /// <summary>
        /// Sets the base button's m_CancelClick flag; the presenter calls this when a mode change
        /// it requested leaves the mode unchanged.
        /// </summary>
        public void CancelClick()
        {
            m_CancelClick = true;
        }

		#endregion

        #region Control Presenter
 
        /// <summary>
        /// Presenter property
        /// </summary>
        [CreateNew]
        public LiveTabViewPresenter Presenter
        {
            // Unlike the pane views, this setter calls OnViewReady immediately instead of waiting
            // for a Load event.
            set
            {
                _presenter = value;
                _presenter.View = this;
                _presenter.OnViewReady();
            }
        }

        #endregion

        #region Events
        
        /// <summary>
        /// Explicit interface events forward subscriptions to the inherited Click and MouseUp
        /// events, so handlers added through ILiveTabView run on the real control events.
        /// </summary>
        event EventHandler ILiveTabView.Click
        {
            add { Click += value; }
            remove { Click -= value; }
        }

        event MouseEventHandler ILiveTabView.MouseUp
        {
            add { MouseUp += value; }
            remove { MouseUp -= value; }
        }

        #endregion

        #region Dispose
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
            this.components = new System.ComponentModel.Container();
        }
        #endregion


        /// <summary>
        /// Explicit interface members passing straight through to the base button's Press and
        /// UnPress.
        /// </summary>
        void ILiveTabView.Press()
        {
            Press();
        }

        void ILiveTabView.UnPress()
        {
            UnPress();
        }
    }
}
