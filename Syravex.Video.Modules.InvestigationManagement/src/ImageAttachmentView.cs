/*
 * Lets the user pick an image file, give it a title and description, and attach it to the current
 * investigation. The control forwards its actions to an ImageAttachmentViewPresenter, which the
 * composite UI injects into the Presenter property. Load Image sends the chosen path to the
 * presenter's LoadImage. Add and Finish both first pass a privilege check for the investigation's
 * site, then call FinishImage. Add keeps the view open for another image, while Finish closes the
 * hosting form. The presenter calls back through FocusOnTitle, ClearData and FinishButton.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface;

namespace Syravex.Video.Modules.InvestigationManagement
{
    [SmartPart]
    public partial class ImageAttachmentView : UserControl, IImageAttachmentView
    {
        /// <summary>
        /// Set after the first VisibleChanged, so that handler's DPI rescale runs only once for the
        /// control's lifetime.
        /// </summary>
        private bool GUIUpdated;
        /// <summary>
        /// Set through the Presenter property; Dispose in the designer part disposes it together
        /// with the control.
        /// </summary>
        private ImageAttachmentViewPresenter _presenter;

        #region Constructors
        public ImageAttachmentView()
        {
            InitializeComponent();
            // Accessible names give the buttons and group box fixed identifiers, whatever the
            // localized text says.
            btnFinish.AccessibleName = "btnFinish";
            btnLoadImage.AccessibleName = "btnLoadImage";
            groupBoxImageAttachment.AccessibleName = "groupBoxImageAttachment";

            //localization
            btnAddImage.Text = Syravex.Video.Modules.Infrastructure.Interface.Helpers.ReviewLocalizationManager.Instance.LocalizeString(btnAddImage.Text);
            // Each label is replaced by its localized form, using the designer text as the lookup
            // key.
            this.groupBoxImageAttachment.Text = Syravex.Video.Modules.Infrastructure.Interface.Helpers.ReviewLocalizationManager.Instance.LocalizeString(this.groupBoxImageAttachment.Text);
            this.btnLoadImage.Text = Syravex.Video.Modules.Infrastructure.Interface.Helpers.ReviewLocalizationManager.Instance.LocalizeString(this.btnLoadImage.Text);
            // Localized text can be longer, so the Load Image button's position and size and the
            // title box's width come from per-module layout data.
            btnLoadImage.Location = Syravex.Video.Modules.Infrastructure.Interface.Helpers.ReviewLocalizationManager.Instance.GetDynamicLocation(btnLoadImage, "Syravex.Video.Modules.InvestigationManagement");
            txtTitle.Size = Syravex.Video.Modules.Infrastructure.Interface.Helpers.ReviewLocalizationManager.Instance.GetDynamicSize(txtTitle, "Syravex.Video.Modules.InvestigationManagement");
            btnLoadImage.Size = Syravex.Video.Modules.Infrastructure.Interface.Helpers.ReviewLocalizationManager.Instance.GetDynamicSize(btnLoadImage, "Syravex.Video.Modules.InvestigationManagement");
            this.lblDescription.Text = Syravex.Video.Modules.Infrastructure.Interface.Helpers.ReviewLocalizationManager.Instance.LocalizeString(this.lblDescription.Text);
            this.lblTitle.Text = Syravex.Video.Modules.Infrastructure.Interface.Helpers.ReviewLocalizationManager.Instance.LocalizeString(this.lblTitle.Text);
            this.btnFinish.Text = Syravex.Video.Modules.Infrastructure.Interface.Helpers.ReviewLocalizationManager.Instance.LocalizeString(this.btnFinish.Text);            
            // Scales every control by the DPI factor from ReviewHelper, then fixes that scaled
            // size as the minimum size.
            this.ScaleControl(new System.Drawing.SizeF((float)Syravex.Video.Modules.Infrastructure.Interface.Helpers.ReviewHelper.Instance.Dpix, (float)Syravex.Video.Modules.Infrastructure.Interface.Helpers.ReviewHelper.Instance.Dpix), BoundsSpecified.All);
            this.MinimumSize = this.Size;
        }
        #endregion
       
       
        #region Override Methods
        protected override void OnLoad(System.EventArgs e)
        {
            // The presenter is notified before the base Load event is raised. The property setter
            // must have run by now, or this call fails on null.
            _presenter.OnViewReady();
            base.OnLoad(e);
            // The first filter entry is selected by default, so the dialog opens showing common
            // image types; LoadImage still checks the extension itself.
            openImgFileDialog.Filter = "Image Files (JPEG, GIF, BMP, etc.)|*.jpg;*.jpeg;*.gif;*.bmp;*.tif;*.tiff;*.png|JPEG files (*.jpg;*.jpeg)|*.jpg;*.jpeg|GIF Files (*.gif)|*.gif|BMP Files (*.bmp)|*.bmp|All files (*.*)|*.*";
            // Add stays off until btnLoadImage_Click gets a path, so it cannot submit with nothing
            // loaded.
            btnAddImage.Enabled = false;
           
            
        }

        #endregion
       
       
        #region Properties
        /// <summary>
        /// CreateNew makes the container build a fresh presenter for each view instead of sharing
        /// one.
        /// </summary>
        [CreateNew]
        public ImageAttachmentViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                // Gives the presenter its back-reference, which FinishImage and LoadImage need to
                // call FocusOnTitle and ClearData.
                _presenter.View = this;
            }
            get
            {
                return this._presenter;
            }
        }
        #endregion

        #region Event Handlers

        private void btnLoadImage_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.DialogResult dlg = openImgFileDialog.ShowDialog();
            if (dlg == DialogResult.OK)
            {
                // The returned path goes into the title box; LoadImage returns an empty string
                // when the file cannot be read as an image.
                txtTitle.Text = _presenter.LoadImage(openImgFileDialog.FileName);
                // Add is enabled even if LoadImage rejected the file; FinishImage then does
                // nothing because no image is held.
                btnAddImage.Enabled = true;
            }

        }

        private void btnFinish_Click(object sender, EventArgs e)
        {
            InvestigationModuleController investigationModuleController = (_presenter.WorkItem as ControlledWorkItem<InvestigationModuleController>).Controller;
            // If the privilege check fails, the click does nothing and shows no message.
            if (investigationModuleController.ActionCatalog.CanExecute("PriviligeInvestigationManagement", _presenter.WorkItem, investigationModuleController.CurrentInvestigation.SiteID))
            {
            // True makes FinishImage set the parent form's DialogResult instead of clearing the
            // fields.
            _presenter.CloseOnComplete = true;
            _presenter.FinishImage(txtTitle.Text, txtDescription.Text);
        }
        }

        private void btnAddImage_Click(object sender, EventArgs e)
        {
            InvestigationModuleController investigationModuleController = (_presenter.WorkItem as ControlledWorkItem<InvestigationModuleController>).Controller;
            if (investigationModuleController.ActionCatalog.CanExecute("PriviligeInvestigationManagement", _presenter.WorkItem, investigationModuleController.CurrentInvestigation.SiteID))
            {
            // False leaves the view open and lets FinishImage clear it for the next image.
            _presenter.CloseOnComplete = false;
            _presenter.FinishImage(txtTitle.Text, txtDescription.Text);
        }
        }

        #endregion

        #region IImageAttachmentView Members

        public void FocusOnTitle()
        {
            txtTitle.Focus();
        }

        public void ClearData()
        {
            txtTitle.Text = "";
            txtDescription.Text = "";
            // Add is disabled again so the next attachment needs a new Load Image first.
            btnAddImage.Enabled = false;
        }

        /// <summary>
        /// Exposed so other code can reach the Finish button, for example to make it a form's
        /// accept button.
        /// </summary>
        public XPButton FinishButton
        {
            get
            {
                return btnFinish;
            }
        }

        #endregion

        private void groupBoxImageAttachment_Enter(object sender, System.EventArgs e)
        {
        }

 

        private void ImageAttachmentView_VisibleChanged(object sender, System.EventArgs e)
        {
            if (GUIUpdated == false)
            {
                using (Graphics g = this.CreateGraphics())
                {
                    foreach (Control c in Controls)
                    {
                        // Every direct child is scaled by DpiX/96. At 144 DPI that gives 1.5, so a
                        // 75x23 button becomes about 113x35.
                        c.Scale(new System.Drawing.SizeF(g.DpiX / 96, g.DpiX / 96));
                    }
                    GUIUpdated = true;
                }
            }
        }
    }
}
