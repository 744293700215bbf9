/*
 * Lets the user tick security groups in a checked list. AllSecurityGroups has to be set first; it
 * loads every group in display-text order, all unchecked. Setting SecurityGroups checks the
 * entries with a matching Id and moves them to the top; reading it returns the checked groups
 * keyed by their string Id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Syravex.VideoSolutions.ControlCenter.Core;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
  public class PickSecurityGroupsDlg : ControlCenterForm
  {
    Dictionary<string, GroupSecurityEntity> m_allSecurityGroups;

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Button m_okButton;
    private System.Windows.Forms.CheckedListBox m_securityGroupsListBox;
    private System.Windows.Forms.Button m_cancelButton;

    /// <summary>
    /// InitializeComponent loads resource items and enables sorting; both are reset here so the
    /// list holds only groups given through AllSecurityGroups.
    /// </summary>
    public PickSecurityGroupsDlg()
    {
      InitializeComponent();
      m_securityGroupsListBox.Sorted = false;
      m_securityGroupsListBox.Items.Clear();
    }

    public Dictionary<string, GroupSecurityEntity> AllSecurityGroups
    {
      set
      {
        m_securityGroupsListBox.BeginUpdate();
        // Sorting is enabled only while adding so the items arrive alphabetically, then disabled
        // so the SecurityGroups setter can place checked items at chosen indexes.
        m_securityGroupsListBox.Sorted = true;
        m_allSecurityGroups = value;
        m_securityGroupsListBox.Items.Clear();
        foreach (GroupSecurityEntity group in value.Values)
        {
          m_securityGroupsListBox.Items.Add(group, false);
        }
        m_securityGroupsListBox.Sorted = false;
        m_securityGroupsListBox.EndUpdate();
      }
    }
    public Dictionary<string, GroupSecurityEntity> SecurityGroups
    {
      get
      {
        // Dictionary.Add throws if two checked groups have the same Id.
        Dictionary<string, GroupSecurityEntity> selected = new Dictionary<string, GroupSecurityEntity>(m_securityGroupsListBox.CheckedItems.Count);
        foreach (GroupSecurityEntity group in m_securityGroupsListBox.CheckedItems)
        {
          selected.Add(group.Id, group);
        }
        return selected;
      }
      set
      {
        // Setting the selection before the full list exists would leave nothing to check, so it
        // throws.
        if (m_allSecurityGroups == null)
        {
          throw new Exception("Must set AllSecurityGroups before assigning security groups.");
        }
        m_securityGroupsListBox.BeginUpdate();
        //remove check from any item that is not in the new value
        for (int index = 0; index < m_securityGroupsListBox.Items.Count; index++)
        {
          m_securityGroupsListBox.SetItemChecked(index, false);
        }
        //check all that are in the new value
        foreach (GroupSecurityEntity group in value.Values)
        {
          // Comparison is by Id rather than by reference; a group not present in the list is
          // skipped.
          for (int index = 0; index < m_securityGroupsListBox.Items.Count; index++)
          {
            GroupSecurityEntity listGroup = m_securityGroupsListBox.Items[index] as GroupSecurityEntity;
            if (group.Id == listGroup.Id)
            {
              m_securityGroupsListBox.SetItemChecked(index, true);
              break;
            }
          }
        }
        //take any that are checked and movet them to the top of the list
        int insertAt = 0;
        // Checked items move to the front in the order they already had. With [A,B,C] and C
        // checked, C is removed and inserted at 0, giving [C,A,B]; an item already at index 0 only
        // advances insertAt.
        for (int index = 0; index < m_securityGroupsListBox.Items.Count; index++)
        {
          object item = m_securityGroupsListBox.Items[index];
          if (m_securityGroupsListBox.GetItemChecked(index))
          {
            if (index > 0)
            {
              m_securityGroupsListBox.Items.RemoveAt(index);
              m_securityGroupsListBox.Items.Insert(insertAt, item);
              // Insert adds the item unchecked, so the check is restored at its new index.
              m_securityGroupsListBox.SetItemChecked(insertAt, true);
            }
            insertAt++;
          }
        }
        m_securityGroupsListBox.EndUpdate();
      }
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

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PickSecurityGroupsDlg));
      this.m_okButton = new System.Windows.Forms.Button();
      this.m_securityGroupsListBox = new System.Windows.Forms.CheckedListBox();
      this.m_cancelButton = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // m_okButton
      // 
      resources.ApplyResources(this.m_okButton, "m_okButton");
      this.m_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.m_okButton.Name = "m_okButton";
      this.m_okButton.UseVisualStyleBackColor = true;
      // 
      // m_securityGroupsListBox
      // 
      resources.ApplyResources(this.m_securityGroupsListBox, "m_securityGroupsListBox");
      this.m_securityGroupsListBox.CheckOnClick = true;
      this.m_securityGroupsListBox.FormattingEnabled = true;
      this.m_securityGroupsListBox.Items.AddRange(new object[] {
            resources.GetString("m_securityGroupsListBox.Items"),
            resources.GetString("m_securityGroupsListBox.Items1"),
            resources.GetString("m_securityGroupsListBox.Items2"),
            resources.GetString("m_securityGroupsListBox.Items3"),
            resources.GetString("m_securityGroupsListBox.Items4")});
      this.m_securityGroupsListBox.Name = "m_securityGroupsListBox";
      this.m_securityGroupsListBox.Sorted = true;
      // 
      // m_cancelButton
      // 
      resources.ApplyResources(this.m_cancelButton, "m_cancelButton");
      this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.m_cancelButton.Name = "m_cancelButton";
      this.m_cancelButton.UseVisualStyleBackColor = true;
      // 
      // PickSecurityGroupsDlg
      // 
      this.AcceptButton = this.m_okButton;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.m_cancelButton;
      this.Controls.Add(this.m_securityGroupsListBox);
      this.Controls.Add(this.m_cancelButton);
      this.Controls.Add(this.m_okButton);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "PickSecurityGroupsDlg";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.ResumeLayout(false);

    }

    #endregion
  }
}
