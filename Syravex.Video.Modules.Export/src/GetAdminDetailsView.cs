/*
 * A credentials prompt, registered as a smart part, with domain, user name and password boxes and
 * an OK button. On load it tells the presenter the view is ready, masks the password box,
 * localizes its labels and makes OK the form's Enter key target. Clicking OK passes the three
 * strings to the presenter's ModifyRegKeys. If that succeeds, it sets the hosting form's
 * DialogResult to OK and asks for a logoff notification. Any exception is shown as a localized
 * error box instead. The presenter must be injected, and the control hosted in a form, before it
 * loads.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.UI.Controls;

namespace Syravex.Video.Modules.Export
{
    [SmartPart]
    public class GetAdminDetailsView : UserControl, IGetAdminDetailsView
    {
        private GetAdminDetailsViewPresenter _presenter;
        private IContainer components;
        private Button button1;
        private Label label1;
        private Label Password;
        private Label UserName;
        private Label Domain;
        private TextBox txtPassword;
        private TextBox txtUsername;
        private TextBox txtDomain;

        #region Constructor

        public GetAdminDetailsView()
        {
            InitializeComponent();

            
        }
       
        #endregion Constructor

        #region Overrides

        protected override void OnLoad(EventArgs e)
        {
            // Runs before base.OnLoad, so the presenter is notified before Load subscribers run.
            // If no presenter was injected, this throws a NullReferenceException.
            _presenter.OnViewReady();
            base.OnLoad(e);
            // Masks each typed character in the password box.
            txtPassword.PasswordChar = '\x25CF';
            // The designer sets these texts in English; here they are replaced with localized
            // strings at load time.
            label1.Text = ReviewLocalizationManager.Instance.LocalizeString("Please provide administrator user credentials. This is required only for the first time that a non-administrator user exports files from Review.");
            Domain.Text = ReviewLocalizationManager.Instance.LocalizeString("Domain");
            UserName.Text = ReviewLocalizationManager.Instance.LocalizeString("UserName");
            Password.Text = ReviewLocalizationManager.Instance.LocalizeString("Password");
            // Pressing Enter anywhere in the hosting form now clicks OK. This needs ParentForm to
            // be non-null.
            ParentForm.AcceptButton= button1;
        }
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                _presenter.ModifyRegKeys(txtDomain.Text, txtUsername.Text, txtPassword.Text);
                // Reached only if ModifyRegKeys returned without throwing, so a failure leaves
                // DialogResult untouched. If ShowLogoffNotification throws, the error box still
                // appears even though DialogResult is already OK.
                ParentForm.DialogResult = DialogResult.OK;
                _presenter.ShowLogoffNotification();
            }
            catch (Exception ex)
            {
                // The exception message itself is used as the localization key.
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.Message),MessageBoxButtons.OK,MessageBoxIcon.Error);

            }
        }

        #endregion Overrides

        #region Override Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_presenter != null)
                    _presenter.Dispose();

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion Override Dispose

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.button1 = new Button();
            this.label1 = new Label();
            this.Password = new Label();
            this.UserName = new Label();
            this.Domain = new Label();
            this.txtPassword = new TextBox();
            this.txtUsername = new TextBox();
            this.txtDomain = new TextBox();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new Point(199, 131);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 15;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // label1
            // 
            this.label1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new Point(14, 11);
            this.label1.Name = "label1";
            this.label1.Size = new Size(272, 57);
            this.label1.TabIndex = 14;
            this.label1.Text = "Please provide administrator user credentials. This is required only for the first time that a non-administrator user exports files from Review.";
            // 
            // Password
            // 
            this.Password.AutoSize = true;
            this.Password.Location = new Point(14, 136);
            this.Password.Name = "Password";
            this.Password.Size = new Size(53, 13);
            this.Password.TabIndex = 13;
            this.Password.Text = "Password";
            // 
            // UserName
            // 
            this.UserName.AutoSize = true;
            this.UserName.Location = new Point(14, 110);
            this.UserName.Name = "UserName";
            this.UserName.Size = new Size(57, 13);
            this.UserName.TabIndex = 12;
            this.UserName.Text = "UserName";
            // 
            // Domain
            // 
            this.Domain.AutoSize = true;
            this.Domain.Location = new Point(14, 84);
            this.Domain.Name = "Domain";
            this.Domain.Size = new Size(43, 13);
            this.Domain.TabIndex = 11;
            this.Domain.Text = "Domain";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new Point(75, 133);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new Size(100, 20);
            this.txtPassword.TabIndex = 10;
            // 
            // txtUsername
            // 
            this.txtUsername.Location = new Point(75, 107);
            this.txtUsername.Name = "txtUsername";
            this.txtUsername.Size = new Size(100, 20);
            this.txtUsername.TabIndex = 9;
            // 
            // txtDomain
            // 
            this.txtDomain.Location = new Point(75, 81);
            this.txtDomain.Name = "txtDomain";
            this.txtDomain.Size = new Size(100, 20);
            this.txtDomain.TabIndex = 8;
            // 
            // GetAdminDetailsView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.Password);
            this.Controls.Add(this.UserName);
            this.Controls.Add(this.Domain);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.txtUsername);
            this.Controls.Add(this.txtDomain);
            this.Name = "GetAdminDetailsView";
            this.Size = new Size(295, 165);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Presenter Property

        /// <summary>
        /// Injected once per view by CreateNew; it must be set before OnLoad runs.
        /// </summary>
        [CreateNew]
        public GetAdminDetailsViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }
        #endregion Presenter Property
    }
}
