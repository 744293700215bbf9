/*
 * Holds small client-side data types: a frame rate that prints as a fixed-point number, a set of
 * recording grooming settings with defaults and a copy constructor, and an alarm data provider.
 * The provider keeps public dictionaries of security groups, users, workstations, alarm monitor
 * groups, alarm scenarios and sites. Callers fill these dictionaries directly and then look
 * entries up through the Find methods. Each Find method scans the dictionary values rather than
 * using the key, returns the first entry whose Id or Guid matches, and returns null when nothing
 * matches.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business.Extended.Client.Interfaces;
using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.Diagnostics.Logging;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
    public class FrameRateItem
    {
        private float rate;

        /// <summary>
        /// A default-constructed item has a rate of 0, which prints as "0.00" under a culture such
        /// as en-US.
        /// </summary>
        public FrameRateItem()
        {
            Rate = 0;
        }

        public FrameRateItem(float id)
        {
            Rate = id;
        }

        public float Rate
        {
            get { return rate; }
            set { rate = value; }
        }

        /// <summary>
        /// The "F" format uses the current culture's default number of decimal digits, so a rate of
        /// 7.5 prints as "7.50" under en-US. Cultures that use a comma as the decimal separator
        /// print "7,50".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0:F}", Rate);
        }
    }

    public class GroomingParameters
    {
        #region PROPERTIES

        public bool Enabled { get; set; }
        public int? MinRetention { get; set; }
        public int? MaxRetention { get; set; }
        public Option? GroomingOption { get; set; }
        public bool NonEventGroomedFirst { get; set; }

        #endregion PROPERTIES

        #region CTOR'S

        /// <summary>
        /// By default grooming is enabled, old data is overridden rather than recording being
        /// stopped, non-event data is groomed first, and both retention bounds are left null.
        /// </summary>
        public GroomingParameters()
        {
            Enabled = true;
            GroomingOption = Option.OverrideData;
            NonEventGroomedFirst = true;
            MinRetention = null;
            MaxRetention = null;
        }

        /// <summary>
        /// Copies each member one by one, so changing the copy later does not affect the source.
        /// The source must not be null, because its members are read directly.
        /// </summary>
        public GroomingParameters(GroomingParameters copy)
        {
            Enabled = copy.Enabled;
            GroomingOption = copy.GroomingOption;
            NonEventGroomedFirst = copy.NonEventGroomedFirst;
            MinRetention = copy.MinRetention;
            MaxRetention = copy.MaxRetention;
        }

        public GroomingParameters(bool enabled, Option groomingOption, bool nonEventFirst, int? minRetention, int? maxRetention)
        {
            Enabled = enabled;
            GroomingOption = groomingOption;
            NonEventGroomedFirst = nonEventFirst;
            MinRetention = minRetention;
            MaxRetention = maxRetention;
        }

        #endregion CTOR'S

        // enum to be referenced for defined options
        public enum Option
        {
            /// <summary>
            /// The explicit values make default(Option) equal to OverrideData.
            /// </summary>
            OverrideData = 0,
            StopRecording = 1
        }
    }

    public class AlarmDataProvider : IAlarmDataProvider
    {
        #region -------- Global, temporary ---------

        /// <summary>
        /// Callers fill these public dictionaries. The Find methods below look only at the values
        /// and ignore the keys.
        /// </summary>
        public Dictionary<string, GroupSecurityEntity> AllSecurityGroups = new Dictionary<string, GroupSecurityEntity>();
        public Dictionary<string, UserSecurityEntity> AllUsers = new Dictionary<string, UserSecurityEntity>();
        public Dictionary<int, WorkstationEntity> AllWorkstations = new Dictionary<int, WorkstationEntity>();
        public Dictionary<int, VMAlarmMonitorGroup> AllAlarmMonitorGroups = new Dictionary<int, VMAlarmMonitorGroup>();
        public Dictionary<int, NextivaAlarmResponse> AllAlarmScenarios = new Dictionary<int, NextivaAlarmResponse>();
        public Dictionary<Guid, NextivaSite> AllSites = new Dictionary<Guid, NextivaSite>();

        public GroupSecurityEntity FindSecurityGroup(int id)
        {
            // Entity ids here are strings, so the integer is converted before comparing. The match
            // is an exact string match: 42 finds an entity with Id "42" but not one with Id "042".
            string sid = id.ToString();

            foreach (var secEntity in AllSecurityGroups.Values)
            {
                if (secEntity.Id.CompareTo(sid) == 0)
                    return secEntity;
            }

            return null;
        }


        public UserSecurityEntity FindUser(int id)
        {
            string sid = id.ToString();

            foreach (var secEntity in AllUsers.Values)
            {
                if (secEntity.Id.CompareTo(sid) == 0)
                    return secEntity;
            }

            return null;
        }


        public WorkstationEntity FindWorkstation(int id)
        {
            string sid = id.ToString();

            foreach (var entity in AllWorkstations.Values)
            {
                if (entity.Id.CompareTo(sid) == 0)
                    return entity;
            }

            return null;
        }


        /// <summary>
        /// Alarm monitor group ids are compared as integers, so no string conversion is needed
        /// here.
        /// </summary>
        public VMAlarmMonitorGroup FindAlarmMonitorGroup(int id)
        {
            foreach (var entity in AllAlarmMonitorGroups.Values)
            {
                if (entity.Id.CompareTo(id) == 0)
                    return entity;
            }

            return null;
        }

        public NextivaAlarmResponse FindAlarmScenario(int id)
        {
            foreach (var entity in AllAlarmScenarios.Values)
            {
                // Remote alarm scenarios are skipped even when their id matches. If the only
                // scenario with the requested id is remote, the method returns null.
                if (entity.Id.CompareTo(id) == 0 && entity.IsRemoteAlarm == false)
                    return entity;
            }

            return null;
        }

        public NextivaSite FindSite(Guid guid)
        {
            foreach (var entity in AllSites.Values)
            {
                // Sites are matched by Guid. For a Guid, CompareTo returns 0 only when the two
                // values are equal.
                if (entity.Guid.CompareTo(guid) == 0)
                    return entity;
            }

            return null;
        }

        #endregion ------- Global, temporary ---------
    }//AlarmDataProvider
}
