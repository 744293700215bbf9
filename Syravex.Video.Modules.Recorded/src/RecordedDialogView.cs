/*
 * Hosts a dialog made of a zone workspace with top, middle and bottom zones, which other views can
 * fill, and an OK/Cancel button bar. The presenter arrives through the Presenter setter, which
 * also hands this view back to it, so it must be set before the control loads. On load the view
 * tells the presenter it is ready and wires the parent form's accept and cancel buttons. An OK
 * click asks the presenter to validate and closes the dialog only on success. When the handle is
 * destroyed the view drops its skin and size subscriptions and tells the presenter it is closing;
 * Dispose then unregisters the workspace and disposes the presenter.
 */
#region Using Directives

using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Microsoft.Practices.CompositeUI.WinForms;
using Syravex.Video.Modules.Infrastructure.UI.Controls;

#endregion // Using Directives

namespace Syravex.Video.Modules.Recorded
{
    [SmartPart]
    public class RecordedDialogView : UserControl, IRecordedDialogView
    {
        #region Members

        //Presenter
        private RecordedDialogViewPresenter _presenter;

        #endregion // Members

        #region Constructor

        public RecordedDialogView()
        {
            InitializeComponent();
            m_OKButton.AccessibleName = "m_OKButton";
            InitSkin();

            m_CancelButton.Text = ReviewLocalizationManager.Instance.LocalizeString("Cancel");
            // The OK caption is localized from its designer text, while Cancel is localized from a
            // fixed key.
            m_OKButton.Text = ReviewLocalizationManager.Instance.LocalizeString(m_OKButton.Text);
			// Top zone, view and parent all grow and shrink with their content, so the dialog
			// takes the size of whatever is shown in the zones.
			panel1.AutoSize = true;
			panel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;

            HelpRequested += new HelpEventHandler(RecordedDialogView_HelpRequested);
			// SkinManager is a shared instance, so this subscription is undone in
			// OnHandleDestroyed.
			SkinManager.Instance.SkinChanged += Instance_SkinChanged;
			SizeChanged += RecordedDialogView_SizeChanged;
        }

        #endregion // Constructor
		
		/// <summary>
		/// Re-centres the parent form on each resize from the working area's dimensions, e.g. a
		/// 1920x1040 working area and a 695x152 view put the form at (612, 444). It also re-asserts
		/// OK as the accept button.
		/// </summary>
		void RecordedDialogView_SizeChanged(object sender, EventArgs e)
		{
			if (this.ParentForm != null)
			{
				Screen screen = Screen.FromControl(this);
				if (screen != null)
				{
					ParentForm.Location  = new System.Drawing.Point((screen.WorkingArea.Width - this.Width) / 2, (screen.WorkingArea.Height - this.Height) / 2);
				}

				ParentForm.AcceptButton = m_OKButton;
			}	
		}

		#region Methods

		#region Instance_SkinChanged
		void Instance_SkinChanged(object sender, EventArgs e)
		{
			InitSkin();
		}
		#endregion // Instance_SkinChanged

		#region InitSkin
		private void InitSkin()
		{
			// Reapplies the workspace background from the current skin and repaints; called at
			// construction and on every skin change.
			zoneWorkspace1.BackColor = SkinManager.Instance.GetColor("ExtendedWindowWorkSpace", "InnerBackgroundColor");
			Invalidate();
		}
		#endregion // InitSkin

		#region RemoveSkinChangedSubsctiption
		private void RemoveSkinChangedSubsctiption()
		{
			SkinManager.Instance.SkinChanged -= Instance_SkinChanged;
		}
		#endregion // RemoveSkinChangedSubsctiption

		#region OnHandleDestroyed
		/// <summary>
		/// Unsubscribes first so the shared skin manager stops calling into a control without a
		/// handle, then lets the presenter close; Presenter must be non-null here.
		/// </summary>
		protected override void OnHandleDestroyed(EventArgs e)
		{
			RemoveSkinChangedSubsctiption();
			SizeChanged -= RecordedDialogView_SizeChanged;
			Presenter.OnCloseView();
			base.OnHandleDestroyed(e);
		}
		#endregion // OnHandleDestroyed

		#region RecordedDialogView_HelpRequested
		private void RecordedDialogView_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            Presenter.Helprequested();
        }
        #endregion // RecordedDialogView_HelpRequested

        #region OnLoad

        /// <summary>
        /// Needs both an injected presenter and a parent form, since both are dereferenced without
        /// checks.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            _presenter.OnViewReady();
            ParentForm.CancelButton = m_CancelButton;
            ParentForm.AcceptButton = m_OKButton;
            base.OnLoad(e);
        }

        public ZoneWorkspace Workspace
        {
            get
            {
                return zoneWorkspace1;
            }
        }

        #endregion // OnLoad

        #region m_OKButton_Click

        /// <summary>
        /// If validation fails the presenter has already warned the user and no DialogResult is
        /// set, so the dialog stays open.
        /// </summary>
        private void m_OKButton_Click(object sender, EventArgs e)
        {
			if (Presenter.OnOKClick())
			{
				this.ParentForm.DialogResult = DialogResult.OK;
			}
           
        }

        #endregion // m_OKButton_Click

        #region RegisterWorkspace

        /// <summary>
        /// Publishes the zone workspace in the root work item under a fixed name so other modules
        /// can show views in its zones.
        /// </summary>
        public void RegisterWorkspace()
        {
            _presenter.WorkItem.RootWorkItem.Workspaces.Add(zoneWorkspace1, "RecordedDialogZoneWorkSpace");
        }
        #endregion // RegisterWorkspace

        #region CloseView

        /// <summary>
        /// Setting the form's DialogResult closes a modally shown form, here with Cancel.
        /// </summary>
        public void CloseView()
        {
            ParentForm.DialogResult = DialogResult.Cancel;
        }

        #endregion // CloseView

        #region UnRegisterWorkspace

        private void UnRegisterWorkspace()
        {
            // Checks by the same name used in RegisterWorkspace before removing, so a view that
            // never registered is left alone.
            if (_presenter.WorkItem.RootWorkItem.Workspaces.Contains("RecordedDialogZoneWorkSpace"))
            {
                _presenter.WorkItem.RootWorkItem.Workspaces.Remove(zoneWorkspace1);
            }
        } 

        #endregion // UnRegisterWorkspace

        #endregion // Methods

        #region IDisposable implementation

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Runs before the presenter is disposed because it reaches the root work item
                // through _presenter.
                UnRegisterWorkspace();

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
			this.infoProvider = new Microsoft.Practices.CompositeUI.SmartParts.SmartPartInfoProvider();
			this.zoneWorkspace1 = new Microsoft.Practices.CompositeUI.WinForms.ZoneWorkspace();
			this.panel4 = new System.Windows.Forms.Panel();
			this.m_CancelButton = new Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton();
			this.m_OKButton = new Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton();
			this.panel3 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.zoneWorkspace1)).BeginInit();
			this.zoneWorkspace1.SuspendLayout();
			this.panel4.SuspendLayout();
			this.SuspendLayout();
			// 
			// zoneWorkspace1
			// 
			this.zoneWorkspace1.AutoSize = true;
			this.zoneWorkspace1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.zoneWorkspace1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(221)))));
			this.zoneWorkspace1.Controls.Add(this.panel4);
			this.zoneWorkspace1.Controls.Add(this.panel3);
			this.zoneWorkspace1.Controls.Add(this.panel2);
			this.zoneWorkspace1.Controls.Add(this.panel1);
			this.zoneWorkspace1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.zoneWorkspace1.Location = new System.Drawing.Point(0, 0);
			this.zoneWorkspace1.Name = "zoneWorkspace1";
			this.zoneWorkspace1.Size = new System.Drawing.Size(695, 152);
			this.zoneWorkspace1.TabIndex = 105;
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this.m_CancelButton);
			this.panel4.Controls.Add(this.m_OKButton);
			this.panel4.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel4.Location = new System.Drawing.Point(0, 118);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(695, 34);
			this.panel4.TabIndex = 0;
			// 
			// m_CancelButton
			// 
			this.m_CancelButton.AdjustImageLocation = new System.Drawing.Point(-5, 0);
			this.m_CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_CancelButton.AutoFitText = false;
			this.m_CancelButton.BtnShape = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.BtnShape.Rectangle;
			this.m_CancelButton.BtnStyle = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.XPStyle.Default;
			this.m_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_CancelButton.Font = new System.Drawing.Font("Segoe UI", 8.25F);
			this.m_CancelButton.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.m_CancelButton.Location = new System.Drawing.Point(612, 5);
			this.m_CancelButton.Name = "m_CancelButton";
			this.m_CancelButton.Shortcut = System.Windows.Forms.Shortcut.None;
			this.m_CancelButton.Size = new System.Drawing.Size(75, 24);
			this.m_CancelButton.TabIndex = 1;
			this.m_CancelButton.Text = "Cancel";
			this.m_CancelButton.ToolTip = "";
			this.m_CancelButton.UseVisualStyleBackColor = true;
			// 
			// m_OKButton
			// 
			this.m_OKButton.AdjustImageLocation = new System.Drawing.Point(-5, 0);
			this.m_OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_OKButton.AutoFitText = false;
			this.m_OKButton.BtnShape = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.BtnShape.Rectangle;
			this.m_OKButton.BtnStyle = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.XPStyle.Default;
			this.m_OKButton.Font = new System.Drawing.Font("Segoe UI", 8.25F);
			this.m_OKButton.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.m_OKButton.ImageIndex = 0;
			this.m_OKButton.Location = new System.Drawing.Point(531, 5);
			this.m_OKButton.Name = "m_OKButton";
			this.m_OKButton.Shortcut = System.Windows.Forms.Shortcut.None;
			this.m_OKButton.Size = new System.Drawing.Size(75, 24);
			this.m_OKButton.TabIndex = 0;
			this.m_OKButton.Text = "OK";
			this.m_OKButton.ToolTip = "";
			this.m_OKButton.UseVisualStyleBackColor = true;
			this.m_OKButton.Click += new System.EventHandler(this.m_OKButton_Click);
			// 
			// panel3
			// 
			this.zoneWorkspace1.SetZoneName(this.panel3, "RecordedViewBottomZone");
			this.panel3.AutoSize = true;
			this.panel3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel3.Location = new System.Drawing.Point(0, 93);
			this.panel3.MinimumSize = new System.Drawing.Size(657, 32);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(695, 32);
			this.panel3.TabIndex = 3;
			// 
			// panel2
			// 
			this.zoneWorkspace1.SetZoneName(this.panel2, "RecordedViewMiddleZone");
			this.panel2.AutoSize = true;
			this.panel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(0, 93);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(695, 0);
			this.panel2.TabIndex = 1;
			// 
			// panel1
			// 
			this.zoneWorkspace1.SetZoneName(this.panel1, "RecordedViewTopZone");
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(695, 93);
			this.panel1.TabIndex = 2;
			// 
			// RecordedDialogView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Controls.Add(this.zoneWorkspace1);
			this.MinimumSize = new System.Drawing.Size(695, 152);
			this.Name = "RecordedDialogView";
			this.Size = new System.Drawing.Size(695, 152);
			((System.ComponentModel.ISupportInitialize)(this.zoneWorkspace1)).EndInit();
			this.zoneWorkspace1.ResumeLayout(false);
			this.zoneWorkspace1.PerformLayout();
			this.panel4.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
        #endregion

        #region Controls

        private System.ComponentModel.IContainer components;
        private Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton m_CancelButton;
        private Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton m_OKButton;
        private Microsoft.Practices.CompositeUI.SmartParts.SmartPartInfoProvider infoProvider;
        /// <summary>
        /// Holds the three named zones and the button bar.
        /// </summary>
        private Microsoft.Practices.CompositeUI.WinForms.ZoneWorkspace zoneWorkspace1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel4;

        #endregion // Controls

        #region Public Properties

        /// <summary>
        /// Inject the view presenter
        /// </summary>
        [CreateNew]
        public RecordedDialogViewPresenter Presenter
        {
            get
            {
                return _presenter;
            }

            // Besides storing the presenter, the setter gives it this view, so the presenter can
            // call back through View.
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }
        #endregion // Public Properties
    }
}
