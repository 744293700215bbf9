/*
 * Lets the user remove one user either from the group it was selected under or from the whole
 * system, and reports the outcome through the dialog result. The constructor works out which of
 * the two options may be used from the parent entity and the signed-in user, then fills the names
 * into the resource texts. On OK the chosen removal runs through the UserManager; the result
 * starts as OK and falls back to Cancel if the removal returns false or throws. Skip returns
 * Ignore without removing anything.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Syravex;
using Syravex.VideoSolutions;
using Syravex.VideoSolutions.ControlCenter.Core;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.Workspaces;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
  public class DeleteUserDialog : ControlCenterForm
  {
    const int WM_NCHITTEST = 0x84;
    const int HTCLIENT = 1;
    const int HTCAPTION = 2;

    #region Data Members

    /// <summary>
    /// Set once by the constructor: the manager that performs removals, the user to remove, and the
    /// entity it was selected under, which becomes the group for RemoveFromGroup.
    /// </summary>
    private UserManager m_userManager;
    private SecurityEntity m_user;
    private SecurityEntity m_userParent;

    private System.ComponentModel.IContainer components;
    private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterButton m_CancelButton;
    private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterButton m_OkButton;
    private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterRadioButton m_deleteFromGroupCheckbox;
    private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterRadioButton m_deleteFromSystemCheckbox;
    private System.Windows.Forms.Label m_lblMessage;
    private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterButton m_SkipButton;

    #endregion

    /// <summary>
    /// Read by the caller after the dialog closes; it stays false after Cancel, Skip, a group
    /// removal or a failed removal.
    /// </summary>
    public bool DeletedFromSystem
    {
      get { return m_deletedFromSystem; }
    }

    public DeleteUserDialog(UserManager manager, SecurityEntity user, SecurityEntity parentEntity)
    {
      InitializeComponent();
      this.HelpID = "1100 - UserExplorerPanel";

      m_userManager = manager;
      m_user = user;
      m_userParent = parentEntity;

      // A user cannot be taken out of the all-users group alone, so only system deletion remains
      // and it is preselected.
      if (parentEntity.IsAllUsersGroup)
      {
        m_deleteFromGroupCheckbox.Enabled = false;
        m_deleteFromSystemCheckbox.Checked = true;
      }

      string userName = UsersController.Instance.CurrentUserName;
      // Case-insensitive match against the signed-in user's name. This check runs second, so its
      // choice wins: an administrator under the all-users group ends with both options disabled
      // and the group option checked.
      if (string.Compare(m_user.Name, userName, true) == 0 || m_user.IsUserAdministrator)
      {
        m_deleteFromSystemCheckbox.Enabled = false;
        m_deleteFromGroupCheckbox.Checked = true;
      }

      // With neither option usable, OK is turned off and only Cancel or Skip can close the dialog.
      if ((!m_deleteFromGroupCheckbox.Enabled) && (!m_deleteFromSystemCheckbox.Enabled))
      {
        this.m_OkButton.Enabled = false;
        this.m_CancelButton.Focus();
      }

      this.InitializeLabels(m_user.Name, parentEntity.Name);
    }

    /// <summary>
    /// The resource texts are format strings: the group name fills the group option's {0} and the
    /// user name fills the message's {0}.
    /// </summary>
    private void InitializeLabels(string userName, string groupName)
    {
      m_deleteFromGroupCheckbox.Text = string.Format(m_deleteFromGroupCheckbox.Text, groupName);
      m_lblMessage.Text = string.Format(m_lblMessage.Text, userName);
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeleteUserDialog));
      this.m_OkButton = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterButton();
      this.m_CancelButton = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterButton();
      this.m_deleteFromGroupCheckbox = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterRadioButton();
      this.m_deleteFromSystemCheckbox = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterRadioButton();
      this.m_lblMessage = new System.Windows.Forms.Label();
      this.m_SkipButton = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterButton();
      this.SuspendLayout();
      // 
      // m_OkButton
      // 
      this.m_OkButton.Appearance = Syncfusion.Windows.Forms.ButtonAppearance.Office2007;
      this.m_OkButton.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(this.m_OkButton, "m_OkButton");
      this.m_OkButton.ComboEditBackColor = System.Drawing.Color.Empty;
      this.m_OkButton.HelpID = null;
      this.m_OkButton.IsMouseDown = false;
      this.m_OkButton.Name = "m_OkButton";
      this.m_OkButton.UseVisualStyle = true;
      this.m_OkButton.UseVisualStyleBackColor = false;
      this.m_OkButton.Click += new System.EventHandler(this.m_OkButton_Click);
      this.m_OkButton.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_CancelButton_KeyPress);
      // 
      // m_CancelButton
      // 
      this.m_CancelButton.Appearance = Syncfusion.Windows.Forms.ButtonAppearance.Office2007;
      this.m_CancelButton.BackColor = System.Drawing.Color.SteelBlue;
      resources.ApplyResources(this.m_CancelButton, "m_CancelButton");
      this.m_CancelButton.ComboEditBackColor = System.Drawing.Color.Empty;
      this.m_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.m_CancelButton.HelpID = null;
      this.m_CancelButton.IsMouseDown = false;
      this.m_CancelButton.Name = "m_CancelButton";
      this.m_CancelButton.UseVisualStyle = true;
      this.m_CancelButton.UseVisualStyleBackColor = false;
      this.m_CancelButton.Click += new System.EventHandler(this.m_CancelButton_Click);
      this.m_CancelButton.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_CancelButton_KeyPress);

      // 
      // m_deleteFromGroupCheckbox
      // 
      resources.ApplyResources(this.m_deleteFromGroupCheckbox, "m_deleteFromGroupCheckbox");
      this.m_deleteFromGroupCheckbox.Checked = true;
      this.m_deleteFromGroupCheckbox.CheckedForeColor = System.Drawing.Color.Black;
      this.m_deleteFromGroupCheckbox.CheckedImage = null;
      this.m_deleteFromGroupCheckbox.ForeColor = System.Drawing.Color.Black;
      this.m_deleteFromGroupCheckbox.HelpID = null;
      this.m_deleteFromGroupCheckbox.Name = "m_deleteFromGroupCheckbox";
      this.m_deleteFromGroupCheckbox.TabStop = true;
      this.m_deleteFromGroupCheckbox.UncheckedForeColor = System.Drawing.Color.Black;
      this.m_deleteFromGroupCheckbox.UncheckedImage = null;
      // 
      // m_deleteFromSystemCheckbox
      // 
      resources.ApplyResources(this.m_deleteFromSystemCheckbox, "m_deleteFromSystemCheckbox");
      this.m_deleteFromSystemCheckbox.CheckedForeColor = System.Drawing.Color.Black;
      this.m_deleteFromSystemCheckbox.CheckedImage = null;
      this.m_deleteFromSystemCheckbox.HelpID = null;
      this.m_deleteFromSystemCheckbox.Name = "m_deleteFromSystemCheckbox";
      this.m_deleteFromSystemCheckbox.UncheckedForeColor = System.Drawing.Color.Black;
      this.m_deleteFromSystemCheckbox.UncheckedImage = null;
      // 
      // m_lblMessage
      // 
      resources.ApplyResources(this.m_lblMessage, "m_lblMessage");
      this.m_lblMessage.Name = "m_lblMessage";
      // 
      // m_SkipButton
      // 
      this.m_SkipButton.Appearance = Syncfusion.Windows.Forms.ButtonAppearance.Office2007;
      resources.ApplyResources(this.m_SkipButton, "m_SkipButton");
      this.m_SkipButton.ComboEditBackColor = System.Drawing.Color.Empty;
      this.m_SkipButton.HelpID = null;
      this.m_SkipButton.IsMouseDown = false;
      this.m_SkipButton.Name = "m_SkipButton";
      this.m_SkipButton.UseVisualStyle = true;
      this.m_SkipButton.Click += new System.EventHandler(this.m_SkipButton_Click);
      // 
      // DeleteUserDialog
      // 
      this.AcceptButton = this.m_OkButton;
      resources.ApplyResources(this, "$this");
      this.BackColor = System.Drawing.SystemColors.Control;
      this.CancelButton = this.m_CancelButton;
      this.Controls.Add(this.m_SkipButton);
      this.Controls.Add(this.m_lblMessage);
      this.Controls.Add(this.m_deleteFromSystemCheckbox);
      this.Controls.Add(this.m_deleteFromGroupCheckbox);
      this.Controls.Add(this.m_CancelButton);
      this.Controls.Add(this.m_OkButton);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "DeleteUserDialog";
      this.ShowInTaskbar = false;
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.LoginDialog_KeyPress);
      this.ResumeLayout(false);
      this.PerformLayout();

    }// InitializeComponent
    #endregion

    /// <summary>
    /// Enter clicks OK and Escape clicks Cancel, so the keyboard takes the same paths as the
    /// buttons.
    /// </summary>
    private void LoginDialog_KeyPress(object sender, KeyPressEventArgs e)
    {
      if (e.KeyChar == '\r')
      {
        m_OkButton.PerformClick();
      }
      else
        if (e.KeyChar == (char)Keys.Escape)
        {
          m_CancelButton.PerformClick();
        }
    }
    private void m_CancelButton_KeyPress(object sender, KeyPressEventArgs e)
    {
      if (e.KeyChar == (char)Keys.Escape)
      {
        m_CancelButton.PerformClick();
      }
    }

    private void m_CancelButton_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.Cancel;
    }//btnCancel_Click

    private bool m_deletedFromSystem = false;

    private void m_OkButton_Click(object sender, EventArgs e)
    {
      try
      {
        // Success is assumed first, and each failure path below overwrites it with Cancel, so the
        // caller sees OK only when the removal went through.
        this.DialogResult = DialogResult.OK;

        if (m_deleteFromGroupCheckbox.Checked == true)
        {
          GroupSecurityEntity group = m_userParent as GroupSecurityEntity;

          if (!m_userManager.RemoveFromGroup(m_user, group))
          {
            SkippableMessageBox.Show(this, AssemblyStrings.UserInterface.CannotRemoveUserFromGroup, AssemblyStrings.UserInterface.Nextiva, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            DialogResult = DialogResult.Cancel;
          }
        }
        else if (m_deleteFromSystemCheckbox.Checked == true)
        {
          if (!m_userManager.RemoveFromSystem(m_user))
          {
            SkippableMessageBox.Show(this, AssemblyStrings.UserInterface.CannotDeleteUser, AssemblyStrings.UserInterface.Nextiva, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            DialogResult = DialogResult.Cancel;
          }
          else{
            // The only place the flag is set, and only after RemoveFromSystem returns true.
            m_deletedFromSystem = true;
          }
        }
      }
      catch (Exception ex)
      {
        // An exception from either removal is logged with the user and parent names and turned
        // into Cancel instead of leaving the click handler.
        string message = AssemblyStrings.UserInterface.UserNotDeleted.Format(m_user.Name, m_userParent.Name);
        UIExceptionManager.PublishNow(this, ex, message, Syravex.Logging.spi.Level.ERROR);
        DialogResult = DialogResult.Cancel;
      }
    }//m_OkButton_Click

    private void m_SkipButton_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.Ignore;
    }

  }
}
