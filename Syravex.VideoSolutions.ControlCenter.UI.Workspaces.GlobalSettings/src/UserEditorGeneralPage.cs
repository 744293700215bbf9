/*
 * Edits the general fields of one user security entity inside a settings editor. UpdateData copies
 * the entity into the controls, ValidateData checks name, password and email, SaveData copies the
 * controls back onto the entity, and CancelData reloads them by calling UpdateData. Every method
 * but UpdateData gets the entity from the editor through SecurityEditorHelper; UpdateData takes it
 * as its argument. The m_isPasswordChanged flag is shared state. The password box's TextChanged
 * handler sets it, UpdateData clears it for a saved user after loading the placeholder, and
 * SaveData reads it to decide whether the password is written.
 */
namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Syncfusion.Windows.Forms.Tools;
    using Syravex.VideoSolutions.Business.Services.Common;
    using Syravex.VideoSolutions.ControlCenter.Core;
    using Syravex.VideoSolutions.ControlCenter.Shared;
    using Syravex.VideoSolutions.ControlCenter.UI.Controls;
    using Syravex.VideoSolutions.ControlCenter.UI.Framework;
    using Syravex.VideoSolutions.ControlCenter.Workspaces;
    using Syravex.VideoSolutions.Diagnostics.Logging;

    /// <summary>
    /// Editor's general page, used to modify/create a user
    /// </summary>
    public class UserEditorGeneralPage : ControlCenterEditorPage
    {
        #region Fields

        /// <summary>
        /// Shown in both password boxes for a saved user so the stored password is never loaded
        /// into the page. It is nine spaces, so it is not empty and passes the empty-password
        /// checks until the operator clears the box.
        /// </summary>
        private const string DUMMY_PASSWORD = "         ";

        /// <summary>
        /// Used only by SaveData, to record that the editor had no user entity to save into.
        /// </summary>
        private IExtendedLog m_logger = GlobalLogManager.GetClassLogger();

        /// <summary>
        /// Set by m_passwordTextBox_TextChanged and cleared only in UpdateData for a saved user.
        /// Edits to the confirmation box alone do not set it, because only the first password box
        /// has the handler; ValidateData catches a mismatch between the boxes instead.
        /// </summary>
        private bool m_isPasswordChanged;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public UserEditorGeneralPage()
        {
            // Creates and lays out the controls and subscribes m_passwordTextBox_TextChanged, so
            // any later assignment to the first password box sets the password-changed flag,
            // including those in UpdateData.
            InitializeComponent();
            
            FinalizeInitialization(true);
        }

        /// <summary>
        /// Validates the data before saving
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void ValidateData(System.Object sender, System.ComponentModel.CancelEventArgs e)
        {
            
            // Validation reads the current text of the controls, not the entity. When the editor
            // has no user it does nothing, so no error is declared. For example, with a saved user
            // whose boxes still hold the placeholder, both password boxes are non-empty and equal,
            // so the password checks pass. If the operator types a new value in the first box
            // only, the second still holds the placeholder and the mismatch error is reported on
            // the confirmation box.
            UserSecurityEntity user = SecurityEditorHelper.GetUser(GetEditor());

            // make sure we have a user object
            if (null != user)
            {

                // The name is trimmed for these checks and on save, so a name of spaces alone is reported
                // as missing.
                string username = m_userNameTextBox.Text.Trim();

                // cannot have a space as username
                if (username.Length == 0)
                {
                    // The checks form one else-if chain, so each call reports only the first
                    // failing field.
                    EditorHelper.DeclareError(this, m_userNameTextBox, AssemblyStrings.Warning.NullUser, e);
                }
                else if (!Identifier.IsValid(username))
                {
                    // Identifier.IsValid is given the trimmed name, so leading or trailing spaces
                    // are not part of what it checks.
                    EditorHelper.DeclareError(this, m_userNameTextBox, AssemblyStrings.UserInterface.InvalidCharacters, e);
                }
                else // check user name validity
                {
                    // evaluate user name
                    if (!user.CanRenameTo(username))
                    {
                        // not acceptable due to duplication
                        EditorHelper.DeclareError(this, m_userNameTextBox, AssemblyStrings.UserInterface.NameAlreadyUsed, e);
                    }

                    // evaluate user password
                    else if (user.Persisted && m_passwordTextBox.Text == String.Empty)
                    {
                        // For a saved user, an empty box means the operator erased the
                        // placeholder, not that the password was left unchanged.
                        EditorHelper.DeclareError(this, m_passwordTextBox, AssemblyStrings.UserInterface.PasswordCannotBeEmpty, e);
                    }
                    else if (m_passwordTextBox.Text == String.Empty)
                    {
                        // password cannot be empty
                        EditorHelper.DeclareError(this, m_passwordTextBox, AssemblyStrings.UserInterface.MustProvideAPassword, e);
                    }
                    else if (m_passwordTextBox.Text != m_password2TextBox.Text)
                    {
                        // password must be the same
                        EditorHelper.DeclareError(this, m_password2TextBox, AssemblyStrings.UserInterface.PasswordMismatch, e);
                    }
                    else if (m_emailTextBox.Text.Trim().Length > 0 && !Email.IsEmail(m_emailTextBox.Text))
                    {
                        // Email is optional. A blank or whitespace-only box skips the format
                        // check.
                        EditorHelper.DeclareError(this, m_emailTextBox, AssemblyStrings.UserInterface.EmailInvalid, e);
                    }
                }
            }
        }

        /// <summary>
        /// Cancel data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void CancelData(System.Object sender, System.EventArgs e)
        {
       
            // Reloads from the entity held by the editor, not from anything passed in e; with no
            // user the controls are left as they are.
            UserSecurityEntity user = SecurityEditorHelper.GetUser(GetEditor());
            // make sure we have a user object
            if (null != user)
            {
                // Cancelling reloads every field from the entity and discards the operator's
                // edits. For a saved user this also restores the placeholder and clears the
                // password-changed flag.
                UpdateData(user);
            }
        }

        /// <summary>
        /// Saves the editor data
        /// </summary>
        public override void SaveData(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Copies the controls onto the entity returned by the helper; the checks in
            // ValidateData are not repeated here.
            UserSecurityEntity user = SecurityEditorHelper.GetUser(GetEditor());
            // make sure we have a user object
            if (null != user)
            {
                // Email, names, notes and phone are stored exactly as typed, without trimming, so
                // a whitespace-only email that skipped the format check is stored as those spaces.
                user.Email = m_emailTextBox.Text;
                user.FamilyName = m_lastNameTextBox.Text;
                user.FirstName = m_firstNameTextBox.Text;
                user.IsActive = m_isActiveCheckBox.Checked;
                user.Notes = m_notesTextBox.Text;
                // The password is copied only after the password box has been edited. Otherwise an
                // untouched placeholder would replace the stored password.
                if (m_isPasswordChanged)
                {
                    // The password is stored untrimmed. For a new user the first keystroke in the
                    // box sets the flag, so the typed password is written.
                    user.Password = m_passwordTextBox.Text;
                }
                // The name is trimmed here as in ValidateData, so the checked and the stored name
                // agree; for example, "  admin " is validated and saved as "admin".
                user.Username = m_userNameTextBox.Text.Trim();
                user.PhoneNumber = m_phoneTextBox.Text;
            }
            else
            {
                // Without a user entity nothing is saved, and this is only logged. The save is not
                // cancelled.
                m_logger.Error("Cannot save data in Editor since the user is null");
            }
        }

        /// <summary>
        /// Update data
        /// </summary>
        /// <param name="data"></param>
        public override void UpdateData(object data)
        {
            // A null argument, or one that is not a UserSecurityEntity, leaves every control
            // unchanged.
            UserSecurityEntity user = data as UserSecurityEntity;

            if(null != user)
            {
                if (user.Persisted)
                {
                    // The creation time is shown in the current culture's default date format.
                    m_createdDateLabel.Text = user.CreationTime.ToString();
                }
                else
                {
                    m_createdDateLabel.Text = AssemblyStrings.UserInterface.NewEntity;
                }
                m_isActiveCheckBox.Checked = user.IsActive;
                m_firstNameTextBox.Text = user.FirstName;
                m_lastNameTextBox.Text = user.FamilyName;
                m_userNameTextBox.Text = user.Name;
                if (!user.Persisted)
                {
                    // The flag is not reset for a new user, so any password typed afterwards sets
                    // it and is written on save.
                    m_passwordTextBox.Text = string.Empty;
                    m_password2TextBox.Text = string.Empty;
                }
                else
                {
                    // Both boxes get the same placeholder so the equality check in ValidateData
                    // passes when the page is left untouched.
                    m_passwordTextBox.Text = DUMMY_PASSWORD;
                    m_password2TextBox.Text = DUMMY_PASSWORD;
                    // This reset must come after the two assignments above. Setting the password
                    // text raises TextChanged, which sets the flag. Without this reset, saving an
                    // unedited page would write the placeholder spaces as the real password.
                    m_isPasswordChanged = false;
                }
                m_emailTextBox.Text = user.Email;
                m_notesTextBox.Text = user.Notes;
                m_phoneTextBox.Text = user.PhoneNumber;

                // A user that cannot be renamed keeps the name box visible but read-only.
                m_userNameTextBox.ReadOnly = !user.IsRenamable;
                // An administrator user cannot be deactivated from this page.
                m_isActiveCheckBox.Enabled = !user.IsUserAdministrator;

                // Focus and selection are applied only for a new user; for a saved user the page
                // keeps its current focus.
                if (!user.Persisted)
                {
                    // set focus by default to the administrator name
                    m_userNameTextBox.Focus();
                    // For a new user the name box gets focus, and any text already in it is
                    // selected so typing replaces it.
                    m_userNameTextBox.SelectAll();
                }

                // Enabled is recomputed on every call, so a page disabled for one user becomes
                // editable again when another user is loaded. It is disabled only when both
                // conditions hold: the connector's administration permissions lack
                // SystemConfiguration and the edited user has that permission. For example, with
                // those permissions an account can still edit a user without SystemConfiguration,
                // but not one that has it.
                bool enabled = true;
                // if the user has no permissions to edit users define it as read only
                if (!NextivaSDKConnector.AdministrationPermissions.HasAnyPermission(AdministrationPermission.SystemConfiguration) && user.HasSystemConfigurationPermission())
                {
                    enabled = false;
                }
                // Disabling the page also disables every child control, so all fields become
                // read-only together.
                Enabled = enabled;
            }

        }

        /// <summary>
        /// Routes every editable field to Page_Changed for dirty tracking. Each call adds another
        /// subscription, so calling it twice makes Page_Changed run twice per change. The first
        /// password box also keeps its separate flag handler.
        /// </summary>
        public override void RegisterToChangedEvents()
        {
            // Capture changes for dirty indication
            EventHandler PageChangedHandler = new EventHandler(Page_Changed);
            // The check box reports through CheckStateChanged rather than TextChanged.
            m_isActiveCheckBox.CheckStateChanged += PageChangedHandler;
            m_firstNameTextBox.TextChanged += PageChangedHandler;
            m_lastNameTextBox.TextChanged += PageChangedHandler;
            m_userNameTextBox.TextChanged += PageChangedHandler;
            m_passwordTextBox.TextChanged += PageChangedHandler;
            m_password2TextBox.TextChanged += PageChangedHandler;
            m_emailTextBox.TextChanged += PageChangedHandler;
            m_notesTextBox.TextChanged += PageChangedHandler;
            m_phoneTextBox.TextChanged += PageChangedHandler;
        }
     
        /// <summary>
        /// Subscribed in InitializeComponent rather than in RegisterToChangedEvents, so the flag is
        /// tracked whether or not dirty tracking is registered.
        /// </summary>
        private void m_passwordTextBox_TextChanged(object sender, EventArgs e)
        {
            // This is any text change, including ones made from code. UpdateData relies on
            // clearing the flag after it loads the placeholder.
            m_isPasswordChanged = true;

        }

        #endregion


        #region Methods and Events

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so here it stays null and the child
            // controls are disposed through base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Designer generated code

        private System.ComponentModel.IContainer components;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterPanel controlCenterPanel1;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox m_emailTextBox;
        private System.Windows.Forms.Label controlCenterLabel8;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox m_userNameTextBox;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox m_notesTextBox;
        private System.Windows.Forms.Label controlCenterLabel3;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterCheckBox m_isActiveCheckBox;
        private System.Windows.Forms.Label controlCenterLabel1;
        /// <summary>
        /// Shows the creation time for a saved user or the new-entity text; UpdateData sets it on
        /// every load.
        /// </summary>
        private System.Windows.Forms.Label m_createdDateLabel;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox m_lastNameTextBox;
        private System.Windows.Forms.Label label2;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox m_firstNameTextBox;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// The first password box is the one read by ValidateData's empty checks and by SaveData;
        /// the second is only compared against it.
        /// </summary>
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox m_passwordTextBox;
        private System.Windows.Forms.Label label3;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox m_password2TextBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label controlCenterLabel2;
        /// <summary>
        /// label5, label6 and label7 are the only labels given a red foreground in
        /// InitializeComponent.
        /// </summary>
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox m_phoneTextBox;
        private System.Windows.Forms.Label label8;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(UserEditorGeneralPage));
            this.controlCenterPanel1 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterPanel();
            this.m_emailTextBox = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox();
            this.controlCenterLabel8 = new System.Windows.Forms.Label();
            this.m_userNameTextBox = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox();
            this.m_notesTextBox = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox();
            this.controlCenterLabel3 = new System.Windows.Forms.Label();
            this.m_isActiveCheckBox = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterCheckBox();
            this.controlCenterLabel1 = new System.Windows.Forms.Label();
            this.m_createdDateLabel = new System.Windows.Forms.Label();
            this.m_lastNameTextBox = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.m_firstNameTextBox = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.m_passwordTextBox = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.m_password2TextBox = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.controlCenterLabel2 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.m_phoneTextBox = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox();
            this.label8 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.m_emailTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_userNameTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_notesTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_isActiveCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_lastNameTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_firstNameTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_passwordTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_password2TextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_phoneTextBox)).BeginInit();
            this.SuspendLayout();
            // 
            // controlCenterPanel1
            // 
            resources.ApplyResources(this.controlCenterPanel1, "controlCenterPanel1");
            this.controlCenterPanel1.HelpID = null;
            this.controlCenterPanel1.Name = "controlCenterPanel1";
            // 
            // m_emailTextBox
            // 
            this.m_emailTextBox.AllowEmptyValue = false;
            resources.ApplyResources(this.m_emailTextBox, "m_emailTextBox");
            this.m_emailTextBox.Culture = null;
            this.m_emailTextBox.DateOnly = false;
            this.m_emailTextBox.DecimalOnly = false;
            this.m_emailTextBox.DigitOnly = false;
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
            // controlCenterLabel8
            // 
            resources.ApplyResources(this.controlCenterLabel8, "controlCenterLabel8");
            this.controlCenterLabel8.BackColor = System.Drawing.Color.Transparent;
            this.controlCenterLabel8.Name = "controlCenterLabel8";
            // 
            // m_userNameTextBox
            // 
            this.m_userNameTextBox.AllowEmptyValue = false;
            resources.ApplyResources(this.m_userNameTextBox, "m_userNameTextBox");
            this.m_userNameTextBox.Culture = null;
            this.m_userNameTextBox.DateOnly = false;
            this.m_userNameTextBox.DecimalOnly = false;
            this.m_userNameTextBox.DigitOnly = false;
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
            // m_notesTextBox
            // 
            this.m_notesTextBox.AllowEmptyValue = false;
            resources.ApplyResources(this.m_notesTextBox, "m_notesTextBox");
            this.m_notesTextBox.Culture = null;
            this.m_notesTextBox.DateOnly = false;
            this.m_notesTextBox.DecimalOnly = false;
            this.m_notesTextBox.DigitOnly = false;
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
            // controlCenterLabel3
            // 
            resources.ApplyResources(this.controlCenterLabel3, "controlCenterLabel3");
            this.controlCenterLabel3.BackColor = System.Drawing.Color.Transparent;
            this.controlCenterLabel3.Name = "controlCenterLabel3";
            // 
            // m_isActiveCheckBox
            // 
            resources.ApplyResources(this.m_isActiveCheckBox, "m_isActiveCheckBox");
            this.m_isActiveCheckBox.AutoHeight = true;
            this.m_isActiveCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.m_isActiveCheckBox.BoolValue = false;
            this.m_isActiveCheckBox.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.m_isActiveCheckBox.CheckedInt = 1;
            this.m_isActiveCheckBox.CheckedString = "Checked";
            this.m_isActiveCheckBox.DrawFocusRectangle = true;
            this.m_isActiveCheckBox.GradientEnd = System.Drawing.SystemColors.ControlDark;
            this.m_isActiveCheckBox.GradientStart = System.Drawing.SystemColors.Control;
            this.m_isActiveCheckBox.HelpID = null;
            this.m_isActiveCheckBox.HotBorderColor = System.Drawing.SystemColors.WindowFrame;
            this.m_isActiveCheckBox.ImageCheckBoxSize = new System.Drawing.Size(13, 13);
            this.m_isActiveCheckBox.IndeterminateInt = -1;
            this.m_isActiveCheckBox.IndeterminateString = "Indeterminate";
            this.m_isActiveCheckBox.Name = "m_isActiveCheckBox";
            this.m_isActiveCheckBox.PropertyBag = null;
            this.m_isActiveCheckBox.PropertyName = "";
            this.m_isActiveCheckBox.ShadowColor = System.Drawing.Color.Black;
            this.m_isActiveCheckBox.ShadowOffset = new System.Drawing.Point(2, 2);
            this.m_isActiveCheckBox.StretchImage = false;
            this.m_isActiveCheckBox.ThemesEnabled = true;
            this.m_isActiveCheckBox.UncheckedInt = 0;
            this.m_isActiveCheckBox.UncheckedString = "Unchecked";
            this.m_isActiveCheckBox.UseVisualStyleBackColor = false;
            this.m_isActiveCheckBox.WrapText = true;
            // 
            // controlCenterLabel1
            // 
            resources.ApplyResources(this.controlCenterLabel1, "controlCenterLabel1");
            this.controlCenterLabel1.BackColor = System.Drawing.Color.Transparent;
            this.controlCenterLabel1.Name = "controlCenterLabel1";
            // 
            // m_createdDateLabel
            // 
            resources.ApplyResources(this.m_createdDateLabel, "m_createdDateLabel");
            this.m_createdDateLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_createdDateLabel.Name = "m_createdDateLabel";
            // 
            // m_lastNameTextBox
            // 
            this.m_lastNameTextBox.AllowEmptyValue = false;
            resources.ApplyResources(this.m_lastNameTextBox, "m_lastNameTextBox");
            this.m_lastNameTextBox.Culture = null;
            this.m_lastNameTextBox.DateOnly = false;
            this.m_lastNameTextBox.DecimalOnly = false;
            this.m_lastNameTextBox.DigitOnly = false;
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
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Name = "label2";
            // 
            // m_firstNameTextBox
            // 
            this.m_firstNameTextBox.AllowEmptyValue = false;
            resources.ApplyResources(this.m_firstNameTextBox, "m_firstNameTextBox");
            this.m_firstNameTextBox.Culture = null;
            this.m_firstNameTextBox.DateOnly = false;
            this.m_firstNameTextBox.DecimalOnly = false;
            this.m_firstNameTextBox.DigitOnly = false;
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
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Name = "label1";
            // 
            // m_passwordTextBox
            // 
            this.m_passwordTextBox.AllowEmptyValue = false;
            resources.ApplyResources(this.m_passwordTextBox, "m_passwordTextBox");
            this.m_passwordTextBox.Culture = null;
            this.m_passwordTextBox.DateOnly = false;
            this.m_passwordTextBox.DecimalOnly = false;
            this.m_passwordTextBox.DigitOnly = false;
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
            this.m_passwordTextBox.TextChanged += new System.EventHandler(this.m_passwordTextBox_TextChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Name = "label3";
            // 
            // m_password2TextBox
            // 
            this.m_password2TextBox.AllowEmptyValue = false;
            resources.ApplyResources(this.m_password2TextBox, "m_password2TextBox");
            this.m_password2TextBox.Culture = null;
            this.m_password2TextBox.DateOnly = false;
            this.m_password2TextBox.DecimalOnly = false;
            this.m_password2TextBox.DigitOnly = false;
            this.m_password2TextBox.HelpID = null;
            this.m_password2TextBox.IPAddrOnly = false;
            this.m_password2TextBox.IpOrDns = false;
            this.m_password2TextBox.Name = "m_password2TextBox";
            this.m_password2TextBox.OverflowIndicatorToolTipText = null;
            this.m_password2TextBox.PropertyBag = null;
            this.m_password2TextBox.PropertyName = "";
            this.m_password2TextBox.RegularExpression = "";
            this.m_password2TextBox.ShowTipOnFailedValidation = true;
            this.m_password2TextBox.UseLocaleDefault = false;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Name = "label4";
            // 
            // controlCenterLabel2
            // 
            resources.ApplyResources(this.controlCenterLabel2, "controlCenterLabel2");
            this.controlCenterLabel2.BackColor = System.Drawing.Color.Transparent;
            this.controlCenterLabel2.Name = "controlCenterLabel2";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.ForeColor = System.Drawing.Color.Red;
            this.label7.Name = "label7";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.ForeColor = System.Drawing.Color.Red;
            this.label6.Name = "label6";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.ForeColor = System.Drawing.Color.Red;
            this.label5.Name = "label5";
            // 
            // m_phoneTextBox
            // 
            this.m_phoneTextBox.AllowEmptyValue = false;
            resources.ApplyResources(this.m_phoneTextBox, "m_phoneTextBox");
            this.m_phoneTextBox.Culture = null;
            this.m_phoneTextBox.DateOnly = false;
            this.m_phoneTextBox.DecimalOnly = false;
            this.m_phoneTextBox.DigitOnly = false;
            this.m_phoneTextBox.DnsOnly = false;
            this.m_phoneTextBox.HelpID = null;
            this.m_phoneTextBox.IPAddrOnly = false;
            this.m_phoneTextBox.IpOrDns = false;
            this.m_phoneTextBox.Name = "m_phoneTextBox";
            this.m_phoneTextBox.OverflowIndicatorToolTipText = null;
            this.m_phoneTextBox.PropertyBag = null;
            this.m_phoneTextBox.PropertyName = "";
            this.m_phoneTextBox.RegularExpression = "";
            this.m_phoneTextBox.ShowTipOnFailedValidation = true;
            this.m_phoneTextBox.UseLocaleDefault = false;
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.BackColor = System.Drawing.Color.Transparent;
            this.label8.Name = "label8";
            // 
            // UserEditorGeneralPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.m_phoneTextBox);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.m_emailTextBox);
            this.Controls.Add(this.controlCenterLabel8);
            this.Controls.Add(this.controlCenterLabel3);
            this.Controls.Add(this.m_userNameTextBox);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.m_notesTextBox);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.m_isActiveCheckBox);
            this.Controls.Add(this.controlCenterLabel2);
            this.Controls.Add(this.controlCenterLabel1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.m_createdDateLabel);
            this.Controls.Add(this.m_password2TextBox);
            this.Controls.Add(this.m_lastNameTextBox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.m_passwordTextBox);
            this.Controls.Add(this.m_firstNameTextBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.controlCenterPanel1);
            this.Name = "UserEditorGeneralPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.m_emailTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_userNameTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_notesTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_isActiveCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_lastNameTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_firstNameTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_passwordTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_password2TextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_phoneTextBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
