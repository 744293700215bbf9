/*
 * Defines the alarm search filter sent over the service. It extends FilterInfo with a time window
 * and lists of description texts, camera names, camera IDs, resource IDs and priorities. Every
 * property is a DataMember with no explicit name, so renaming a property changes its wire name.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System;

namespace Syravex.Video.Modules.Services.Interface.Data
{
    #region Alarm
    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class AlarmFilterInfo : FilterInfo
    {
        [DataMember]
        public DateTime FilterStartTimeStamp { get; set; }
        [DataMember]
        public DateTime FilterEndTimeStamp { get; set; }
        [DataMember]
        public List<string> DescriptionTexts { get; set; }
        [DataMember]
        public List<string> CameraNames { get; set; }
        [DataMember]
        public List<string> CameraResourceIDs { get; set; }
        [DataMember]
        public List<string> ResourceIDStrings { get; set; }
        [DataMember]
        public List<int> Priorities { get; set; }
    }
    #endregion
}
