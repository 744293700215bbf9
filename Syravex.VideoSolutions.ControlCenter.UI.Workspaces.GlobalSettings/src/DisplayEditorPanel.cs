using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Syravex.VideoSolutions.ControlCenter.Core;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.Workspaces;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
  /// <summary>
  /// The display editor panel is hosted in the Right half of the UserExplorer split
  /// window when the user is selected (in User Explorer tree view).
  /// When this panel is displayed, the I4DUserEditor is hosted in the left half of the same
  /// split window. The user chooses the resource or user to edit by selecting the appropriate
  /// tree node on the editor's panel.
  /// This control is also hosted (and is able to display editing panels) in the actual tree only on 
  /// the Workstation conigureation page.
  /// </summary>
  public class DisplayEditorPanel : ControlCenterPanel, IUserEditor
  {
    private System.Windows.Forms.Label label12;
    private System.ComponentModel.IContainer components;

    public DisplayEditorPanel()
    {
      InitializeComponent();

      //This is very important for the panel since the panel is built of embedded usercontrols that define a padding 
      this.Dock = DockStyle.Fill;
    }

    #region IUserEditor Members

    /// <summary>
    /// Shows the message in the panel's single label.
    /// </summary>
    public void SetMessage(string message)
    {
      this.label12.Text = message;
    }
    
    /// <summary>
    /// Sets only the panel title, chosen by the item's kind. Group flags are tested before keyboard
    /// and user, so an entity reporting several kinds gets the group title. Items of any other
    /// type, and null, leave the title unchanged.
    /// </summary>
    public void Edit(HierarchicalEntity item)
    {
      if (item is SecurityEntity)
      {
        SecurityEntity userOrGroup = item as SecurityEntity;
        if (userOrGroup.IsSecurityGroup || userOrGroup.IsSpecialGroup)
        {
          this.Text = string.Format(AssemblyStrings.UserInterface.GroupEditorTitle, userOrGroup.Name);
        }
        else if (userOrGroup.IsKeyboard)
        {
          this.Text = string.Format(AssemblyStrings.UserInterface.KeyboardEditorTitle, userOrGroup.Name);
        }
        else if (userOrGroup.IsUser)
        {
          this.Text = string.Format(AssemblyStrings.UserInterface.UserEditorTitle, userOrGroup.Name);
        }
        else
        {
          // Security entities of no known kind are titled with the bare name.
          this.Text = userOrGroup.Name;
        }
      }
      else if (item is RecipientGroupEntity)
      {
        this.Text = string.Format(AssemblyStrings.UserInterface.RecipientGroupEditorTitle, item.Name);
      }
      else if (item is WorkstationEntity)
      {
        this.Text = string.Format(AssemblyStrings.UserInterface.WorkstationEditorTitle, item.Name);
      }
    }

    /// <summary>
    /// The panel itself is the control the host embeds.
    /// </summary>
    public Control Panel
    {
      get { return this; }
    }

    public ControlCenterTabControl TabControl
    {
      // This panel has no tabs, so callers must allow for a null tab control.
      get { return null; }
    }

    public void SwitchToTab(int tabIndex)
    {
      //No tabs here
    }

    public void RefreshActivePage()
    {
      //No tabs here
    }

    #endregion

    #region Designer Required
    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DisplayEditorPanel));
      this.label12 = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // label12
      // 
      this.label12.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(this.label12, "label12");
      this.label12.ForeColor = System.Drawing.SystemColors.ControlText;
      this.label12.Name = "label12";
      // 
      // DisplayEditorPanel
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(182)))), ((int)(((byte)(232)))));
      this.Controls.Add(this.label12);
      this.Name = "DisplayEditorPanel";
      this.ResumeLayout(false);

    }
    #endregion
    #endregion
  }
}
