/*
 * User control for creating an investigation from a name, a description, a site and two flags. The
 * injected presenter fills the site list through InitSitesList and can preselect an entry with
 * SetSelectedSiteByIndex. Submit checks that name and site are filled and passes the values and
 * the selected site's ID to the presenter. OnLoad calls the presenter's OnViewReady, so the
 * presenter must be injected through the Presenter setter before the control loads. The presenter
 * is disposed together with the control.
 */
using System.Collections.Generic;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.UI.Controls;

namespace Syravex.Video.Modules.InvestigationManagement
{
    [Microsoft.Practices.CompositeUI.SmartParts.SmartPart]
    public class AddNewInvestigationView : System.Windows.Forms.UserControl, IAddNewInvestigationView
    {
        private AddNewInvestigationViewPresenter _presenter;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.Label lblSite;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.CheckBox chkSensitive;
        private System.Windows.Forms.CheckBox chkReadOnly;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.TextBox txtDescription;
        private System.Windows.Forms.ComboBox cmbSite;
        private System.Windows.Forms.Button btnSubmit;

        public AddNewInvestigationView()
        {
            this.InitializeComponent();

            // Set after InitializeComponent because the controls exist only from that call on.
            this.chkSensitive.AccessibleName = "chkSensitiveAccessible";
            this.chkReadOnly.AccessibleName = "chkReadOnlyAccessible";
            this.btnSubmit.AccessibleName = "btnSubmitAccessible";

            lblDescription.Text = ReviewLocalizationManager.Instance.LocalizeString("Description");
            lblName.Text = ReviewLocalizationManager.Instance.LocalizeString("Name");
            lblSite.Text = ReviewLocalizationManager.Instance.LocalizeString("Site");
            chkReadOnly.Text = ReviewLocalizationManager.Instance.LocalizeString("Read Only");
            // The position is computed after the label text is localized, since the translated
            // text can change the checkbox width.
            chkReadOnly.Location = ReviewLocalizationManager.Instance.GetDynamicLocation(chkReadOnly, "Syravex.Video.Modules.InvestigationManagement");

            chkSensitive.Text = ReviewLocalizationManager.Instance.LocalizeString("Sensitive");
            chkSensitive.Location =ReviewLocalizationManager.Instance.GetDynamicLocation(chkSensitive, "Syravex.Video.Modules.InvestigationManagement");
            btnSubmit.Text = ReviewLocalizationManager.Instance.LocalizeString("Submit");

            // F1 help on the control is forwarded to the presenter.
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.AddNewInvestigationView_HelpRequested);
        }

        private void AddNewInvestigationView_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
            _presenter.HelpRequested();
        }

        protected override void OnLoad(System.EventArgs e)
        {
            // The presenter is readied before base.OnLoad raises the Load event, so it has run
            // before any Load handler.
            _presenter.OnViewReady();
            base.OnLoad(e);
        }

        private void btnSubmit_Click(object sender, System.EventArgs e)
        {
            // With the DropDownList style, cmbSite.Text is empty until an item is selected, so
            // this check also catches a missing site.
            if (string.IsNullOrEmpty(txtName.Text) || string.IsNullOrEmpty(cmbSite.Text))
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Investigation name and site must be filled"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }
            SitesComboItem sItem = cmbSite.SelectedItem as SitesComboItem;
            // Stays null if the selected item is not a SitesComboItem; the description may be
            // passed empty.
            string siteID = null;

            if (sItem != null)
            {
                siteID = sItem.Site.SiteID;
            }

            _presenter.SaveNewInvestigationRequest(txtName.Text, txtDescription.Text, chkReadOnly.Checked, chkSensitive.Checked, siteID);
        }

        #region IAddNewInvestigationView Members

        /// <summary>
        /// Items are appended without clearing, so a second call lists the sites twice.
        /// </summary>
        public void InitSitesList(IList<IReviewSiteInformation> sites)
        {
            foreach (IReviewSiteInformation site in sites)
            {
                this.cmbSite.Items.Add(new SitesComboItem(site));
            }
        }

        public void SetSelectedSiteByIndex(int index)
        {
            // Standard ComboBox rules apply: -1 clears the selection, and indexes outside -1 to
            // Count-1 throw ArgumentOutOfRangeException.
            this.cmbSite.SelectedIndex = index;
        }
        #endregion

        /// <summary>
        /// Wraps a site so the combo box shows its name through ToString while the site object
        /// stays reachable on submit.
        /// </summary>
        public class SitesComboItem
        {
            private IReviewSiteInformation m_Site;
            public IReviewSiteInformation Site { get { return m_Site; } set { m_Site = value; } }

            public SitesComboItem(IReviewSiteInformation site)
            {
                m_Site = site;
            }

            public override string ToString()
            {
                return m_Site.Name;
            }
        }

        /// <summary>
        /// Wired to Load in InitializeComponent and does nothing; OnLoad does the presenter setup.
        /// </summary>
        private void AddNewInvestigationView_Load(object sender, System.EventArgs e)
        {
        }

        private void cmbSite_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }

        private void lblSite_Click(object sender, System.EventArgs e)
        {
        }


        protected override void Dispose(bool disposing)
        {
            // The presenter's lifetime is tied to the view's, so it is disposed here along with
            // the designer components.
            if (disposing && _presenter != null)
                _presenter.Dispose();
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblName = new System.Windows.Forms.Label();
            this.lblSite = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.chkSensitive = new System.Windows.Forms.CheckBox();
            this.chkReadOnly = new System.Windows.Forms.CheckBox();
            this.lblDescription = new System.Windows.Forms.Label();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.cmbSite = new System.Windows.Forms.ComboBox();
            this.btnSubmit = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(15, 14);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(35, 13);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "Name";
            // 
            // lblSite
            // 
            this.lblSite.AutoSize = true;
            this.lblSite.Location = new System.Drawing.Point(15, 53);
            this.lblSite.Name = "lblSite";
            this.lblSite.Size = new System.Drawing.Size(25, 13);
            this.lblSite.TabIndex = 1;
            this.lblSite.Text = "Site";
            this.lblSite.Click += new System.EventHandler(this.lblSite_Click);
            // 
            // txtName
            // 
            this.txtName.AccessibleName = "txtName";
            this.txtName.Location = new System.Drawing.Point(90, 14);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(181, 20);
            this.txtName.TabIndex = 1;
            // 
            // chkSensitive
            // 
            this.chkSensitive.AutoSize = true;
            this.chkSensitive.Location = new System.Drawing.Point(318, 17);
            this.chkSensitive.Name = "chkSensitive";
            this.chkSensitive.Size = new System.Drawing.Size(69, 17);
            this.chkSensitive.TabIndex = 4;
            this.chkSensitive.Text = "Sensitive";
            this.chkSensitive.UseVisualStyleBackColor = true;
            // 
            // chkReadOnly
            // 
            this.chkReadOnly.AutoSize = true;
            this.chkReadOnly.Location = new System.Drawing.Point(318, 49);
            this.chkReadOnly.Name = "chkReadOnly";
            this.chkReadOnly.Size = new System.Drawing.Size(76, 17);
            this.chkReadOnly.TabIndex = 5;
            this.chkReadOnly.Text = "Read Only";
            this.chkReadOnly.UseVisualStyleBackColor = true;
            // 
            // lblDescription
            // 
            this.lblDescription.Location = new System.Drawing.Point(15, 86);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(69, 23);
            this.lblDescription.TabIndex = 4;
            this.lblDescription.Text = "Description";
            // 
            // txtDescription
            // 
            this.txtDescription.Location = new System.Drawing.Point(90, 86);
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(297, 20);
            this.txtDescription.TabIndex = 3;
            // 
            // cmbSite
            // 
            this.cmbSite.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSite.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.cmbSite.FormattingEnabled = true;
            this.cmbSite.Location = new System.Drawing.Point(90, 47);
            this.cmbSite.Name = "cmbSite";
            this.cmbSite.Size = new System.Drawing.Size(181, 21);
            this.cmbSite.TabIndex = 2;
            this.cmbSite.SelectedIndexChanged += new System.EventHandler(this.cmbSite_SelectedIndexChanged); 
            // 
            // btnSubmit
            // 
            this.btnSubmit.Location = new System.Drawing.Point(306, 121);
            this.btnSubmit.Name = "btnSubmit";
            this.btnSubmit.Size = new System.Drawing.Size(81, 23);
            this.btnSubmit.TabIndex = 6;
            this.btnSubmit.Text = "Submit";
            this.btnSubmit.UseVisualStyleBackColor = true;
            this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
            // 
            // AddNewInvestigationView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(220, 220, 221);
            this.Controls.Add(this.btnSubmit);
            this.Controls.Add(this.cmbSite);
            this.Controls.Add(this.txtDescription);
            this.Controls.Add(this.chkSensitive);
            this.Controls.Add(this.chkReadOnly);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblSite);
            this.Controls.Add(this.lblName);
            this.Name = "AddNewInvestigationView";
            this.Size = new System.Drawing.Size(409, 156);
            this.Load += new System.EventHandler(this.AddNewInvestigationView_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// CreateNew makes the builder create a new presenter for each view and inject it here. The
        /// setter also points the presenter's View back at this control.
        /// </summary>
        [CreateNew]
        public AddNewInvestigationViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }
    }
}
