/*
 * Wraps a list filter control and forwards every change of its text through the presenter. The
 * presenter hands the query on to the recorded list service, so this view only relays input and
 * owns no filtering itself. The presenter is injected through the setter, which also hands this
 * view back to it.
 */
#region Using Directives

using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;

#endregion // Using Directives

namespace Syravex.Video.Modules.Recorded
{
    [SmartPart]
    public class RecordedListFilterView : UserControl, IRecordedListFilterView
    {
        #region Members

        //Presenter
        private RecordedListFilterViewPresenter _presenter;

        #endregion // Members

        #region Constructor

        public RecordedListFilterView()
        {
            InitializeComponent();
            // The handler uses _presenter, so the presenter must be injected before the user can
            // type.
            m_Filter.FilterTextChanged += OnFilterTextChanged;
        }

        #endregion // Constructor

        #region Methods

        #region OnFilterTextChanged
        /// <summary>
        /// Called for each text change, with the query passed through unchanged.
        /// </summary>
        void OnFilterTextChanged(String query)
        {
            _presenter.UpdateFilter(query);
        }
        #endregion // OnFilterTextChanged

        #region OnLoad

        protected override void OnLoad(EventArgs e)
        {
            // Notifies the presenter before the base load raises the Load event.
            _presenter.OnViewReady();
            base.OnLoad(e);
        }

        #endregion // OnLoad

        #endregion // Methods

        #region IDisposable implementation

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The view owns its presenter and disposes it along with its components.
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
			this.m_Filter = new Syravex.Video.Modules.Infrastructure.UI.Controls.ListFilterControl.ListFilterControl();
			this.SuspendLayout();
			// 
			// m_Filter
			// 
			this.m_Filter.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_Filter.Location = new System.Drawing.Point(0, 0);
			this.m_Filter.Name = "m_Filter";
			this.m_Filter.Size = new System.Drawing.Size(179, 26);
			this.m_Filter.TabIndex = 1;
			// 
			// RecordedListFilterView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_Filter);
			this.Name = "RecordedListFilterView";
			this.Size = new System.Drawing.Size(179, 26);
			this.ResumeLayout(false);
		}
        #endregion

        #region Controls

        private System.ComponentModel.IContainer components;
        private Syravex.Video.Modules.Infrastructure.UI.Controls.ListFilterControl.ListFilterControl m_Filter;

        #endregion // Controls

        #region Public Properties

        /// <summary>
        /// Inject the view presenter
        /// </summary>
        [CreateNew]
        public RecordedListFilterViewPresenter Presenter
        {
            get
            {
                return _presenter;
            }

            // Also gives the presenter this view, so the two stay paired.
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        #endregion // Public Properties        


    }
}
