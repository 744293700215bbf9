/*
 * A WinForms control where the user picks a file, sees its name, enters a title and description,
 * and hands these values to FileAttachmentViewPresenter to attach to the current investigation.
 * The presenter is injected through the Presenter property, which also links the presenter back to
 * this view, and OnLoad then calls the presenter's OnViewReady. Load file fills the path, name and
 * title fields and enables Add. Add and Finish both check the investigation privilege for the
 * current investigation's site and then call FileAttachmentFinish. Finish sets CloseOnComplete so
 * the parent form closes with OK; Add clears the fields so another file can be attached. The
 * presenter calls back into FocusOnFileName, FocusOnTitle and ClearData.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.InvestigationManagement.Entities;
using Syravex.Video.Modules.InvestigationManagement.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using System.IO;

namespace Syravex.Video.Modules.InvestigationManagement
{
    [SmartPart]
    public partial class FileAttachmentView : UserControl, IFileAttachmentView
    {
        /// <summary>
        /// Ensures the DPI scaling in FileAttachmentView_VisibleChanged runs only on the first
        /// visibility change, so hiding and showing the control again does not scale it twice.
        /// </summary>
        private bool GUIUpdated = false;

        private FileAttachmentViewPresenter _presenter;

        public FileAttachmentView()
        {
            InitializeComponent();
            btnFinish.AccessibleName = "btnFinish";
            btnLoadFile.AccessibleName = "btnLoadFile";
            groupBoxFileAttachment.AccessibleName = "groupBoxFileAttachment";
            // The designer texts serve as localization keys. lblTitle also takes its location and
            // size from the localization manager for this namespace.
            groupBoxFileAttachment.Text = ReviewLocalizationManager.Instance.LocalizeString(groupBoxFileAttachment.Text);
            btnAddFile.Text = ReviewLocalizationManager.Instance.LocalizeString(btnAddFile.Text);
            lblTitle.Text = ReviewLocalizationManager.Instance.LocalizeString(lblTitle.Text);
            lblTitle.Location = ReviewLocalizationManager.Instance.GetDynamicLocation(lblTitle, typeof(FileAttachmentView).Namespace);
            lblTitle.Size = ReviewLocalizationManager.Instance.GetDynamicSize(lblTitle, typeof(FileAttachmentView).Namespace);
            lblAnnotation.Text = ReviewLocalizationManager.Instance.LocalizeString(lblAnnotation.Text);
            lblFileName.Text = ReviewLocalizationManager.Instance.LocalizeString(lblFileName.Text);
            lblAttachment.Text = ReviewLocalizationManager.Instance.LocalizeString(lblAttachment.Text);
            btnLoadFile.Text = ReviewLocalizationManager.Instance.LocalizeString(btnLoadFile.Text);
            btnFinish.Text = ReviewLocalizationManager.Instance.LocalizeString(btnFinish.Text);

            // Scales by ReviewHelper's Dpix on both axes. The scaled size then becomes the minimum
            // size, so the user cannot shrink the control below it.
            this.ScaleControl(new SizeF(ReviewHelper.Instance.Dpix, ReviewHelper.Instance.Dpix), BoundsSpecified.All);
            this.MinimumSize = this.Size;
        }


        protected override void OnLoad(EventArgs e)
        {
            // Requires the Presenter to have been injected before the control loads.
            _presenter.OnViewReady();

            base.OnLoad(e);
            // Accepts any file type. Add stays disabled until a file has been chosen.
            openFileDialog.Filter = "All Files(*.*)|*.*";
            btnAddFile.Enabled = false;
        }

        private void txtAttachment_TextChanged(object sender, EventArgs e)
        {
            // Runs when Load file sets the path and also when the user types a path. For a blank
            // or malformed path, GetNameOfFile returns an empty string, so the name field is
            // cleared.
            txtFileName.Text = _presenter.GetNameOfFile(txtAttachment.Text);
        }

        private void btnLoadFile_Click(object sender, EventArgs e)
        {

                DialogResult Res = openFileDialog.ShowDialog();
                if (Res == DialogResult.OK)
                {
                    // Setting the path raises txtAttachment_TextChanged first, which fills
                    // txtFileName before the size check below.
                    txtAttachment.Text = openFileDialog.FileName;
                    FileInfo info_file = new FileInfo(openFileDialog.FileName);
                    // maxsize is in bytes, the same unit as FileInfo.Length.
                    if (info_file.Length > _presenter.maxsize)
                    {
                        ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("file size can not be more than 20 mb."), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        txtAttachment.Text = string.Empty;
                        txtFileName.Text = string.Empty;
                        txtAttachment.Focus();
                    }
                    else
                    {
                        // The title defaults to the file name. The user can edit it before adding.
                        txtFileName.Text = info_file.Name.ToString();
                        txtTitle.Text = info_file.Name.ToString();
                        txtTitle.Focus();
                    }

                    // Add is enabled after any OK from the dialog. FileAttachmentFinish checks
                    // again that the file exists and is within maxsize before attaching it.
                    btnAddFile.Enabled = true;
                }

        }

        private void btnFinish_Click(object sender, EventArgs e)
        {
            InvestigationModuleController controller =
                (_presenter.WorkItem as ControlledWorkItem<InvestigationModuleController>).Controller;

            // When the user lacks the privilege for the current investigation's site, the click
            // does nothing.
            if (!controller.ActionCatalog.CanExecute("PriviligeInvestigationManagement", _presenter.WorkItem,
                    controller.CurrentInvestigation.SiteID, null))
                return;

            // With CloseOnComplete set to true, a successful attach sets the parent form's
            // DialogResult to OK.
            _presenter.CloseOnComplete = true;
            _presenter.FileAttachmentFinish(txtAttachment.Text, txtFileName.Text, txtAnnotation.Text, txtTitle.Text);
        }

        private void btnAddFile_Click(object sender, EventArgs e)
        {
            InvestigationModuleController controller = null;
            try
            {
                controller = (_presenter.WorkItem as ControlledWorkItem<InvestigationModuleController>).Controller;

                if (!controller.ActionCatalog.CanExecute("PriviligeInvestigationManagement", _presenter.WorkItem, controller.CurrentInvestigation.SiteID, null))
                    return;

                // With CloseOnComplete set to false, a successful attach clears the fields for the
                // next file.
                _presenter.CloseOnComplete = false;
                _presenter.FileAttachmentFinish(txtAttachment.Text, txtFileName.Text, txtAnnotation.Text, txtTitle.Text);
            }
            catch (Exception ex)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Unable to open file."), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());

                // These checks run in order, so the log names the first missing object among the
                // presenter, the controller and the current investigation.
                if (_presenter == null)
                    ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, "_presenter is null");
                else if (controller == null)
                    ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, "controller is null");
                else if (controller.CurrentInvestigation == null)
                    ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, "current investigation is null");
            }
        }

        /// <summary>
        /// The Focus methods are called by the presenter to point the user at the field whose
        /// validation failed.
        /// </summary>
        public void FocusOnAttachment()
        {
            txtAttachment.Focus();
        }

        public void FocusOnFileName()
        {
            txtFileName.Focus();
        }

        public void FocusOnTitle()
        {
          
            txtTitle.Focus();
        }

        public void ClearData()
        {
            // Clearing txtAttachment raises TextChanged, which also empties the name field.
            txtAttachment.Text = txtAnnotation.Text = txtFileName.Text = txtTitle.Text = String.Empty;
            btnAddFile.Enabled = false;
        }

        public Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton FinishButton
        {
            get { return btnFinish; }
        }

        [CreateNew]
        public FileAttachmentViewPresenter Presenter
        {
            // [CreateNew] makes the builder create a separate presenter for each view. The setter
            // links the presenter back to this view so it can call the Focus methods and
            // ClearData.
            set { _presenter = value; _presenter.View = this; }
            get { return _presenter; }
        }

        private void groupBoxFileAttachment_Enter(object sender, EventArgs e)
        {

        }

        private void FileAttachmentView_VisibleChanged(object sender, EventArgs e)
        {
            if (!GUIUpdated)
            {
                 // CreateGraphics supplies the control's actual DPI. The using block disposes the
                 // Graphics object.
                 using (Graphics graphics = this.CreateGraphics()) 
                {
                    foreach (Control control in this.Controls)
                    {
                        // Scales each direct child, here only the group box, by DpiX/96 on both
                        // axes. For example, at 144 dpi the factor is 1.5.
                        control.Scale(new SizeF(graphics.DpiX / 96f, graphics.DpiX / 96f));
                    }
                    GUIUpdated = true;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The presenter is disposed together with the view.
                if (_presenter != null)
                    _presenter.Dispose();

                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }
    }
}
