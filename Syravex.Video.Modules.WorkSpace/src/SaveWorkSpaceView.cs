/*
 * User control in which the user names a workspace and saves it. The builder injects a presenter
 * through the Presenter property, which links it back to this view. Load notifies the presenter,
 * Save passes the text to it, and F1 help is relayed to it. Save stays disabled until the text box
 * holds a non-whitespace character. Texts are localized and controls repositioned at construction.
 * On load the hosting form takes Save and Cancel as its Enter and Escape buttons.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Infrastructure.UI;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.UI.Controls;

namespace Syravex.Video.Modules.WorkSpace
{
    [SmartPart]
    public class SaveWorkSpaceView : UserControl, ISaveWorkSpace
    {
        #region Fields (3)

        SaveWorkSpacePresenter _presenter;
        private IContainer components;
        private TextBox txtWorkSpaceName;
        private Label lblFavorite;
        private XPButton btnSave;
        private XPButton btnCancel;
        private Label lblWorkSpaceName;

        #endregion Fields
        #region Constructors (1)

        public SaveWorkSpaceView()
        {
            // This must run first, because the lines that follow set properties on the controls it
            // creates.
            InitializeComponent();
            btnCancel.Text = ReviewLocalizationManager.Instance.LocalizeString("Cancel");
            btnSave.Text = ReviewLocalizationManager.Instance.LocalizeString("Save");
            InitView();
            this.HelpRequested += new HelpEventHandler(SaveWorkSpaceView_HelpRequested);

            // This runs after InitView and overrides its text box placement, keeping only the Y
            // position and height. For example, a label at X 11 and 100 wide puts the box at X
            // 116, and with this control 421 wide the box becomes 300 wide.
            txtWorkSpaceName.Location = new Point(lblWorkSpaceName.Location.X + lblWorkSpaceName.Width + 5, txtWorkSpaceName.Location.Y);
            txtWorkSpaceName.Size = new Size(this.Width - txtWorkSpaceName.Location.X - 5, txtWorkSpaceName.Height);
        }

        #endregion Constructors
        #region Properties (1)
        /// <summary>
        /// Gets and sets _presenter
        /// </summary>
        [CreateNew]
        public SaveWorkSpacePresenter Presenter
        {
            get
            {
                return _presenter;
            }
            set
            {
                _presenter = value;
                // Setting View here is the only link from the presenter back to this control, so a
                // presenter assigned any other way must pass through this setter.
                _presenter.View = this;
            }
        }

        #endregion Properties
        #region Event Handling (3)

        void SaveWorkSpaceView_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            _presenter.HelpRequested();
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.UserControl.Load" /> event
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs" /> that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            // The presenter is told before base.OnLoad raises the Load event to other handlers.
            _presenter.OnViewReady();
            base.OnLoad(e);
            // Clearing the name keeps Save disabled, so every load starts with an empty, unsavable
            // name.
            Init();
            // ParentForm is null when the control is not hosted on a Form; in that case Enter and
            // Escape get no default buttons.
            if (this.ParentForm != null)
            {
                this.ParentForm.AcceptButton = btnSave;
                this.ParentForm.CancelButton = btnCancel;
            }
        }

        private void Init()
        {
            txtWorkSpaceName.Text = String.Empty;
        }

        private void InitView()
        {
            // The period is appended after localization, so it is not part of the lookup key.
            lblFavorite.Text = ReviewLocalizationManager.Instance.LocalizeString("Add this Workspace to your favorites list") + ".";
            lblFavorite.Location = ReviewLocalizationManager.Instance.GetDynamicLocation(lblFavorite, "Syravex.Video.Modules.WorkSpace");
            lblWorkSpaceName.Text = ReviewLocalizationManager.Instance.LocalizeString("WorkSpace Name:");
            lblWorkSpaceName.Location = ReviewLocalizationManager.Instance.GetDynamicLocation(lblWorkSpaceName, "Syravex.Video.Modules.WorkSpace");
            // The text box size and location set here are later overridden in the constructor,
            // except for the Y position and height.
            txtWorkSpaceName.Size = ReviewLocalizationManager.Instance.GetDynamicSize(txtWorkSpaceName, "Syravex.Video.Modules.WorkSpace");
            txtWorkSpaceName.Location = ReviewLocalizationManager.Instance.GetDynamicLocation(txtWorkSpaceName, "Syravex.Video.Modules.WorkSpace");
        }

        #endregion Event Handling
        #region Methods (1)

        // Protected methods (1) 

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.UserControl" /> and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">True to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_presenter != null)
                {
                    // The view disposes the presenter it was given along with itself.
                    _presenter.Dispose();
                }
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Methods

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtWorkSpaceName = new System.Windows.Forms.TextBox();
            this.lblFavorite = new System.Windows.Forms.Label();
            this.lblWorkSpaceName = new System.Windows.Forms.Label();
            this.btnCancel = new Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton();
            this.btnSave = new Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton();
            this.SuspendLayout();
            // 
            // txtWorkSpaceName
            // 
            this.txtWorkSpaceName.AccessibleName = "WorkspaceName";
            this.txtWorkSpaceName.Location = new System.Drawing.Point(167, 61);
            this.txtWorkSpaceName.Name = "WorkspaceName";
            this.txtWorkSpaceName.Size = new System.Drawing.Size(242, 20);
            this.txtWorkSpaceName.TabIndex = 1;
            this.txtWorkSpaceName.TextChanged += new System.EventHandler(this.txtWorkSpaceName_TextChanged);
            // 
            // lblFavorite
            // 
            this.lblFavorite.AutoSize = true;
            this.lblFavorite.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFavorite.Location = new System.Drawing.Point(11, 16);
            this.lblFavorite.Name = "lblFavorite";
            this.lblFavorite.Size = new System.Drawing.Size(0, 19);
            this.lblFavorite.TabIndex = 2;
            // 
            // lblWorkSpaceName
            // 
            this.lblWorkSpaceName.AutoSize = true;
            this.lblWorkSpaceName.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWorkSpaceName.Location = new System.Drawing.Point(11, 62);
            this.lblWorkSpaceName.Name = "lblWorkSpaceName";
            this.lblWorkSpaceName.Size = new System.Drawing.Size(0, 19);
            this.lblWorkSpaceName.TabIndex = 8;
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleName = "CancelButton";
            this.btnCancel.AdjustImageLocation = new System.Drawing.Point(0, 0);
            this.btnCancel.AutoFitText = false;
            this.btnCancel.BtnShape = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.BtnShape.Rectangle;
            this.btnCancel.BtnStyle = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.XPStyle.Default;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.btnCancel.Location = new System.Drawing.Point(329, 97);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Shortcut = System.Windows.Forms.Shortcut.None;
            this.btnCancel.Size = new System.Drawing.Size(80, 24);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.ToolTip = "";
            // 
            // btnSave
            // 
            this.btnSave.AccessibleName = "SaveButton";
            this.btnSave.AdjustImageLocation = new System.Drawing.Point(0, 0);
            this.btnSave.AutoFitText = false;
            this.btnSave.BtnShape = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.BtnShape.Rectangle;
            this.btnSave.BtnStyle = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.XPStyle.Default;
            this.btnSave.Enabled = false;
            this.btnSave.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.btnSave.Location = new System.Drawing.Point(231, 97);
            this.btnSave.Name = "btnSave";
            this.btnSave.Shortcut = System.Windows.Forms.Shortcut.None;
            this.btnSave.Size = new System.Drawing.Size(80, 24);
            this.btnSave.TabIndex = 6;
            this.btnSave.Text = "Save";
            this.btnSave.ToolTip = "";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // SaveWorkSpaceView
            // 
            this.AccessibleName = "";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(221)))));
            this.Controls.Add(this.lblWorkSpaceName);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.lblFavorite);
            this.Controls.Add(this.txtWorkSpaceName);
            this.Name = "SaveWorkSpaceView";
            this.Size = new System.Drawing.Size(421, 133);
            this.ResumeLayout(false);
            this.PerformLayout();

        }



        private void txtWorkSpaceName_TextChanged(object sender, EventArgs e)
        {
            // Trimming keeps names made only of spaces from enabling Save.
            if (txtWorkSpaceName.Text.Trim().Length > 0)
            {
                btnSave.Enabled = true;
            }
            else
            {
                btnSave.Enabled = false;
            }
        }
        private void btnSave_Click(object sender, EventArgs e)
        {
            _presenter.SaveWorkSpace(txtWorkSpaceName.Text);
        }


        #endregion
    }
}
