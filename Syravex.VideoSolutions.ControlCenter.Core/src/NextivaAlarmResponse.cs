/*
 * Holds one alarm's id, name and remote flag, and Clone builds a new instance from the same three
 * values.
 */
using System;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
    public class NextivaAlarmResponse : ICloneable
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public bool IsRemoteAlarm { get; set; }

        public NextivaAlarmResponse(int id, string name, bool isRemoteAlarm)
        {
            Id = id;
            Name = name;
            IsRemoteAlarm = isRemoteAlarm;
        }

        public override string ToString()
        {
            // A null name is returned as an empty string, so callers of ToString never get null.
            return Name ?? String.Empty;
        }

        #region ICloneable Members

        public object Clone()
        {
            return new NextivaAlarmResponse(Id, Name, IsRemoteAlarm);
        }
        #endregion
    }
}
