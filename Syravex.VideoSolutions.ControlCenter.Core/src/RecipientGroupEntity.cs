/*
 * Represents an alarm recipient group, built either from a bare name or from stored
 * RecipientGroupData whose recipient ids are resolved through an IAlarmDataProvider into live
 * monitor group, security group, user and workstation objects held in a RecipientGroupRecipients.
 * Callers edit the filter list and recipient collections, not the data object. MirrorData then
 * rebuilds the data's id lists from them, so until it runs the data keeps the ids it was loaded
 * with. Rename checks and filter creation go through the UserManager assigned via Manager.
 */
using System;
using System.Collections.Generic;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.ControlCenter.Shared;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
  /// <summary>
  /// An alarm recipient group: its filters plus its recipient monitor groups, security groups,
  /// users and workstations, built from RecipientGroupData.
  /// </summary>
  public class RecipientGroupEntity : HierarchicalEntity
  {
    private static Diagnostics.Logging.IExtendedLog m_logger = Diagnostics.Logging.GlobalLogManager.GetClassLogger();

    private UserManager m_manager;
    private RecipientGroupData m_data;
    private List<RecipientGroupFilter> m_filters = new List<RecipientGroupFilter>();
    private RecipientGroupRecipients m_recipients = new RecipientGroupRecipients();

    /// <summary>
    /// Only the name is set here; the id is whatever a new RecipientGroupData holds, and no filters
    /// or recipients exist yet.
    /// </summary>
    public RecipientGroupEntity(string name)
    {
      m_data = new RecipientGroupData();
      m_data.Name = name;
    }

    public RecipientGroupEntity(RecipientGroupData data, IAlarmDataProvider dataProvider)
    {
      m_data = data;

      if (data.Filters != null)
      {
        foreach (RecipientGroupFilterData filterData in data.Filters)
        {
          // Recipient ids that cannot be resolved are logged and skipped, so the data can lose
          // them on the next MirrorData.
          m_filters.Add(new RecipientGroupFilter(this, filterData, dataProvider));
        }
      }

      if (data.MonitorGroupRecipientIds != null)
      {
        foreach (int groupId in data.MonitorGroupRecipientIds)
        {
          // Ids are looked up one at a time; a provider that returns null only produces a warning,
          // so a group with unresolved ids still loads.
          VMAlarmMonitorGroup monitorGroup = dataProvider.FindAlarmMonitorGroup(groupId);
          if (monitorGroup != null)
          {
            m_recipients.AlarmMonitorGroups.Add(monitorGroup.Id, monitorGroup);
          }
          else
          {
            m_logger.Warn("Can't find a monitor group recipient with id: " + groupId);
          }
        }
      }

      if (data.SecurityGroupRecipientIds != null)
      {
        foreach (int id in data.SecurityGroupRecipientIds)
        {
          GroupSecurityEntity securityGroup = dataProvider.FindSecurityGroup(id);
          if (securityGroup != null)
          {
            // Security groups and users are keyed by their string entity Id, not by the integer
            // read from the data.
            m_recipients.SecurityGroups.Add(securityGroup.Id, securityGroup);
          }
          else
          {
            m_logger.Warn("Can't find a security group recipient with id: " + id);
          }
        }
      }

      if (data.UserRecipientIds != null)
      {
        foreach (int id in data.UserRecipientIds)
        {
          UserSecurityEntity user = dataProvider.FindUser(id);
          if (user != null)
          {
            m_recipients.Users.Add(user.Id, user);
          }
          else
          {
            m_logger.Warn("Can't find a user recipient with id: " + id);
          }
        }
      }

      if (data.WorkstationRecipientIds != null)
      {
        foreach (int id in data.WorkstationRecipientIds)
        {
          WorkstationEntity workstation = dataProvider.FindWorkstation(id);
          if (workstation != null)
          {
            // Workstations are keyed by the numeric id; the other recipients use their entity Id.
            m_recipients.Workstations.Add(id, workstation);
          }
          else
          {
            m_logger.Warn("Can't find a workstation recipient with id: " + id);
          }
        }
      }
    }

    public int UniqueId
    {
      get { return m_data.Id; }
    }

    /// <summary>
    /// Writes filters and recipients back into the data object; the lists must not be null, and
    /// entity ids must parse as integers.
    /// </summary>
    public void MirrorData()
    {
      // Each filter mirrors its own state before its Data is added, so the stored filter reflects
      // the latest edits; order follows m_filters.
      m_data.Filters.Clear();
      foreach (RecipientGroupFilter filter in m_filters)
      {
        filter.MirrorData();
        m_data.Filters.Add(filter.Data);
      }

      m_data.MonitorGroupRecipientIds.Clear();
      foreach (VMAlarmMonitorGroup monitorGroup in m_recipients.AlarmMonitorGroups.Values)
      {
        m_data.MonitorGroupRecipientIds.Add(monitorGroup.Id);
      }

      m_data.SecurityGroupRecipientIds.Clear();
      foreach(GroupSecurityEntity groupSecurity in m_recipients.SecurityGroups.Values)
      {
        // The string Id is parsed back to an integer, e.g. "42" becomes 42; a non-numeric Id
        // throws FormatException after this list has been cleared, leaving it and the later lists
        // unrebuilt.
        int groupId = int.Parse(groupSecurity.Id);
        m_data.SecurityGroupRecipientIds.Add(groupId);
      }

      m_data.UserRecipientIds.Clear();
      foreach (UserSecurityEntity userSecurity in m_recipients.Users.Values)
      {
        int userId = int.Parse(userSecurity.Id);
        m_data.UserRecipientIds.Add(userId);
      }

      m_data.WorkstationRecipientIds.Clear();
      foreach (WorkstationEntity workstation in m_recipients.Workstations.Values)
      {
        // Workstations write their UniqueId, not the dictionary key used when loading.
        m_data.WorkstationRecipientIds.Add(workstation.UniqueId);
      }
    }

    #region Security Entity Interface Implementation
    public override string Id
    {
      // The integer data id is exposed as text; UniqueId returns the same value as an int.
      get { return m_data.Id.ToString();}
    }

    public override string Name
    {
      get { return m_data.Name; }
      set { m_data.Name = value; }
    }
    #endregion

    internal RecipientGroupData Data
    {
      get { return m_data; }
      set { m_data = value;}
    }

    public RecipientGroupRecipients Recipients
    {
      get { return m_recipients; }
      set { m_recipients = value; }
    }

    public override bool CanRenameTo(string newName)
    {
      // Needs the manager to be set; the constructors do not set it.
      return m_manager.IsUniqueName(this, newName);
    }

    public bool CanRenameFilter(RecipientGroupFilter filter, string newName)
    {
      // Filter names must be unique, case-insensitively and after trimming, across all recipient
      // groups.
      string name = newName.Trim();
      // Every group is scanned, this one included; the filter being renamed is skipped by
      // reference, so keeping its own name passes. For example, a filter named "Door" elsewhere
      // blocks the new name " door ", which trims to "door" and matches case-insensitively.
      foreach (RecipientGroupEntity recipientGroup in m_manager.GetAllRecipientGroups().Values)
      {
        foreach (RecipientGroupFilter current in recipientGroup.Filters)
        {
          if (current != filter && string.Compare(current.Name, name, true) == 0)
          {
            return false;
          }
        }
      }
      return true;
    }

    internal UserManager Manager
    {
      get { return m_manager; }
      set { m_manager = value; }
    }

    public List<RecipientGroupFilter> Filters
    {
      get { return m_filters; }
    }

    /// <summary>
    /// Returns null rather than an empty list when no filter has a custom value.
    /// </summary>
    public List<string> GetCustomValues()
    {
      List<string> customValues = null;
      foreach (RecipientGroupFilter filter in m_filters)
      {
        if (!string.IsNullOrEmpty(filter.Custom))
        {
          if (customValues == null)
          {
             // The list is created only when the first custom value is found.
             customValues = new List<string>();
          }
          customValues.Add(filter.Custom);
        }
      }
      return customValues;
    }

    public RecipientGroupFilter AddNewFilter()
    {
      RecipientGroupFilter newFilter = null;
      // Returns null once the manager reports that the filter limit is reached.
      if (!m_manager.IsMaxFiltersReached(this))
      {
        string name = m_manager.GenerateUniqueFilterName();
        newFilter = new RecipientGroupFilter(this, name);
        // The new filter exists only in this entity until MirrorData copies it into the data.
        m_filters.Add(newFilter);
      }
      return newFilter;
    }

    public void RemoveFilter(RecipientGroupFilter filter)
    {
      // Removing a filter that is not in the list does nothing; the data object still holds the
      // removed filter until MirrorData runs.
      m_filters.Remove(filter);
    }

    public override string ToString()
    {
      // Gives the id and name, for example "7, Lobby".
      return Id + ", " + Name;
    }
  }
}
