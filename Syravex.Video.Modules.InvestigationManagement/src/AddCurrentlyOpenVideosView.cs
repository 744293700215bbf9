/*
 * Lets the user pick items into an investigation with two lists. InitItemsList fills the left
 * list, and the >> and << buttons move selected items between the two lists. Add sends everything
 * in the right list to the presenter and then moves those items back to the left list. Finish
 * sends the right list and closes the parent form with OK. Add and Finish first check the
 * investigation privilege against the current investigation's site through the controller's action
 * catalog, and return without doing anything if it is denied.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.InvestigationManagement.Properties;
using Syravex.Video.Modules.Infrastructure.UI;
using Syravex.Video.Modules.InvestigationManagement.UIEntities;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;

namespace Syravex.Video.Modules.InvestigationManagement
{
    [SmartPart]
    public partial class AddCurrentlyOpenVideosView : UserControl, IAddCurrentlyOpenVideosView
    {
        private bool GUIUpdated = false;

        private AddCurrentlyOpenVideosViewPresenter _presenter;
        /// <summary>
        /// ObjectBuilder creates the presenter because of [CreateNew]. The setter links the
        /// presenter back to this view, so it must run before OnLoad, which calls
        /// _presenter.OnViewReady.
        /// </summary>
        [CreateNew]
        public AddCurrentlyOpenVideosViewPresenter Presenter
        {
            get { return _presenter; }
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        public AddCurrentlyOpenVideosView()
        {
            InitializeComponent();
            btnAddAttachments.AccessibleName = "btnAddAttachments";
            btnAdd.AccessibleName = "btnAdd";
            btnNext.AccessibleName= "btnNext";
            LeftVideoList.AccessibleName = "LeftVideoList";
            this.HelpRequested += new HelpEventHandler(AddCurrentlyOpenVideosView_HelpRequested);
            // The text set in the designer is passed to LocalizeString and replaced with the
            // result. The >> and << captions are left as they are.
            btnNext.Text = ReviewLocalizationManager.Instance.LocalizeString(btnNext.Text);
            this.groupBox1.Text = ReviewLocalizationManager.Instance.LocalizeString(this.groupBox1.Text);
            btnAddAttachments.Text = ReviewLocalizationManager.Instance.LocalizeString(btnAddAttachments.Text);

            // Both lists get their own ImageList, filled with the same three images in the same
            // order. An item's ImageIndex therefore shows the same image in either list, and moved
            // items keep their ImageIndex.
            LeftVideoList.ImageList = new System.Windows.Forms.ImageList();
            this.RightVideoList.ImageList = new System.Windows.Forms.ImageList();

            this.LeftVideoList.ImageList.Images.AddRange(new System.Drawing.Image[] {
            SkinManager.Instance.GetImage("Camera.png"),
            SkinManager.Instance.GetImage("Recorded.png"),
            SkinManager.Instance.GetImage("ReceiptTree.png")});
            this.RightVideoList.ImageList.Images.AddRange(new System.Drawing.Image[] {
            SkinManager.Instance.GetImage("Camera.png"),
            SkinManager.Instance.GetImage("Recorded.png"),
            SkinManager.Instance.GetImage("ReceiptTree.png")});

            // Each list's height is set so the gap below it equals its top offset. With the
            // designer Height of 238 and Y of 31, the height becomes 238 - 31 * 2 = 176.
            LeftVideoList.Size = new Size(LeftVideoList.Width, this.Height - LeftVideoList.Location.Y * 2);
            RightVideoList.Size = new Size(RightVideoList.Width, this.Height - RightVideoList.Location.Y * 2);

            // The designer size becomes the smallest size the control can be shrunk to.
            MinimumSize = this.Size;
        }

        protected override void OnLoad(EventArgs e)
        {
            // The presenter gets OnViewReady before base.OnLoad raises Load. Add then starts
            // disabled, because the right list is empty until items are moved into it.
            _presenter.OnViewReady();
            base.OnLoad(e);
            btnAddAttachments.Enabled = false;
        }

        void AddCurrentlyOpenVideosView_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            _presenter.HelpRequested();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // The selected items are copied first because RemoveItem changes the left list, and so
            // its selection, while it would still be enumerated.
            List<ExtendedListBoxItem> temp = new List<ExtendedListBoxItem>();
            foreach (ExtendedListBoxItem item in this.LeftVideoList.SelectedItems)
            {
                temp.Add(item);
            }
            foreach (ExtendedListBoxItem item in temp)
            {
                this.RightVideoList.AddItem(item, item.ImageIndex);
                this.LeftVideoList.RemoveItem(item);
            }
            // The chained assignment clears the selection in both lists. With nothing selected, >>
            // stays disabled until a click in the left list enables it again.
            this.LeftVideoList.SelectedIndex = this.RightVideoList.SelectedIndex = -1;
            btnAdd.Enabled = false;
            // Add is enabled only while the right list holds at least one item. For example,
            // moving the last item back with << disables it.
            btnAddAttachments.Enabled = RightVideoList.Items.Count > 0;
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            List<ExtendedListBoxItem> temp = new List<ExtendedListBoxItem>();
            foreach (ExtendedListBoxItem item in this.RightVideoList.SelectedItems)
            {
                temp.Add(item);
            }
            foreach (ExtendedListBoxItem item in temp)
            {
                this.LeftVideoList.AddItem(item, item.ImageIndex);
                this.RightVideoList.RemoveItem(item);
            }

            this.LeftVideoList.SelectedIndex = this.RightVideoList.SelectedIndex = -1;
            btnRemove.Enabled = false;
            btnAddAttachments.Enabled = RightVideoList.Items.Count > 0;
        }

        public void InitItemsList(ExtendedListBoxItem[] itemList)
        {
            // Any earlier picks in the right list are discarded, and every item starts on the
            // left.
            LeftVideoList.Items.Clear();
            RightVideoList.Items.Clear();
            foreach (ExtendedListBoxItem item in itemList)
                LeftVideoList.AddItem(item, item.ImageIndex);
        }

        private void LeftVideoList_Click(object sender, EventArgs e)
        {
            // >> is enabled only when a click leaves at least one item selected in the left list.
            btnAdd.Enabled = !(LeftVideoList.SelectedItem == null);
        }

        private void RightVideoList_Click(object sender, EventArgs e)
        {
            btnRemove.Enabled = !(RightVideoList.SelectedItem == null);
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            InvestigationModuleController controller = (_presenter.WorkItem as ControlledWorkItem<InvestigationModuleController>).Controller;
            // If the privilege is denied, the method returns silently and the dialog stays open.
            if (!controller.ActionCatalog.CanExecute("PriviligeInvestigationManagement", _presenter.WorkItem, controller.CurrentInvestigation.SiteID, null))
                return;

            // With an empty right list the presenter adds nothing, and the dialog is still closed
            // with OK.
            _presenter.AddSelectedAttachments(this.RightVideoList.Items);
            this.ParentForm.DialogResult = DialogResult.OK;
        }

        private void btnAddAttachments_Click(object sender, EventArgs e)
        {
            InvestigationModuleController controller = (_presenter.WorkItem as ControlledWorkItem<InvestigationModuleController>).Controller;
            if (!controller.ActionCatalog.CanExecute("PriviligeInvestigationManagement", _presenter.WorkItem, controller.CurrentInvestigation.SiteID, null))
                return;

            // Both buttons are disabled while the attachments are added, so a second click cannot
            // submit the same items again. Afterwards Finish is re-enabled, and Add stays disabled
            // because ClearData has emptied the right list.
            btnAddAttachments.Enabled = btnNext.Enabled = false;
            _presenter.AddSelectedAttachments(this.RightVideoList.Items);
            ClearData();
            btnNext.Enabled = true;
        }

        /// <summary>
        /// Moves every item in the right list back to the left list, not only the selected ones.
        /// The items are copied first for the same enumeration reason as in btnAdd_Click.
        /// </summary>
        private void ClearData()
        {
            List<ExtendedListBoxItem> temp = new List<ExtendedListBoxItem>();
            foreach (ExtendedListBoxItem item in this.RightVideoList.Items)
            {
                temp.Add(item);
            }
            foreach (ExtendedListBoxItem item in temp)
            {
                this.LeftVideoList.AddItem(item, item.ImageIndex);
                this.RightVideoList.RemoveItem(item);
            }
            this.LeftVideoList.SelectedIndex = this.RightVideoList.SelectedIndex = -1;
        }

        private void groupBox1_Enter(object sender, EventArgs e)
        {

        }

        private void AddCurrentlyOpenVideosView_VisibleChanged(object sender, EventArgs e)
        {
        }

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_presenter != null)
                {
                    _presenter.Dispose();
                }
                // The click handlers are unhooked and both list boxes are disposed after the
                // presenter and before the designer components.
                UnregisterEvents();
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void UnregisterEvents()
        {
            this.RightVideoList.Click -= new EventHandler(RightVideoList_Click);
            this.LeftVideoList.Click -= new EventHandler(LeftVideoList_Click);
            RightVideoList.Dispose();
            LeftVideoList.Dispose();
        }
        #endregion

    }
}
