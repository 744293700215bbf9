/*
 * Edits the general details of a global user: UpdateData copies a GlobalUserEntity into the text
 * boxes, ValidateData checks the login name and password fields, and SaveData writes the fields
 * back and passes the entity to the manager. The manager arrives through the IObserver.Subject
 * setter and is used by all three, so it has to be set before data is loaded. For existing users
 * the password boxes hold a placeholder instead of the stored password, and both validation and
 * saving read that placeholder as "password unchanged". CancelData drops the entity, so later
 * validate and save calls return at once.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Syravex.VideoSolutions.Collections;

using Syravex.VideoSolutions.ControlCenter.UI.Framework;
using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.Workspaces;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.ControlCenter.Core;
using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.Business.Common;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    public class GlobalUserGeneralPage : ControlCenterEditorPage, IObserver
    {
        /// <summary>
        /// Both password boxes show this placeholder for existing users, and SaveData and the
        /// mismatch check compare against it to detect an untouched password.
        /// </summary>
        private const string DUMMY_PASSWORD = "         ";
        
        /// <summary>
        /// Set only through IObserver.Subject.
        /// </summary>
        private MultiSitesManager m_manager;
        /// <summary>
        /// Entity being edited, or null when none is loaded or after CancelData.
        /// </summary>
        private GlobalUserEntity m_globalUser;
        private System.ComponentModel.IContainer components;
        private ControlCenterLabel controlCenterLabel1;
        private ControlCenterTextBox m_firstNameTextBox;
        private TableLayoutPanel tableLayoutPanel1;
        private ControlCenterLabel controlCenterLabel2;
        private ControlCenterLabel controlCenterLabel3;
        private ControlCenterTextBox m_lastNameTextBox;
        private ControlCenterTextBox m_userNameTextBox;
        private ControlCenterTextBox m_passwordTextBox;
        private ControlCenterTextBox m_notesTextBox;
        private ControlCenterLabel controlCenterLabel5;
        private ControlCenterLabel controlCenterLabel4;
        private ControlCenterTextBox m_confirmPasswordTextBox;
        private ControlCenterTextBox m_emailTextBox;
        private ControlCenterLabel controlCenterLabel6;
        private ControlCenterLabel controlCenterLabel7;
        private ControlCenterLabel controlCenterLabel8;
        private ControlCenterLabel controlCenterLabel9;
        private ControlCenterLabel controlCenterLabel10;

        public GlobalUserGeneralPage()
            : base()
        {
            InitializeComponent();
            FinalizeInitialization(true);
        }

        #region IObserver Members

        ISubject IObserver.Subject
        {
            set 
            {
                // The as cast leaves m_manager null for any subject that is not a
                // MultiSitesManager.
                m_manager = value as MultiSitesManager;
            }
        }

        #endregion

        protected override void InitializeLabels()
        {
        }

        protected override void BindHelpID()
        {
        }

        public override void RegisterToChangedEvents()
        {
            // A single handler is shared, so an edit in any of the seven boxes reaches
            // Page_Changed.
            EventHandler handler = new EventHandler(Page_Changed);
            m_firstNameTextBox.TextChanged += handler;
            m_lastNameTextBox.TextChanged += handler;
            m_userNameTextBox.TextChanged += handler;
            m_passwordTextBox.TextChanged += handler;
            m_confirmPasswordTextBox.TextChanged += handler;
            m_emailTextBox.TextChanged += handler;
            m_notesTextBox.TextChanged += handler;
        }

        public override void UpdateData(object data)
        {
            // A non-GlobalUserEntity argument leaves m_globalUser null, and the boxes keep their
            // previous text.
            m_globalUser = data as GlobalUserEntity;

            if (m_globalUser != null)
            {
                m_firstNameTextBox.Text = m_globalUser.FirstName;
                m_lastNameTextBox.Text = m_globalUser.LastName;
                m_userNameTextBox.Text = m_globalUser.LoginName;

                // the user is new
                if (m_globalUser.Id < 0)
                {
                    // New users, those with a negative Id, show their in-memory password in both
                    // boxes, or empty text if it is null, so the two boxes start equal.
                    m_passwordTextBox.Text = m_confirmPasswordTextBox.Text = m_globalUser.Password != null ? m_globalUser.Password : string.Empty;
                }
                else
                {
                    // Putting the placeholder in both boxes lets the confirmation check pass until
                    // the user types a new password.
                    m_passwordTextBox.Text = m_confirmPasswordTextBox.Text = DUMMY_PASSWORD;
                }

                m_emailTextBox.Text = m_globalUser.Email;
                m_notesTextBox.Text = m_globalUser.Notes;

                // The login box is enabled only when CanRename, called with a null name, allows it
                // for this user.
                m_userNameTextBox.Enabled = m_manager.CanRename(m_globalUser, null);
            }
        }

        public override void ValidateData(object sender, CancelEventArgs e)
        {
            // Another validator has already cancelled, so no further error is declared.
            if (e.Cancel) return;

            if (m_globalUser == null)
                return;

            // The name is trimmed, so input made only of spaces counts as empty and fails the
            // first check.
            string loginName = m_userNameTextBox.Text.Trim();

            // –––– Login name validation
            if (loginName.Length == 0)
            {
                EditorHelper.DeclareError(this, m_userNameTextBox, AssemblyStrings.Warning.NullUser, e);
                return;
            }

            // The compare ignores case, so changing only case, for example "Admin" to "admin",
            // skips the CanRename check.
            if ((string.Compare(m_globalUser.LoginName, loginName, true) != 0) && (!m_manager.CanRename(m_globalUser, loginName)))
            {
                EditorHelper.DeclareError(this, m_userNameTextBox, AssemblyStrings.UserInterface.NameAlreadyUsed, e);
                return;
            }
            
            // –––– Password validation
            if (m_globalUser.Id >= 0)
            {
                // Both branches reject empty text and differ only in the message shown to existing
                // versus new users.
                if (m_passwordTextBox.Text == string.Empty)
                {
                    EditorHelper.DeclareError(this, m_passwordTextBox, AssemblyStrings.UserInterface.PasswordCannotBeEmpty, e);
                    return;
                }
            }
            else 
            {
                if (m_passwordTextBox.Text == string.Empty)
                {
                    EditorHelper.DeclareError(this, m_passwordTextBox, AssemblyStrings.UserInterface.MustProvideAPassword, e);
                    return;
                }
            }

            // The mismatch check runs only when the password box no longer holds the placeholder,
            // so editing only the confirmation box raises no error.
            if (m_passwordTextBox.Text != DUMMY_PASSWORD && m_passwordTextBox.Text != m_confirmPasswordTextBox.Text)
            {
                EditorHelper.DeclareError(this, m_confirmPasswordTextBox, AssemblyStrings.UserInterface.PasswordMismatch, e);
                return;
            }
        }

        public override void SaveData(object sender, CancelEventArgs e)
        {
            if (m_globalUser == null)
                return;

            string loginName = m_userNameTextBox.Text.Trim();

            // This compare is case-sensitive, unlike the one in ValidateData, so a case-only
            // change still calls Rename.
            if (loginName != m_globalUser.LoginName)
                m_manager.Rename(m_globalUser, loginName);
           
            m_globalUser.FirstName = m_firstNameTextBox.Text;
            m_globalUser.LastName = m_lastNameTextBox.Text;

            // A password box still holding the placeholder leaves the stored password as it was.
            if (m_passwordTextBox.Text != DUMMY_PASSWORD)
                m_globalUser.Password = m_passwordTextBox.Text;

            m_globalUser.Email = m_emailTextBox.Text;
            m_globalUser.Notes = m_notesTextBox.Text;

            // Modify runs after every field is copied, so the manager receives the final values.
            m_manager.Modify(m_globalUser);
        }

        public override void CancelData(object sender, EventArgs e)
        {
            // After this, ValidateData and SaveData do nothing until UpdateData loads an entity
            // again.
            m_globalUser = null;
        }

        public override void SyncData(object data)
        {
        }

        protected override void Dispose(bool disposing)
        {
            // Only designer-created components are released here, and the base class handles the
            // rest.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GlobalUserGeneralPage));
            this.controlCenterLabel1 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel();
            this.m_firstNameTextBox = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.controlCenterLabel2 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel();
            this.controlCenterLabel3 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel();
            this.m_lastNameTextBox = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox();
            this.m_userNameTextBox = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox();
            this.m_passwordTextBox = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox();
            this.m_notesTextBox = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox();
            this.controlCenterLabel5 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel();
            this.controlCenterLabel4 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel();
            this.m_confirmPasswordTextBox = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox();
            this.m_emailTextBox = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox();
            this.controlCenterLabel6 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel();
            this.controlCenterLabel7 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel();
            this.controlCenterLabel8 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel();
            this.controlCenterLabel9 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel();
            this.controlCenterLabel10 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel();
            ((System.ComponentModel.ISupportInitialize)(this.m_firstNameTextBox)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_lastNameTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_userNameTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_passwordTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_notesTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_confirmPasswordTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_emailTextBox)).BeginInit();
            this.SuspendLayout();
            // 
            // controlCenterLabel1
            // 
            resources.ApplyResources(this.controlCenterLabel1, "controlCenterLabel1");
            this.controlCenterLabel1.Name = "controlCenterLabel1";
            this.controlCenterLabel1.Tag = "";
            // 
            // m_firstNameTextBox
            // 
            this.m_firstNameTextBox.AllowEmptyValue = false;
            this.m_firstNameTextBox.Culture = null;
            this.m_firstNameTextBox.DateOnly = false;
            this.m_firstNameTextBox.DecimalOnly = false;
            this.m_firstNameTextBox.DigitOnly = false;
            resources.ApplyResources(this.m_firstNameTextBox, "m_firstNameTextBox");
            this.m_firstNameTextBox.HelpID = null;
            this.m_firstNameTextBox.IPAddrOnly = false;
            this.m_firstNameTextBox.IpOrDns = false;
            this.m_firstNameTextBox.Name = "m_firstNameTextBox";
            this.m_firstNameTextBox.OverflowIndicatorToolTipText = null;
            this.m_firstNameTextBox.PropertyBag = null;
            this.m_firstNameTextBox.PropertyName = "";
            this.m_firstNameTextBox.RegularExpression = "";
            this.m_firstNameTextBox.ShowTipOnFailedValidation = true;
            this.m_firstNameTextBox.UseLocaleDefault = false;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.m_firstNameTextBox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.controlCenterLabel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.controlCenterLabel2, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.controlCenterLabel3, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.m_lastNameTextBox, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.m_userNameTextBox, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.m_passwordTextBox, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.m_notesTextBox, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this.controlCenterLabel5, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.controlCenterLabel4, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.m_confirmPasswordTextBox, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.m_emailTextBox, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.controlCenterLabel6, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.controlCenterLabel7, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.controlCenterLabel8, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.controlCenterLabel9, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.controlCenterLabel10, 2, 4);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // controlCenterLabel2
            // 
            resources.ApplyResources(this.controlCenterLabel2, "controlCenterLabel2");
            this.controlCenterLabel2.Name = "controlCenterLabel2";
            this.controlCenterLabel2.Tag = "";
            // 
            // controlCenterLabel3
            // 
            resources.ApplyResources(this.controlCenterLabel3, "controlCenterLabel3");
            this.controlCenterLabel3.Name = "controlCenterLabel3";
            this.controlCenterLabel3.Tag = "";
            // 
            // m_lastNameTextBox
            // 
            this.m_lastNameTextBox.AllowEmptyValue = false;
            this.m_lastNameTextBox.Culture = null;
            this.m_lastNameTextBox.DateOnly = false;
            this.m_lastNameTextBox.DecimalOnly = false;
            this.m_lastNameTextBox.DigitOnly = false;
            resources.ApplyResources(this.m_lastNameTextBox, "m_lastNameTextBox");
            this.m_lastNameTextBox.HelpID = null;
            this.m_lastNameTextBox.IPAddrOnly = false;
            this.m_lastNameTextBox.IpOrDns = false;
            this.m_lastNameTextBox.Name = "m_lastNameTextBox";
            this.m_lastNameTextBox.OverflowIndicatorToolTipText = null;
            this.m_lastNameTextBox.PropertyBag = null;
            this.m_lastNameTextBox.PropertyName = "";
            this.m_lastNameTextBox.RegularExpression = "";
            this.m_lastNameTextBox.ShowTipOnFailedValidation = true;
            this.m_lastNameTextBox.UseLocaleDefault = false;
            // 
            // m_userNameTextBox
            // 
            this.m_userNameTextBox.AllowEmptyValue = false;
            this.m_userNameTextBox.Culture = null;
            this.m_userNameTextBox.DateOnly = false;
            this.m_userNameTextBox.DecimalOnly = false;
            this.m_userNameTextBox.DigitOnly = false;
            resources.ApplyResources(this.m_userNameTextBox, "m_userNameTextBox");
            this.m_userNameTextBox.HelpID = null;
            this.m_userNameTextBox.IPAddrOnly = false;
            this.m_userNameTextBox.IpOrDns = false;
            this.m_userNameTextBox.Name = "m_userNameTextBox";
            this.m_userNameTextBox.OverflowIndicatorToolTipText = null;
            this.m_userNameTextBox.PropertyBag = null;
            this.m_userNameTextBox.PropertyName = "";
            this.m_userNameTextBox.RegularExpression = "";
            this.m_userNameTextBox.ShowTipOnFailedValidation = true;
            this.m_userNameTextBox.UseLocaleDefault = false;
            // 
            // m_passwordTextBox
            // 
            this.m_passwordTextBox.AllowEmptyValue = false;
            this.m_passwordTextBox.Culture = null;
            this.m_passwordTextBox.DateOnly = false;
            this.m_passwordTextBox.DecimalOnly = false;
            this.m_passwordTextBox.DigitOnly = false;
            resources.ApplyResources(this.m_passwordTextBox, "m_passwordTextBox");
            this.m_passwordTextBox.HelpID = null;
            this.m_passwordTextBox.IPAddrOnly = false;
            this.m_passwordTextBox.IpOrDns = false;
            this.m_passwordTextBox.Name = "m_passwordTextBox";
            this.m_passwordTextBox.OverflowIndicatorToolTipText = null;
            this.m_passwordTextBox.PropertyBag = null;
            this.m_passwordTextBox.PropertyName = "";
            this.m_passwordTextBox.RegularExpression = "";
            this.m_passwordTextBox.ShowTipOnFailedValidation = true;
            this.m_passwordTextBox.UseLocaleDefault = false;
            // 
            // m_notesTextBox
            // 
            this.m_notesTextBox.AllowEmptyValue = false;
            this.m_notesTextBox.Culture = null;
            this.m_notesTextBox.DateOnly = false;
            this.m_notesTextBox.DecimalOnly = false;
            this.m_notesTextBox.DigitOnly = false;
            resources.ApplyResources(this.m_notesTextBox, "m_notesTextBox");
            this.m_notesTextBox.HelpID = null;
            this.m_notesTextBox.IPAddrOnly = false;
            this.m_notesTextBox.IpOrDns = false;
            this.m_notesTextBox.Name = "m_notesTextBox";
            this.m_notesTextBox.OverflowIndicatorToolTipText = null;
            this.m_notesTextBox.PropertyBag = null;
            this.m_notesTextBox.PropertyName = "";
            this.m_notesTextBox.RegularExpression = "";
            this.m_notesTextBox.ShowTipOnFailedValidation = true;
            this.m_notesTextBox.UseLocaleDefault = false;
            // 
            // controlCenterLabel5
            // 
            resources.ApplyResources(this.controlCenterLabel5, "controlCenterLabel5");
            this.controlCenterLabel5.Name = "controlCenterLabel5";
            this.controlCenterLabel5.Tag = "";
            // 
            // controlCenterLabel4
            // 
            resources.ApplyResources(this.controlCenterLabel4, "controlCenterLabel4");
            this.controlCenterLabel4.Name = "controlCenterLabel4";
            this.controlCenterLabel4.Tag = "";
            // 
            // m_confirmPasswordTextBox
            // 
            this.m_confirmPasswordTextBox.AllowEmptyValue = false;
            this.m_confirmPasswordTextBox.Culture = null;
            this.m_confirmPasswordTextBox.DateOnly = false;
            this.m_confirmPasswordTextBox.DecimalOnly = false;
            this.m_confirmPasswordTextBox.DigitOnly = false;
            resources.ApplyResources(this.m_confirmPasswordTextBox, "m_confirmPasswordTextBox");
            this.m_confirmPasswordTextBox.HelpID = null;
            this.m_confirmPasswordTextBox.IPAddrOnly = false;
            this.m_confirmPasswordTextBox.IpOrDns = false;
            this.m_confirmPasswordTextBox.Name = "m_confirmPasswordTextBox";
            this.m_confirmPasswordTextBox.OverflowIndicatorToolTipText = null;
            this.m_confirmPasswordTextBox.PropertyBag = null;
            this.m_confirmPasswordTextBox.PropertyName = "";
            this.m_confirmPasswordTextBox.RegularExpression = "";
            this.m_confirmPasswordTextBox.ShowTipOnFailedValidation = true;
            this.m_confirmPasswordTextBox.UseLocaleDefault = false;
            // 
            // m_emailTextBox
            // 
            this.m_emailTextBox.AllowEmptyValue = false;
            this.m_emailTextBox.Culture = null;
            this.m_emailTextBox.DateOnly = false;
            this.m_emailTextBox.DecimalOnly = false;
            this.m_emailTextBox.DigitOnly = false;
            resources.ApplyResources(this.m_emailTextBox, "m_emailTextBox");
            this.m_emailTextBox.HelpID = null;
            this.m_emailTextBox.IPAddrOnly = false;
            this.m_emailTextBox.IpOrDns = false;
            this.m_emailTextBox.Name = "m_emailTextBox";
            this.m_emailTextBox.OverflowIndicatorToolTipText = null;
            this.m_emailTextBox.PropertyBag = null;
            this.m_emailTextBox.PropertyName = "";
            this.m_emailTextBox.RegularExpression = "";
            this.m_emailTextBox.ShowTipOnFailedValidation = true;
            this.m_emailTextBox.UseLocaleDefault = false;
            // 
            // controlCenterLabel6
            // 
            resources.ApplyResources(this.controlCenterLabel6, "controlCenterLabel6");
            this.controlCenterLabel6.Name = "controlCenterLabel6";
            this.controlCenterLabel6.Tag = "";
            // 
            // controlCenterLabel7
            // 
            resources.ApplyResources(this.controlCenterLabel7, "controlCenterLabel7");
            this.controlCenterLabel7.Name = "controlCenterLabel7";
            this.controlCenterLabel7.Tag = "";
            // 
            // controlCenterLabel8
            // 
            resources.ApplyResources(this.controlCenterLabel8, "controlCenterLabel8");
            this.controlCenterLabel8.ForeColor = System.Drawing.Color.Red;
            this.controlCenterLabel8.Name = "controlCenterLabel8";
            this.controlCenterLabel8.Tag = "";
            // 
            // controlCenterLabel9
            // 
            resources.ApplyResources(this.controlCenterLabel9, "controlCenterLabel9");
            this.controlCenterLabel9.ForeColor = System.Drawing.Color.Red;
            this.controlCenterLabel9.Name = "controlCenterLabel9";
            this.controlCenterLabel9.Tag = "";
            // 
            // controlCenterLabel10
            // 
            resources.ApplyResources(this.controlCenterLabel10, "controlCenterLabel10");
            this.controlCenterLabel10.ForeColor = System.Drawing.Color.Red;
            this.controlCenterLabel10.Name = "controlCenterLabel10";
            this.controlCenterLabel10.Tag = "";
            // 
            // GlobalUserGeneralPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "GlobalUserGeneralPage";
            ((System.ComponentModel.ISupportInitialize)(this.m_firstNameTextBox)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_lastNameTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_userNameTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_passwordTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_notesTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_confirmPasswordTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_emailTextBox)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
