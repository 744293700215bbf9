/*
 * Shows workspace names in a list inside a dialog and lets the user reorder, load or delete them.
 * The injected presenter fills the list when the control loads. It reads the current order back
 * through Items whenever it saves that order: after a delete and when the control is disposed.
 * Loading and deleting are handed to the presenter by name. The public DeleteWorkSpace removes a
 * name from the list and may be called from any thread. The Up, Down, Load and Delete buttons
 * start disabled and are enabled only while an item is selected.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using emunType = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType;
using EventArgs = System.EventArgs;

namespace Syravex.Video.Modules.WorkSpace
{
    [SmartPart]
    public class ManageWorkSpaceView : UserControl, IManageWorkSpaceView
    {
        ManageWorkSpaceViewPresenter _presenter;
        private System.ComponentModel.IContainer components = null;
        private Panel panel1;
        private ListBox lstItems;
        private XPButton btnCancel;
        private XPButton btnLoad;
        private Panel panel2;
        private XPButton btnDelete;
        private Button btnDown;
        private Button btnUp;

        /// <summary>
        /// A presenter is created for the view
        /// </summary>
        [CreateNew]
        public ManageWorkSpaceViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                // Links the presenter back to this view. OnLoad, Dispose and every handler go
                // through _presenter, so they depend on this injection having happened first.
                _presenter.View = this;
            }
            get { return _presenter; }
        }

        public ManageWorkSpaceView()
        {
            InitializeComponent();
            InitializeControls();
            // Captions are localized after InitializeComponent, which would otherwise overwrite
            // them with the fixed English texts set in the designer code.
            btnDelete.Text = ReviewLocalizationManager.Instance.LocalizeString("Delete");
            btnCancel.Text = ReviewLocalizationManager.Instance.LocalizeString("Cancel");
            btnLoad.Text = ReviewLocalizationManager.Instance.LocalizeString("Load");
            this.HelpRequested += new HelpEventHandler(ManageWorkSpaceView_HelpRequested);
        }

        void ManageWorkSpaceView_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // The help key is chosen by the presenter, which publishes it as a global event.
            _presenter.HelpRequested();
        }


        private void InitializeControls()
        {
            // Up button
            btnUp.Image = Infrastructure.Interface.UI.SkinManager.Instance.GetImage("UpButton.Image.gif");
            btnUp.Click += new EventHandler(hUpButton_Click);
            // Down button
            btnDown.Image = Infrastructure.Interface.UI.SkinManager.Instance.GetImage("DownButton.Image.gif");
            btnDown.Click += new EventHandler(hDownButton_Click);

            // Replaces the LightSteelBlue background set in InitializeComponent with the skin's
            // colour for this view.
            lstItems.BackColor = SkinManager.Instance.GetColor("ManageWorkSpaceView", "BackgroundColor");
        }

        /// <summary>
        /// Moves the selected item in the list up one place
        /// </summary>
        private void hUpButton_Click(object sender, EventArgs e)
        {
            if (lstItems.SelectedIndex != -1)
            {
                // The button stays enabled on the first item, so this check is what stops the top
                // item from moving.
                if (lstItems.SelectedIndex != 0)
                {
                    int idx = lstItems.SelectedIndex;
                    object item = lstItems.SelectedItem;
                    lstItems.Items.Remove(lstItems.SelectedItem);
                    // Trace with [A,B,C] and C selected: removing C gives [A,B], and inserting at
                    // 1 gives [A,C,B]. Index 2 then selects B, and the decrement moves the
                    // selection to C at index 1, so the selection follows the moved item.
                    lstItems.Items.Insert(idx - 1, item);
                    lstItems.SelectedIndex = idx;
                    if (lstItems.SelectedIndex > 0)
                        lstItems.SelectedIndex--;
                }
            }
        }

        /// <summary>
        /// Moves the selected item in the list down one place
        /// </summary>
        private void hDownButton_Click(object sender, EventArgs e)
        {
            // The last item cannot move further down. Trace with [A,B,C] and A selected: removal
            // gives [B,C], and inserting at 1 gives [B,A,C]. Index 0 selects B, and the increment
            // moves the selection to A.
            if (lstItems.SelectedIndex < lstItems.Items.Count - 1)
            {
                int idx = lstItems.SelectedIndex;
                object item = lstItems.SelectedItem;
                lstItems.Items.Remove(lstItems.SelectedItem);
                lstItems.Items.Insert(idx + 1, item);
                lstItems.SelectedIndex = idx;

                if (lstItems.SelectedIndex < lstItems.Items.Count - 1)
                    lstItems.SelectedIndex++;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            // Init clears the list before OnViewReady refills it through AddItemToList. Reversing
            // these two calls would leave the list empty.
            Init();
            _presenter.OnViewReady();
            base.OnLoad(e);
        }

        private void Init()
        {
            lstItems.Items.Clear();

            // Enter then triggers Load and Escape triggers Cancel in the hosting form. The control
            // must already sit on a form when it loads.
            ParentForm.AcceptButton = this.btnLoad;
            ParentForm.CancelButton = this.btnCancel;
        }

        #region IManageWorkSpaceView Members

        public void AddItemToList(string itemName)
        {
            lstItems.Items.Add(itemName);
        }
        #endregion

        private void btnLoad_Click(object sender, EventArgs e)
        {
            if (lstItems.SelectedItem != null)
            {

                // Marks the host dialog as accepted, which for a modally shown form also closes
                // it. Without a selection nothing happens.
                ParentForm.DialogResult = DialogResult.OK;
                _presenter.LoadWorkSpace(lstItems.SelectedItem.ToString());
            }
        }

        private void lstItems_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lstItems.SelectedItem != null && lstItems.SelectedIndex != -1)
            {
                // All four buttons are switched together, so Up on the top item and Down on the
                // bottom item still rely on the checks in their click handlers.
                btnLoad.Enabled =  btnDelete.Enabled = btnDown.Enabled = btnUp.Enabled = true;
            
            }
            else
                btnLoad.Enabled = btnDelete.Enabled = btnDown.Enabled = btnUp.Enabled = false;
        }

        public List<string> Items
        {
             get {
                   // Builds a new list of the names in their current display order. The presenter
                   // stores it as the saved order, and changing the returned list does not touch
                   // the list box.
                   List<string> lstWrks = new List<string>();
                   for (int idx = 0; idx < lstItems.Items.Count; idx++)
                   {
                       lstWrks.Add(lstItems.Items[idx].ToString());
                   }
                   return lstWrks; 
                }
        }

        private void lstItems_MouseDoubleClick(object sender, MouseEventArgs e)
        {
          
            // The user can trigger a load by double clicking on an item in the list 
            int idx = lstItems.IndexFromPoint(e.Location);
            // IndexFromPoint gives -1 when the double click lands below the last item, so a double
            // click on empty space loads nothing.
            object target = (idx == -1) ? null : lstItems.Items[idx];

            if (target != null)
            {
                ParentForm.DialogResult = DialogResult.OK;
                _presenter.LoadWorkSpace(target.ToString());
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (lstItems.SelectedItem != null)
            {
                string msg = ReviewLocalizationManager.Instance.LocalizeString("Are you sure you want to delete current workspace?");
                // Only Yes deletes, while No and Cancel both leave everything as it is. The name
                // is removed from the list in DeleteWorkSpace, not here.
                DialogResult res = ExtendedMessageBox.ShowMessage(msg,
                        MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                if (res == DialogResult.Yes)
                {
                    _presenter.DeleteWorkSpace(lstItems.SelectedItem.ToString());
                }

                
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Update delete list
        /// </summary>
        public void DeleteWorkSpace(string workSpaceName)
        {
            if (InvokeRequired)
            {
                // A call from a non-UI thread is re-posted to the control's thread and returns at
                // once, so the removal then happens asynchronously.
                BeginInvoke(new GenericEventHandler<string>(DeleteWorkSpace), new object[] { workSpaceName });
                return;
            }
            lstItems.Items.Remove(workSpaceName);
            // Saving after the removal keeps the deleted name out of the stored order that the
            // presenter fills the list from next time.
            _presenter.SaveWorkspacesOrder();
        }

        protected override void Dispose(bool disposing)
        {
            // The current order is saved first, while the presenter is still alive, because it is
            // disposed further down.
            _presenter.SaveWorkspacesOrder();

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

        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.btnDelete = new XPButton();
            this.btnCancel = new XPButton();
            this.btnLoad = new XPButton();
            this.lstItems = new ListBox();
            this.panel2 = new Panel();
            this.btnDown = new Button();
            this.btnUp = new Button();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnDelete);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.btnLoad);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(5, 314);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(256, 44);
            this.panel1.TabIndex = 1;
            // 
            // btnDelete
            // 
            this.btnDelete.AccessibleName = "DeleteButton";
            this.btnDelete.AdjustImageLocation = new Point(0, 0);
            this.btnDelete.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnDelete.AutoFitText = false;
            this.btnDelete.BtnShape = emunType.BtnShape.Rectangle;
            this.btnDelete.BtnStyle = emunType.XPStyle.Blue;
            this.btnDelete.Enabled = false;
            this.btnDelete.Font = new Font("Microsoft Sans Serif", 8.25F);
            this.btnDelete.Location = new Point(5, 11);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Shortcut = Shortcut.None;
            this.btnDelete.Size = new Size(80, 24);
            this.btnDelete.TabIndex = 8;
            this.btnDelete.Text = "Delete";
            this.btnDelete.ToolTip = "";
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleName = "CancelButton";
            this.btnCancel.AdjustImageLocation = new Point(0, 0);
            this.btnCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnCancel.AutoFitText = false;
            this.btnCancel.BtnShape = emunType.BtnShape.Rectangle;
            this.btnCancel.BtnStyle = emunType.XPStyle.Blue;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Font = new Font("Microsoft Sans Serif", 8.25F);
            this.btnCancel.Location = new Point(173, 11);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Shortcut = Shortcut.None;
            this.btnCancel.Size = new Size(80, 24);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.ToolTip = "";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnLoad
            // 
            this.btnLoad.AccessibleName = "LoadButton";
            this.btnLoad.AdjustImageLocation = new Point(0, 0);
            this.btnLoad.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnLoad.AutoFitText = false;
            this.btnLoad.BtnShape = emunType.BtnShape.Rectangle;
            this.btnLoad.BtnStyle = emunType.XPStyle.Blue;
            this.btnLoad.DialogResult = DialogResult.OK;
            this.btnLoad.Enabled = false;
            this.btnLoad.Font = new Font("Microsoft Sans Serif", 8.25F);
            this.btnLoad.Location = new Point(89, 11);
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.Shortcut = Shortcut.None;
            this.btnLoad.Size = new Size(80, 24);
            this.btnLoad.TabIndex = 6;
            this.btnLoad.Text = "Load";
            this.btnLoad.ToolTip = "";
            this.btnLoad.Click += new EventHandler(this.btnLoad_Click);
            // 
            // lstItems
            // 
            this.lstItems.AccessibleName = "ManageWorkspacesList";
            this.lstItems.BackColor = Color.LightSteelBlue;
            this.lstItems.Dock = DockStyle.Left;
            this.lstItems.FormattingEnabled = true;
            this.lstItems.Location = new Point(5, 5);
            this.lstItems.Name = "lstItems";
            this.lstItems.Size = new Size(227, 309);
            this.lstItems.TabIndex = 2;
            this.lstItems.SelectedIndexChanged += new EventHandler(this.lstItems_SelectedIndexChanged);
            this.lstItems.MouseDoubleClick += new MouseEventHandler(this.lstItems_MouseDoubleClick);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnDown);
            this.panel2.Controls.Add(this.btnUp);
            this.panel2.Dock = DockStyle.Right;
            this.panel2.Location = new Point(233, 5);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(28, 309);
            this.panel2.TabIndex = 3;
            // 
            // btnDown
            // 
            this.btnDown.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnDown.BackColor = Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(252)))));
            this.btnDown.Enabled = false;
            this.btnDown.FlatStyle = FlatStyle.Flat;
            this.btnDown.Location = new Point(3, 153);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new Size(24, 150);
            this.btnDown.TabIndex = 1;
            this.btnDown.UseVisualStyleBackColor = false;
            // 
            // btnUp
            // 
            this.btnUp.BackColor = Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(252)))));
            this.btnUp.Enabled = false;
            this.btnUp.FlatStyle = FlatStyle.Flat;
            this.btnUp.Location = new Point(3, 0);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new Size(24, 150);
            this.btnUp.TabIndex = 0;
            this.btnUp.UseVisualStyleBackColor = false;
            // 
            // ManageWorkSpaceView
            // 
            this.AccessibleName = "";
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(221)))));
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.lstItems);
            this.Controls.Add(this.panel1);
            this.Name = "ManageWorkSpaceView";
            this.Padding = new Padding(5);
            this.Size = new Size(266, 363);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
