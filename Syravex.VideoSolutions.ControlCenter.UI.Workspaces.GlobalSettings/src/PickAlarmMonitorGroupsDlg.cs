/*
 * Lets the user tick alarm monitor groups in a checked list. AllMonitorGroups must be set first;
 * it fills the list in display-text order with nothing checked. Setting MonitorGroups checks the
 * entries whose Id matches and moves them to the top, and reading it returns the checked groups
 * keyed by Id.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
  public class PickAlarmMonitorGroupsDlg : ControlCenterForm
  {
    Dictionary<int, VMAlarmMonitorGroup> m_allMonitorGroups;

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Button m_okButton;
    private System.Windows.Forms.CheckedListBox m_monitorGroupsListBox;
    private System.Windows.Forms.Button m_cancelButton;

    /// <summary>
    /// The designer fills the list from resources and turns sorting on; both are undone here so
    /// only groups from AllMonitorGroups appear.
    /// </summary>
    public PickAlarmMonitorGroupsDlg()
    {
      InitializeComponent();
      m_monitorGroupsListBox.Sorted = false;
      m_monitorGroupsListBox.Items.Clear();
    }

    public Dictionary<int, VMAlarmMonitorGroup> AllMonitorGroups
    {
      set
      {
        m_monitorGroupsListBox.BeginUpdate();
        // Sorting is on only while adding, so items go in alphabetically; it is switched off
        // afterwards so the reordering in the MonitorGroups setter keeps the positions it sets.
        m_monitorGroupsListBox.Sorted = true;
        m_allMonitorGroups = value;
        m_monitorGroupsListBox.Items.Clear();
        foreach (VMAlarmMonitorGroup group in value.Values)
        {
          m_monitorGroupsListBox.Items.Add(group, false);
        }
        m_monitorGroupsListBox.Sorted = false;
        m_monitorGroupsListBox.EndUpdate();
      }
    }
    public Dictionary<int, VMAlarmMonitorGroup> MonitorGroups
    {
      get
      {
        // Dictionary.Add throws if two checked groups share an Id.
        Dictionary<int, VMAlarmMonitorGroup> selected = new Dictionary<int, VMAlarmMonitorGroup>(m_monitorGroupsListBox.CheckedItems.Count);
        foreach (VMAlarmMonitorGroup group in m_monitorGroupsListBox.CheckedItems)
        {
          selected.Add(group.Id, group);
        }
        return selected;
      }
      set
      {
        // Without the full set the list has nothing to match against, so this setter refuses to
        // run.
        if (m_allMonitorGroups == null)
        {
          throw new Exception("Must set AllMonitorGroups before assigning monitor groups.");
        }
        m_monitorGroupsListBox.BeginUpdate();
        //remove check from any item that is not in the new value
        for (int index = 0; index < m_monitorGroupsListBox.Items.Count; index++)
        {
          m_monitorGroupsListBox.SetItemChecked(index, false);
        }
        //check all that are in the new value
        foreach (VMAlarmMonitorGroup group in value.Values)
        {
          // Matched by Id, not by reference, so groups from another dictionary still match; a
          // group with no entry in the list is ignored.
          for (int index = 0; index < m_monitorGroupsListBox.Items.Count; index++)
          {
            VMAlarmMonitorGroup listGroup = m_monitorGroupsListBox.Items[index] as VMAlarmMonitorGroup;
            if (group.Id == listGroup.Id)
            {
              m_monitorGroupsListBox.SetItemChecked(index, true);
              break;
            }
          }
        }
        //take any that are checked and movet them to the top of the list
        int insertAt = 0;
        // Checked items are pulled forward in their current order. With [A,B,C,D] and B, D
        // checked: B moves to 0 giving [B,A,C,D], then D moves to 1 giving [B,D,A,C].
        for (int index = 0; index < m_monitorGroupsListBox.Items.Count; index++)
        {
          object item = m_monitorGroupsListBox.Items[index];
          if (m_monitorGroupsListBox.GetItemChecked(index))
          {
            if (index > 0)
            {
              m_monitorGroupsListBox.Items.RemoveAt(index);
              m_monitorGroupsListBox.Items.Insert(insertAt, item);
              // The reinserted item comes back unchecked, so its check is set again.
              m_monitorGroupsListBox.SetItemChecked(insertAt, true);
            }
            insertAt++;
          }
        }
        m_monitorGroupsListBox.EndUpdate();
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PickAlarmMonitorGroupsDlg));
      this.m_okButton = new System.Windows.Forms.Button();
      this.m_monitorGroupsListBox = new System.Windows.Forms.CheckedListBox();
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
      // m_monitorGroupsListBox
      // 
      resources.ApplyResources(this.m_monitorGroupsListBox, "m_monitorGroupsListBox");
      this.m_monitorGroupsListBox.CheckOnClick = true;
      this.m_monitorGroupsListBox.FormattingEnabled = true;
      this.m_monitorGroupsListBox.Items.AddRange(new object[] {
            resources.GetString("m_monitorGroupsListBox.Items"),
            resources.GetString("m_monitorGroupsListBox.Items1"),
            resources.GetString("m_monitorGroupsListBox.Items2"),
            resources.GetString("m_monitorGroupsListBox.Items3"),
            resources.GetString("m_monitorGroupsListBox.Items4")});
      this.m_monitorGroupsListBox.Name = "m_monitorGroupsListBox";
      this.m_monitorGroupsListBox.Sorted = true;
      // 
      // m_cancelButton
      // 
      resources.ApplyResources(this.m_cancelButton, "m_cancelButton");
      this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.m_cancelButton.Name = "m_cancelButton";
      this.m_cancelButton.UseVisualStyleBackColor = true;
      // 
      // PickAlarmMonitorGroupsDlg
      // 
      this.AcceptButton = this.m_okButton;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.m_cancelButton;
      this.Controls.Add(this.m_cancelButton);
      this.Controls.Add(this.m_monitorGroupsListBox);
      this.Controls.Add(this.m_okButton);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "PickMonitorGroupsDlg";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.ResumeLayout(false);

    }

    #endregion
  }
}
