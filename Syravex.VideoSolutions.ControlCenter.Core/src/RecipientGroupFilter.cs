/*
 * Wraps a RecipientGroupFilterData record with editable lists of sites and alarms for one
 * recipient group. The data constructor resolves stored local alarm ids and site Guids through an
 * IAlarmDataProvider and turns each stored remote alarm name into a remote alarm object. Users
 * edit the lists through the Parse methods, which take comma-separated names, and read them back
 * through the Format methods. Name, Custom, escalation level and priority go straight to the data
 * record, but the site list and local alarm ids only reach it when MirrorData runs, so MirrorData
 * must be called before the record is stored.
 */
using System;
using System.Collections.Generic;
using Syravex.VideoSolutions.Business.Services.Common;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
    public class RecipientGroupFilter : ICloneable
    {
        /// <summary>
        /// Splits input in both Parse methods and joins the remote alarm names in FormatAlarmNames.
        /// </summary>
        const string m_separator = ",";
        /// <summary>
        /// Owning group, asked by CanRenameTo whether a new name is allowed; Clone shares this
        /// reference rather than copying it.
        /// </summary>
        RecipientGroupEntity m_recipientGroup;
        RecipientGroupFilterData m_data;
        /// <summary>
        /// Working lists edited by the Parse methods; they can differ from m_data until MirrorData
        /// copies them back.
        /// </summary>
        List<NextivaSite> m_sites = new List<NextivaSite>();
        List<NextivaAlarmResponse> m_alarms = new List<NextivaAlarmResponse>();

        /// <summary>
        /// Starts an empty filter: a new data record under the given name, empty site and alarm
        /// lists and an empty Custom value.
        /// </summary>
        public RecipientGroupFilter(RecipientGroupEntity recipientGroup, string name)
        {
            m_recipientGroup = recipientGroup;
            m_data = new RecipientGroupFilterData(name);
            this.Name = name;
            this.Custom = string.Empty;
        }

        public RecipientGroupFilter(RecipientGroupEntity recipientGroup, RecipientGroupFilterData data, IAlarmDataProvider dataProvider)
        {
            m_recipientGroup = recipientGroup;
            m_data = data;

            // Local alarms are stored by id; ids the provider cannot resolve are dropped here, so
            // the next MirrorData removes them from the record too.
            foreach(int alarmId in m_data.LocalAlarmNames)
            {
                NextivaAlarmResponse alarm = dataProvider.FindAlarmScenario(alarmId);
                if(alarm != null)
                {
                    m_alarms.Add(alarm);
                }
            }
            foreach(string alarmName in m_data.RemoteAlarmNames)
            {
                // Remote alarms are known by name only; each takes the record's Id as its id, and
                // the true flag routes it back to RemoteAlarmNames in MirrorData and out of the
                // local part of FormatAlarmNames.
                NextivaAlarmResponse alarm = new NextivaAlarmResponse(m_data.Id, alarmName, true);
                m_alarms.Add(alarm);
            }
            // Sites the provider cannot find are dropped in the same way as unknown alarms.
            foreach(Guid guid in m_data.RemoteSiteGuids)
            {
                NextivaSite site = dataProvider.FindSite(guid);
                if(site != null)
                {
                    m_sites.Add(site);
                }
            }
        }
        #region ICloneable Members

        /// <summary>
        /// Deep-copies the filter: the data record through a BinaryFormatter round trip, each site
        /// and alarm through its own Clone, while the recipient group is shared.
        /// </summary>
        public object Clone()
        {
            // The data record this constructor creates is replaced below by the deserialized copy.
            RecipientGroupFilter clone = new RecipientGroupFilter(m_recipientGroup, this.Name);

            using(System.IO.MemoryStream memStream = new System.IO.MemoryStream())
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                formatter.Serialize(memStream, m_data);
                // Rewind so Deserialize reads from the start of what was just written.
                memStream.Position = 0;
                // With 'as', a stream holding another type would leave the clone's data null
                // instead of throwing.
                clone.m_data = (formatter.Deserialize(memStream)) as RecipientGroupFilterData;
            }

            clone.m_sites = new List<NextivaSite>();
            foreach(NextivaSite site in m_sites)
            {
                clone.m_sites.Add(site.Clone() as NextivaSite);
            }

            clone.m_alarms = new List<NextivaAlarmResponse>();
            foreach(NextivaAlarmResponse alarm in m_alarms)
            {
                clone.m_alarms.Add(alarm.Clone() as NextivaAlarmResponse);
            }

            return clone;
        }

        #endregion

        /// <summary>
        ///   Data object must 'see' the same collections of sites and alarms as the filter, so that
        ///   the local changes are not lost before we store them. Call this after all changes are complete 
        /// </summary>
        public void MirrorData()
        {
            // Rebuilds all three stored collections from scratch; for example two sites plus
            // alarms {local id 5, remote 'Door'} give RemoteSiteGuids with both Guids,
            // LocalAlarmNames [5] and RemoteAlarmNames ['Door'].
            m_data.RemoteSiteGuids.Clear();
            foreach(NextivaSite site in m_sites)
            {
                m_data.RemoteSiteGuids.Add(site.Guid);
            }

            m_data.RemoteAlarmNames.Clear();
            m_data.LocalAlarmNames.Clear();
            foreach(NextivaAlarmResponse alarm in m_alarms)
            {
                if(alarm.IsRemoteAlarm)
                {
                    m_data.RemoteAlarmNames.Add(alarm.Name);
                }
                else
                {
                    m_data.LocalAlarmNames.Add(alarm.Id);
                }
            }
        }

        /// <summary>
        /// Replacing the record does not reload the site and alarm lists, so a later MirrorData
        /// writes the current lists into the new record.
        /// </summary>
        internal RecipientGroupFilterData Data
        {
            get { return m_data; }
            set { m_data = value; }
        }

        /// <summary>
        /// Live view of the record's remote names, so clearing or adding through it changes m_data
        /// directly.
        /// </summary>
        List<string> RemoteAlarmNames
        {
            get { return m_data.RemoteAlarmNames; }
        }

        public string Name
        {
            get { return m_data.Name; }
            set { m_data.Name = value; }
        }

        /// <summary>
        /// Only a single level is exposed: setting 3 stores the range 3-3, which reads back as 3,
        /// while a stored range with min different from max reads as null.
        /// </summary>
        public int? EscalationLevel
        {
            get
            {
                bool isSet = false;
                int min;
                int max;

                m_data.GetEscalationLevel(out isSet, out min, out max);
                if(isSet && (min == max)) // min==max when we compose the data from the sigle escalation level (old data format).
                {
                    return min;
                }
                return null;
            }
            set
            {
                if(value.HasValue)
                {
                    m_data.SetEscalationLevel(true, value.Value, value.Value);
                }
                else
                {
                    m_data.SetEscalationLevel(false, 0, 0);
                }
            }
        }

        public string Custom
        {
            get { return m_data.CustomValue; }
            set { m_data.CustomValue = value; }
        }

        /// <summary>
        /// True whenever any range is stored, including one where min equals max.
        /// </summary>
        public bool IsPrioritySet
        {
            get
            {
                bool isSet = false;
                int min;
                int max;
                m_data.GetPriority(out isSet, out min, out max);
                return isSet;
            }
        }

        /// <summary>
        /// Both bounds are needed; if either is null the priority is cleared, so (1, null) unsets
        /// it.
        /// </summary>
        public void SetProrityRange(int? min, int? max)
        {
            if(min.HasValue && max.HasValue)
            {
                m_data.SetPriority(true, min.Value, max.Value);
            }
            else
            {
                m_data.SetPriority(false, 0, 0);
            }
        }

        /// <summary>
        /// Both outputs are null when no priority is stored, otherwise they carry the stored pair.
        /// </summary>
        public void GetProrityRange(out int? min, out int? max)
        {
            bool isSet = false;
            int m;
            int x;
            m_data.GetPriority(out isSet, out m, out x);
            if(isSet)
            {
                min = m;
                max = x;
            }
            else
            {
                min = max = null;
            }
        }

        /// <summary>
        /// Delegates to the owning recipient group, passing this filter along with the proposed
        /// name.
        /// </summary>
        public bool CanRenameTo(string newName)
        {
            return m_recipientGroup.CanRenameFilter(this, newName);
        }

        /// <returns> It returns single number when Min == Max </returns>
        public string FormatPriorityRange()
        {
            string result = String.Empty;

            bool isSet = false;
            int min;
            int max;

            m_data.GetPriority(out isSet, out min, out max);
            // Unset gives an empty string; a stored range 2-5 prints as "2-5" and 4-4 as "4".
            if(isSet)
            {
                if(min == max)
                {
                    result = min.ToString();
                }
                else
                {
                    result = string.Format("{0}-{1}", min, max);
                }
            }

            return result;
        }

        /// <summary>
        /// Joins site names with a comma and space in list order, e.g. "North, South"; an empty
        /// list gives an empty string.
        /// </summary>
        public string FormatRemoteSiteNames()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(m_sites.Count);
            foreach(NextivaSite site in m_sites)
            {
                if(sb.Length > 0)
                {
                    sb.Append(", ");
                }
                sb.Append(site.Name);
            }
            return sb.ToString();
        }

        /// <summary>
        /// All or nothing: each comma-separated name is trimmed and matched case-insensitively
        /// against allSites, and if any name has no match the method returns false and leaves
        /// m_sites unchanged.
        /// </summary>
        public bool ParseRemoteSiteNames(string names, Dictionary<Guid, NextivaSite> allSites)
        {
            Dictionary<string, NextivaSite> cache = new Dictionary<string, NextivaSite>();
            // Blank input skips the loop, so the site list is cleared and the method returns true.
            if(names.Trim().Length > 0)
            {
                foreach(string siteName in names.Split(m_separator.ToCharArray()))
                {
                    string candidate = siteName.Trim();
                    // Cache keys compare case-sensitively, so only exact repeats are skipped;
                    // "North, north" both resolve to the same site and both are added. An empty
                    // entry, as from a trailing comma, must also match a site or the parse fails.
                    if(!cache.ContainsKey(candidate))
                        {
                        NextivaSite chosenSite = null;
                        foreach(NextivaSite site in allSites.Values)
                        {
                            // When several sites share a name, the first one enumerated wins.
                            if(String.Compare(site.Name, candidate, true) == 0)
                            {
                                chosenSite = site;
                                break;
                            }
                        }
                        if(chosenSite != null)
                        {
                            cache.Add(candidate, chosenSite);
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            m_sites.Clear();
            foreach(NextivaSite s in cache.Values)
            {
                m_sites.Add(s);
            }
            return true;
        }

        /// <summary>
        /// Lists local alarms joined by ", " and then the record's remote names joined by a bare
        /// comma; locals Fire and Smoke with remote Door give "Fire, Smoke,Door", which
        /// ParseAlarmNames reads back the same because it splits on commas and trims.
        /// </summary>
        public string FormatAlarmNames()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(this.RemoteAlarmNames.Count + m_alarms.Count);
            foreach(NextivaAlarmResponse alarm in m_alarms)
            {
                // Remote entries in m_alarms are skipped here because the second loop prints them
                // from RemoteAlarmNames.
                if(alarm.IsRemoteAlarm)
                {
                    continue;
                }
                if(sb.Length > 0)
                {
                    sb.Append(", ");
                }
                sb.Append(alarm.Name);
            }
            foreach(string alarmName in this.RemoteAlarmNames)
            {
                if(sb.Length > 0)
                {
                    sb.Append(m_separator);
                }
                sb.Append(alarmName);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Always returns true: names matching a local alarm case-insensitively become that alarm,
        /// and every other name becomes a remote alarm kept in both m_alarms and the record's
        /// RemoteAlarmNames.
        /// </summary>
        public bool ParseAlarmNames(string names, Dictionary<int, NextivaAlarmResponse> allAlarms)
        {
            Dictionary<string, string> unrecognized = new Dictionary<string, string>();
            Dictionary<string, NextivaAlarmResponse> cache = new Dictionary<string, NextivaAlarmResponse>();
            // Blank input skips the loop, so every alarm, local and remote, is cleared.
            if(names.Trim().Length > 0)
            {
                foreach(string alarmName in names.Split(m_separator.ToCharArray()))
                {
                    string candidate = alarmName.Trim();
                    if(!cache.ContainsKey(candidate))
                        {
                        NextivaAlarmResponse chosenAlarm = null;
                        foreach(NextivaAlarmResponse alarm in allAlarms.Values)
                        {
                            if(String.Compare(alarm.Name, candidate, true) == 0)
                            {
                                chosenAlarm = alarm;
                                break;
                            }
                        }
                        if(chosenAlarm != null)
                        {
                            cache.Add(candidate, chosenAlarm);
                        }
                        else
                        {
                            // It is not a local alarm. We treat it as remote (name based lookup).
                            // We simply mark all unrecognized names as 'remote'.
                            if(! unrecognized.ContainsKey(candidate))
                            {
                                unrecognized.Add(candidate, candidate);
                            }
                        }
                    }
                }
            }
            m_alarms.Clear();
            foreach(NextivaAlarmResponse a in cache.Values)
            {
                m_alarms.Add(a);
            }

            // Remote names reach the data record at once, unlike local alarm ids, which wait for
            // MirrorData; each new remote alarm takes the record's Id as its id.
            this.RemoteAlarmNames.Clear();
            foreach(string s in unrecognized.Values)
            {
                this.RemoteAlarmNames.Add(s);
                m_alarms.Add(new NextivaAlarmResponse(m_data.Id, s, true));
            }
            return true;
        }
    }
}
