/*
 * Collects a new pattern name in a small dialog body and hands it to a presenter when Save is
 * clicked. ObjectBuilder injects the presenter through the Presenter property, which links the
 * two. OnLoad, F1 help and the Save click all call into the presenter, so it must be set before
 * the control is shown. Save starts disabled and only text edits enable it. Both buttons carry
 * dialog results that close a hosting modal form.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using Syravex.Video.Modules.Infrastructure.UI.Controls;
using emunType = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;

using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace Syravex.Video.Modules.Ptz
{
    /// <summary>
    /// Marks this control as a smart part so the Composite UI host can show it in a workspace.
    /// </summary>
    [SmartPart()]
    public class SavePatternView : UserControl, ISavePatternView
    {
        private SavePatternViewPresenter _presenter;

        private IContainer components;
        private TextBox m_txtBoxNewName;
        private Label labelNewPatternName;
        private XPButton btnCancel;
        private XPButton btnSave;

        public SavePatternView()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because the controls it relabels are created there;
            // it replaces the designer's English texts.
            LocalizeView();

            // F1 help goes through the presenter, which must be injected before the user can press
            // it.
            HelpRequested += new HelpEventHandler(SavePatternView_HelpRequested);
        }

        void SavePatternView_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            _presenter.HelpRequested();
        }

        private void LocalizeView()
        {
            btnSave.Text = ReviewLocalizationManager.Instance.LocalizeString("Save");
            btnCancel.Text = ReviewLocalizationManager.Instance.LocalizeString("Cancel");
            labelNewPatternName.Text = ReviewLocalizationManager.Instance.LocalizeString("New Pattern Name:");
        }

        /// <summary>
        /// The presenter is told before base.OnLoad, so it runs ahead of any Load handlers.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            _presenter.OnViewReady();
            base.OnLoad(e);
        }

        private void m_txtBoxNewName_TextChanged(object sender, EventArgs e)
        {
            // Save stays disabled for blank or whitespace-only names, matching the trimmed getter
            // below.
            btnSave.Enabled = (m_txtBoxNewName.Text.Trim().Length > 0);
        }

        #region ISavePatternView Members

        /// <summary>
        /// Callers read the trimmed value, and btnSave_Click passes that trimmed value on to the
        /// presenter.
        /// </summary>
        public string PatternName
        {
            // Trimmed on read, so "  Tour 1 " comes back as "Tour 1"; the setter stores the text
            // as given.
            get { return m_txtBoxNewName.Text.Trim(); }
            // Assigning the text raises TextChanged, so setting a non-blank name here also enables
            // Save.
            set { m_txtBoxNewName.Text = value; }
        }

        #endregion

        #region ====================== Open/Close Events ======================

        /// <summary>
        /// The Click handler runs before the hosting form closes on the OK result, so the presenter
        /// holds the name by the time the caller reads it.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Only copies the name to the presenter; the dialog closes through the button's OK
            // result.
            _presenter.PatternName = PatternName;
        }

        #endregion

        #region ====================== Presenter Object ======================

        /// <summary>
        /// ObjectBuilder builds a fresh presenter for each view and assigns it here, which links it
        /// back to this view.
        /// </summary>
        [CreateNew()]
        public SavePatternViewPresenter Presenter
        {
            get { return _presenter; }
            set
            {
                _presenter = value;
                // The back-link is set here, so the presenter can reach this view as soon as
                // ObjectBuilder injects it.
                _presenter.View = this;
            }
        }

        #endregion

        #region ====================== Garbage ======================

        /// <summary>
        /// The presenter is disposed with the view, since each view owns its own instance.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_presenter != null)
                    _presenter.Dispose();

                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.m_txtBoxNewName = new TextBox();
            this.labelNewPatternName = new Label();
            this.btnCancel = new XPButton();
            this.btnSave = new XPButton();
            this.SuspendLayout();
            // 
            // m_txtBoxNewName
            // 
            this.m_txtBoxNewName.Location = new Point(12, 49);
            this.m_txtBoxNewName.MaxLength = 40;
            this.m_txtBoxNewName.Name = "m_txtBoxNewName";
            this.m_txtBoxNewName.Size = new Size(289, 20);
            this.m_txtBoxNewName.TabIndex = 13;
            this.m_txtBoxNewName.TextChanged += new EventHandler(this.m_txtBoxNewName_TextChanged);
            // 
            // labelNewPatternName
            // 
            this.labelNewPatternName.Font = new Font(ReviewHelper.Instance.NGFontName, 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.labelNewPatternName.Location = new Point(19, 17);
            this.labelNewPatternName.Name = "labelNewPatternName";
            this.labelNewPatternName.Size = new Size(258, 16);
            this.labelNewPatternName.TabIndex = 12;
            this.labelNewPatternName.Text = "New Pattern Name:";
            // 
            // btnCancel
            // 
            this.btnCancel.AdjustImageLocation = new Point(0, 0);
            this.btnCancel.AutoFitText = false;
            this.btnCancel.BtnShape = emunType.BtnShape.Rectangle;
            this.btnCancel.BtnStyle = emunType.XPStyle.Blue;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Font = new Font(ReviewHelper.Instance.NGFontName, 8.25F, FontStyle.Bold);
            this.btnCancel.Location = new Point(226, 81);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Shortcut = Shortcut.None;
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 53;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.ToolTip = "";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnSave
            // 
            this.btnSave.AdjustImageLocation = new Point(0, 0);
            this.btnSave.AutoFitText = false;
            this.btnSave.BtnShape = emunType.BtnShape.Rectangle;
            this.btnSave.BtnStyle = emunType.XPStyle.Blue;
            this.btnSave.DialogResult = DialogResult.OK;
            this.btnSave.Enabled = false;
            this.btnSave.Font = new Font(ReviewHelper.Instance.NGFontName, 8.25F, FontStyle.Bold);
            this.btnSave.Location = new Point(12, 81);
            this.btnSave.Name = "btnSave";
            this.btnSave.Shortcut = Shortcut.None;
            this.btnSave.Size = new Size(75, 23);
            this.btnSave.TabIndex = 52;
            this.btnSave.Text = "Save";
            this.btnSave.ToolTip = "";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // SavePatternView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(220, 220, 221);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.m_txtBoxNewName);
            this.Controls.Add(this.labelNewPatternName);
            this.Name = "SavePatternView";
            this.Size = new Size(309, 116);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
