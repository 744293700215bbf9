/*
 * Holds the recipients of one recipient group in four dictionaries: alarm monitor groups keyed by
 * Id, users and security groups keyed by Name, and workstations keyed by UniqueId. Each Parse
 * overload turns a semicolon-separated list of names into entries looked up in a caller-supplied
 * catalogue. It then replaces the matching dictionary and returns the names it could not find.
 * Each static Format overload does the reverse, joining names with "; ", and since Parse splits on
 * ';' and trims, Format output can be fed back to Parse. Clone gives a copy with its own
 * dictionaries that still point at the same entity objects.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Syravex.VideoSolutions.Business.Services.Common;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
    public class RecipientGroupRecipients : ICloneable
    {
        /// <summary>
        /// Split character for Parse; the "; " that Format writes is accepted because every piece
        /// is trimmed.
        /// </summary>
        private const string m_separator = ";";

        /// <summary>
        /// The four dictionaries start empty and can be replaced wholesale by the property setters;
        /// Parse clears and refills whichever dictionary is assigned at the time.
        /// </summary>
        private Dictionary<int, VMAlarmMonitorGroup> m_alarmMonitorGroups = new Dictionary<int, VMAlarmMonitorGroup>();
        private Dictionary<string, UserSecurityEntity> m_users = new Dictionary<string, UserSecurityEntity>();
        private Dictionary<string, GroupSecurityEntity> m_securityGroups = new Dictionary<string, GroupSecurityEntity>();
        private Dictionary<int, WorkstationEntity> m_workstations = new Dictionary<int, WorkstationEntity>();

        /// <summary>
        /// Shallow copy: new dictionaries with the same keys, but the values are the very same
        /// entity references, so editing an entity through the clone also changes it here, while
        /// adding or removing keys does not.
        /// </summary>
        public object Clone()
        {
            RecipientGroupRecipients clone = new RecipientGroupRecipients();

            clone.m_alarmMonitorGroups = new Dictionary<int, VMAlarmMonitorGroup>(m_alarmMonitorGroups.Count);

            foreach (int key in m_alarmMonitorGroups.Keys)
            {
                clone.m_alarmMonitorGroups.Add(key, m_alarmMonitorGroups[key]);
            }

            clone.m_users = new Dictionary<string, UserSecurityEntity>(m_users.Count);

            foreach (string key in m_users.Keys)
            {
                clone.m_users.Add(key, m_users[key]);
            }

            clone.m_securityGroups = new Dictionary<string, GroupSecurityEntity>(m_securityGroups.Count);

            foreach (string key in m_securityGroups.Keys)
            {
                clone.m_securityGroups.Add(key, m_securityGroups[key]);
            }

            clone.m_workstations = new Dictionary<int, WorkstationEntity>(m_workstations.Count);

            foreach (int key in m_workstations.Keys)
            {
                clone.m_workstations.Add(key, m_workstations[key]);
            }

            return clone;
        }       

        /// <summary>
        /// The getter returns the live dictionary, not a copy, so changes made by the caller alter
        /// this object.
        /// </summary>
        public Dictionary<int, VMAlarmMonitorGroup> AlarmMonitorGroups
        {
            get { return this.m_alarmMonitorGroups; }
            // After this setter the object shares the caller's dictionary, so a later Parse clears
            // and refills that caller's dictionary too.
            set { this.m_alarmMonitorGroups = value; }
        }

        public Dictionary<string, UserSecurityEntity> Users
        {
            get { return this.m_users; }
            set { this.m_users = value; }
        }

        public Dictionary<string, GroupSecurityEntity> SecurityGroups
        {
            get { return this.m_securityGroups; }
            set { this.m_securityGroups = value; }
        }

        public Dictionary<int, WorkstationEntity> Workstations
        {
            get { return this.m_workstations; }
            set { this.m_workstations = value; }
        }

        /// <summary>
        /// Resolves names against allMonitorGroups and replaces AlarmMonitorGroups with the
        /// matches. Each piece is trimmed and compared exactly, case-sensitive, with item.Name by a
        /// linear scan, and the first match wins. Found groups collect in temp first, so the
        /// current dictionary is untouched until parsing finishes, and a found name given twice is
        /// resolved once. Example: "North ; South" with only North known leaves North stored under
        /// its Id and returns "; South".
        /// </summary>
        public string Parse(string names, Dictionary<int, VMAlarmMonitorGroup> allMonitorGroups)
        {
            string missingNames = string.Empty;

            Dictionary<string, VMAlarmMonitorGroup> temp = new Dictionary<string, VMAlarmMonitorGroup>();

            // A blank or whitespace-only string skips the loop, so the dictionary is simply
            // cleared and an empty string is returned.
            if (names.Trim().Length > 0)
            {
                string[] items = names.Split(m_separator.ToCharArray());

                VMAlarmMonitorGroup monitorGroup;

                foreach (string name in items)
                {
                    string itemName = name.Trim();

                    if (!temp.ContainsKey(itemName))
                    {
                        monitorGroup = null;

                        foreach (VMAlarmMonitorGroup item in allMonitorGroups.Values)
                        {
                            if (item.Name == itemName)
                            {
                                monitorGroup = item;
                                break;
                            }
                        }

                        if (monitorGroup != null)
                        {
                            temp.Add(itemName, monitorGroup);
                        }
                        else
                        {
                            // Every missing name gets a "; " prefix, so a non-empty result starts
                            // with "; ", e.g. "; South; West"; an empty result means every name
                            // resolved.
                            missingNames += "; " + itemName;
                        }
                    }
                }
            }

            // Existing entries are dropped even when some names were missing; only the resolved
            // ones remain.
            m_alarmMonitorGroups.Clear();

            foreach (VMAlarmMonitorGroup monitorGroup in temp.Values)
            {
                // Rekeyed by Id here, whereas temp was keyed by the trimmed name.
                m_alarmMonitorGroups.Add(monitorGroup.Id, monitorGroup);
            }            

            return missingNames;
        }

        /// <summary>
        /// Joins the Name of each group with "; " in the dictionary's enumeration order; an empty
        /// dictionary gives an empty string. The capacity argument is only an initial size.
        /// </summary>
        public static string Format(Dictionary<int, VMAlarmMonitorGroup> monitorGroups)
        {
            StringBuilder builder = new StringBuilder(monitorGroups.Count);

            foreach (VMAlarmMonitorGroup monitorGroup in monitorGroups.Values)
            {
                if (builder.Length > 0)
                {
                    builder.Append("; ");
                }

                builder.Append(monitorGroup.Name);
            }

            return builder.ToString();
        }

        /// <summary>
        /// Same algorithm as the monitor-group overload, run against allUsers; matched users are
        /// stored under their Name, which equals the trimmed input piece.
        /// </summary>
        public string Parse(string names, Dictionary<string, UserSecurityEntity> allUsers)
        {
            string missingNames = string.Empty;

            Dictionary<string, UserSecurityEntity> temp = new Dictionary<string, UserSecurityEntity>();

            if (names.Trim().Length > 0)
            {
                string[] items = names.Split(m_separator.ToCharArray());

                UserSecurityEntity user;

                foreach (string name in items)
                {
                    string itemName = name.Trim();

                    if (!temp.ContainsKey(itemName))
                    {
                        user = null;

                        foreach (UserSecurityEntity item in allUsers.Values)
                        {
                            if (item.Name == itemName)
                            {
                                user = item;
                                break;
                            }
                        }

                        if (user != null)
                        {
                            temp.Add(itemName, user);
                        }
                        else
                        {
                            missingNames += "; " + itemName;
                        }
                    }
                }
            }

            m_users.Clear();

            foreach (UserSecurityEntity user in temp.Values)
            {
                m_users.Add(user.Name, user);
            }            

            return missingNames;
        }

        /// <summary>
        /// Same joining as the monitor-group Format, using each user's Name.
        /// </summary>
        public static string Format(Dictionary<string, UserSecurityEntity> users)
        {
            StringBuilder builder = new StringBuilder(users.Count);

            foreach (UserSecurityEntity user in users.Values)
            {
                if (builder.Length > 0)
                {
                    builder.Append("; ");
                }

                builder.Append(user.Name);
            }

            return builder.ToString();
        }

        /// <summary>
        /// Same algorithm as the monitor-group overload; matched security groups are stored under
        /// their Name.
        /// </summary>
        public string Parse(string names, Dictionary<string, GroupSecurityEntity> allSecurityGroups)
        {
            string missingNames = string.Empty;

            Dictionary<string, GroupSecurityEntity> temp = new Dictionary<string, GroupSecurityEntity>();

            if (names.Trim().Length > 0)
            {
                string[] items = names.Split(m_separator.ToCharArray());

                GroupSecurityEntity group;

                foreach (string name in items)
                {
                    string itemName = name.Trim();

                    if (!temp.ContainsKey(itemName))
                    {
                        group = null;

                        foreach (GroupSecurityEntity item in allSecurityGroups.Values)
                        {
                            if (item.Name == itemName)
                            {
                                group = item;
                                break;
                            }
                        }

                        if (group != null)
                        {
                            temp.Add(itemName, group);
                        }
                        else
                        {
                            missingNames += "; " + itemName;
                        }
                    }
                }
            }

            m_securityGroups.Clear();

            foreach (GroupSecurityEntity group in temp.Values)
            {
                m_securityGroups.Add(group.Name, group);
            }            

            return missingNames;
        }

        /// <summary>
        /// Joins security group names with "; ".
        /// </summary>
        public static string Format(Dictionary<string, GroupSecurityEntity> securityGroups)
        {
            StringBuilder builder = new StringBuilder(securityGroups.Count);

            foreach (GroupSecurityEntity securityGroup in securityGroups.Values)
            {
                if (builder.Length > 0)
                {
                    builder.Append("; ");
                }

                builder.Append(securityGroup.Name);
            }

            return builder.ToString();
        }

        /// <summary>
        /// Same algorithm as the monitor-group overload; the catalogue is keyed by int, but lookup
        /// is still by Name, and matches are stored under UniqueId.
        /// </summary>
        public string Parse(string names, Dictionary<int, WorkstationEntity> allWorkstations)
        {
            string missingNames = string.Empty;

            Dictionary<string, WorkstationEntity> temp = new Dictionary<string, WorkstationEntity>();

            if (names.Trim().Length > 0)
            {
                string[] items = names.Split(m_separator.ToCharArray());

                WorkstationEntity workstation;

                foreach (string name in items)
                {
                    string itemName = name.Trim();

                    if (!temp.ContainsKey(itemName))
                    {
                        workstation = null;

                        foreach (WorkstationEntity item in allWorkstations.Values)
                        {
                            if (item.Name == itemName)
                            {
                                workstation = item;
                                break;
                            }
                        }

                        if (workstation != null)
                        {
                            temp.Add(itemName, workstation);
                        }
                        else
                        {
                            missingNames += "; " + itemName;
                        }
                    }
                }
            }

            m_workstations.Clear();

            foreach (WorkstationEntity workstation in temp.Values)
            {
                m_workstations.Add(workstation.UniqueId, workstation);
            }            

            return missingNames;
        }

        /// <summary>
        /// Joins workstation names with "; "; the keys play no part.
        /// </summary>
        public static string Format(Dictionary<int, WorkstationEntity> workstations)
        {
            StringBuilder builder = new StringBuilder(workstations.Count);

            foreach (WorkstationEntity workstation in workstations.Values)
            {
                if (builder.Length > 0)
                {
                    builder.Append("; ");
                }

                builder.Append(workstation.Name);
            }

            return builder.ToString();
        }
    }
}
