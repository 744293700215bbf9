/*
 * Lists the other investigations a user can attach to the current investigation, and passes the
 * selected ones to the presenter. The Presenter setter links the presenter back to this view, and
 * OnLoad relies on that link. OnLoad asks the presenter to load investigations, and the presenter
 * later calls AddInvestigationsToList to fill the list box. Add and Finish gather the selected
 * items and hand them to AddInvestigationAttachments. The presenter then calls
 * RemoveInvestigationsFromList so that attached entries leave the list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using emunType = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType;
using System.Windows.Forms;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.UI;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

using Syravex.Video.Modules.InvestigationManagement.Entities;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.MultiSite;

namespace Syravex.Video.Modules.InvestigationManagement
{
    [SmartPart]
    public class InvestigationAttachmentView : UserControl, IInvestigationAttachmentView
    {        
        /// <summary>
        /// Becomes true after the first visibility change resizes the list box, so later show or
        /// hide events leave its height alone.
        /// </summary>
        bool GUIUpdated = false;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblExisitngList;
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.GroupBox groupBox1;
        private XPButton btnFinish;
        private XPButton btnAdd;

        public InvestigationAttachmentView()
        {
            InitializeComponent();
            this.listBox1.AccessibleName = "InvestigationAttachmentlist";
            this.btnFinish.AccessibleName = "InvestigationAttachmentbtnFinish";

            // A selection enables Add. Only ClearData and OnLoad disable it again, so clearing the
            // selection by hand leaves Add enabled.
            listBox1.SelectedIndexChanged +=new EventHandler(listBox1_SelectedIndexChanged);
            btnAdd.Text = ReviewLocalizationManager.Instance.LocalizeString(btnAdd.Text);
            lblExisitngList.Text = ReviewLocalizationManager.Instance.LocalizeString(lblExisitngList.Text);
            groupBox1.Text = ReviewLocalizationManager.Instance.LocalizeString(groupBox1.Text);
            btnFinish.Text = ReviewLocalizationManager.Instance.LocalizeString(btnFinish.Text);
            
            // The same Dpix factor scales both width and height.
            ScaleControl(new SizeF(ReviewHelper.Instance.Dpix,ReviewHelper.Instance.Dpix),BoundsSpecified.All);
            // Set after scaling, so the scaled size becomes the smallest size the control allows.
            MinimumSize = Size;
        }
        
     
        
        void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listBox1.SelectedItem != null)
            {
                btnAdd.Enabled = true;
            }
        }
        public void ClearData()
        {
            listBox1.ClearSelected();
            btnAdd.Enabled = false; 
        }

        protected override void OnLoad(EventArgs e)
        {
            // Loading may finish later on another thread, so the list can fill after Add has been
            // disabled below.
            _presenter.OnViewReady();

            btnAdd.Enabled = false;
            base.OnLoad(e);
        }


        InvestigationAttachmentViewPresenter _presenter;

        [CreateNew]
        public InvestigationAttachmentViewPresenter Presenter
        {
            get { return _presenter; }
            set
            {
                _presenter = value;
                // Links the presenter back to this view, so the presenter can call
                // AddInvestigationsToList and RemoveInvestigationsFromList.
                _presenter.View = this;
            }
        }

        #region IInvestigationAttachmentView Members

        public void AddInvestigationsToList(IList<IReviewInvestigation> investigations)
        {
            // The current investigation comes from the root work item state, and its ResourceID is
            // read for every item. That entry must therefore hold an IReviewInvestigation whenever
            // the incoming list is non-empty.
            IReviewInvestigation cureInvestigation = _presenter.WorkItem.RootWorkItem.State["CurrentInvestigation"] as IReviewInvestigation;
            foreach (IReviewInvestigation investigation in investigations)
            {
                // Skips the current investigation, so it can never be offered as an attachment to
                // itself.
                if (investigation.ResourceID != cureInvestigation.ResourceID)
                {
                    listBox1.Items.Add(new InvestigationListItem(investigation));
                }

            }
        }

        #endregion

        private void btnFinish_Click(object sender, EventArgs e)
        {
            InvestigationModuleController controller = (_presenter.WorkItem as ControlledWorkItem<InvestigationModuleController>).Controller;
            // Without the privilege for the current investigation's site, nothing is attached and
            // the dialog stays open. With it, an empty selection still closes the dialog with OK.
            if (controller.ActionCatalog.CanExecute("PriviligeInvestigationManagement", _presenter.WorkItem, controller.CurrentInvestigation.SiteID, null))
            {
                AddAttachments();
                this.ParentForm.DialogResult = DialogResult.OK;
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            AddAttachments();
            // Clears the selection and disables Add until the user selects again.
            ClearData();
        }

        private void AddAttachments()
        {
            IList<IReviewInvestigation> list = new List<IReviewInvestigation>();
            // The list box uses MultiExtended selection, so several investigations can go to the
            // presenter in one call.
            foreach (object reviewObject in listBox1.SelectedItems)
            {
                list.Add((reviewObject as InvestigationListItem).Investigation);
            }
            _presenter.AddInvestigationAttachments(list);
        }

        /// <summary>
        /// Rebuilds the list without the given investigations. For example, items A, B, C with
        /// investigations {B} become A, C. Contains matches entries by their Equals, and
        /// AddInvestigationsToList applies the current-investigation filter again.
        /// </summary>
        public void RemoveInvestigationsFromList(IList<IReviewInvestigation> investigations)
        {
            
            List<IReviewInvestigation> updatedInvestigations = new List<IReviewInvestigation>();
            //Converting listinvestigation views to business entity objects.        
            foreach (InvestigationListItem inv in listBox1.Items)
            {
                updatedInvestigations.Add(inv.Investigation);    
            }
            //Filter investigation list by removing new attachments.
            List<IReviewInvestigation> newInvestigations = updatedInvestigations.FindAll(p => !investigations.Contains(p));    
            //Clearing old investigation attachments.
            listBox1.Items.Clear();
            //Adding filtered new attachments.
            AddInvestigationsToList(newInvestigations);
        }

        //This Implementation is to update view on resolution change after window is loaded
        private void InvestigationAttachmentView_VisibleChanged(object sender, EventArgs e)
        {
            if (!GUIUpdated)
            {
                using (Graphics graphics = CreateGraphics())
                {
                    // Stretches the list to end 20 pixels above the Add button. With the designer
                    // values (Add at Y 350, list at Y 55), the height becomes 350 - 20 - 55 = 275.
                    listBox1.Size = new Size(listBox1.Width, btnAdd.Location.Y - 20 - listBox1.Location.Y);
                    GUIUpdated = true;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The view owns its presenter and disposes it along with itself.
                if (this._presenter != null)
                    this._presenter.Dispose();

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblExisitngList = new System.Windows.Forms.Label();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnAdd = new XPButton();
            this.btnFinish = new XPButton();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblExisitngList
            // 
            this.lblExisitngList.AutoSize = true;
            this.lblExisitngList.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblExisitngList.Location = new System.Drawing.Point(6, 25);
            this.lblExisitngList.MaximumSize = new System.Drawing.Size(220, 30);
            this.lblExisitngList.Name = "lblExisitngList";
            this.lblExisitngList.Size = new System.Drawing.Size(220, 13);
            this.lblExisitngList.TabIndex = 0;
            this.lblExisitngList.Text = "Select an investigation to add as attachment:";
            // 
            // listBox1
            // 
            this.listBox1.AccessibleName = "listBox1";
            this.listBox1.FormattingEnabled = true;
            this.listBox1.ItemHeight = 16;
            this.listBox1.Location = new System.Drawing.Point(9, 55);
            this.listBox1.Name = "listBox1";
            this.listBox1.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listBox1.Size = new System.Drawing.Size(226, 260);
            this.listBox1.TabIndex = 1;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnAdd);
            this.groupBox1.Controls.Add(this.btnFinish);
            this.groupBox1.Controls.Add(this.listBox1);
            this.groupBox1.Controls.Add(this.lblExisitngList);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(245, 383);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Existing Investigations";
            // 
            // btnAdd
            // 
            this.btnAdd.AccessibleName = "btnAdd";
            this.btnAdd.AdjustImageLocation = new System.Drawing.Point(0, 0);
            this.btnAdd.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnAdd.AutoFitText = false;
            this.btnAdd.BtnShape = emunType.BtnShape.Rectangle;
            this.btnAdd.BtnStyle = emunType.XPStyle.Default;
            this.btnAdd.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.btnAdd.Location = new System.Drawing.Point(62, 350);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Shortcut = System.Windows.Forms.Shortcut.None;
            this.btnAdd.Size = new System.Drawing.Size(75, 25);
            this.btnAdd.TabIndex = 5;
            this.btnAdd.Text = "Add";
            this.btnAdd.ToolTip = "";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnFinish
            // 
            this.btnFinish.AdjustImageLocation = new System.Drawing.Point(0, 0);
            this.btnFinish.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnFinish.AutoFitText = false;
            this.btnFinish.BtnShape = emunType.BtnShape.Rectangle;
            this.btnFinish.BtnStyle = emunType.XPStyle.Default;
            this.btnFinish.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.btnFinish.Location = new System.Drawing.Point(160, 350);
            this.btnFinish.Name = "btnFinish";
            this.btnFinish.Shortcut = System.Windows.Forms.Shortcut.None;
            this.btnFinish.Size = new System.Drawing.Size(75, 25);
            this.btnFinish.TabIndex = 4;
            this.btnFinish.Text = "Finish";
            this.btnFinish.ToolTip = "";
            this.btnFinish.Click += new System.EventHandler(this.btnFinish_Click);
            // 
            // InvestigationAttachmentView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "InvestigationAttachmentView";
            this.Size = new System.Drawing.Size(245, 383);
            this.VisibleChanged += new System.EventHandler(this.InvestigationAttachmentView_VisibleChanged);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        #region Data Types
        /// <summary>
        /// Wraps an investigation so the list box shows its Name through ToString, while the entity
        /// stays reachable for AddAttachments.
        /// </summary>
        class InvestigationListItem
        {
            IReviewInvestigation _investigation;
            public IReviewInvestigation Investigation
            {
                get { return _investigation; }
                set { _investigation = value; }
            }

            public override string ToString()
            {
                return _investigation.Name;
            }

            public InvestigationListItem(IReviewInvestigation inv)
            {
                _investigation = inv;
            }
        }
        #endregion

    }

}
