using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Syravex.VideoSolutions.Business.Common;

namespace Syravex.VideoSolutions.Business.Client.WCF.DataObjectDCs
{
    /// <summary>
    /// An investigation as the investigation service sends and saves it.
    /// </summary>
    [DataContract(Namespace = "CSDK_WCF", Name = "InvestigationDC")]
    internal class InvestigationDC
    {
        /// <summary>The investigation's resource ID; 0 for one never saved.</summary>
        [DataMember]
        public int InvestigationID { get; set; }

        /// <summary>Its name.</summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>Its description.</summary>
        [DataMember]
        public string Description { get; set; }

        /// <summary>Who may see and change it.</summary>
        [DataMember]
        public InvestigationPrivileges Privileges { get; set; }

        /// <summary>Its owner's resource ID.</summary>
        [DataMember]
        public string OwnerResourceID { get; set; }

        /// <summary>Its owner's login.</summary>
        [DataMember]
        public string OwnerLogin { get; set; }

        /// <summary>When it was made (server time).</summary>
        [DataMember]
        public DateTime CreationTime { get; set; }

        /// <summary>Its attachments.</summary>
        [DataMember]
        public List<InvestigationAttachmentDC> Attachments { get; set; }

        /// <summary>The resource IDs of its child investigations.</summary>
        [DataMember]
        public List<int> ChildIDs { get; set; }
    }

    /// <summary>
    /// An attachment of an investigation: a clip (Kind "Video"), an alarm ("Alarm") or a file
    /// ("File") with the clips that go with it.
    /// </summary>
    [DataContract(Namespace = "CSDK_WCF", Name = "InvestigationAttachmentDC")]
    internal class InvestigationAttachmentDC
    {
        /// <summary>The attachment's resource ID; 0 for one never saved.</summary>
        [DataMember]
        public int AttachmentID { get; set; }

        /// <summary>"Video", "Alarm" or "File".</summary>
        [DataMember]
        public string Kind { get; set; }

        /// <summary>Its name.</summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>Its description.</summary>
        [DataMember]
        public string Description { get; set; }

        /// <summary>Its owner's resource ID.</summary>
        [DataMember]
        public string OwnerResourceID { get; set; }

        /// <summary>Its owner's login.</summary>
        [DataMember]
        public string OwnerLogin { get; set; }

        /// <summary>A clip's camera.</summary>
        [DataMember]
        public int CameraID { get; set; }

        /// <summary>A clip's start.</summary>
        [DataMember]
        public DateTime Start { get; set; }

        /// <summary>A clip's end.</summary>
        [DataMember]
        public DateTime End { get; set; }

        /// <summary>The digital PTZ view a clip is seen through; null for none.</summary>
        [DataMember]
        public string ViewName { get; set; }

        /// <summary>The view's pane positions.</summary>
        [DataMember]
        public List<PtzPositionDC> Positions { get; set; }

        /// <summary>An alarm's resource ID.</summary>
        [DataMember]
        public string AlarmID { get; set; }

        /// <summary>A file's name.</summary>
        [DataMember]
        public string FileName { get; set; }

        /// <summary>The kind of file, as the client noted it.</summary>
        [DataMember]
        public string AttachmentNotes { get; set; }

        /// <summary>A new file's contents, sent when it is first saved; null otherwise.</summary>
        [DataMember]
        public byte[] FileData { get; set; }

        /// <summary>The clips that go with a file.</summary>
        [DataMember]
        public List<InvestigationAttachmentDC> Children { get; set; }
    }

    /// <summary>
    /// A saved revision of an investigation.
    /// </summary>
    [DataContract(Namespace = "CSDK_WCF", Name = "InvestigationRevisionDC")]
    internal class InvestigationRevisionDC
    {
        /// <summary>The revision's resource ID.</summary>
        [DataMember]
        public int RevisionID { get; set; }

        /// <summary>When it was saved (server time).</summary>
        [DataMember]
        public DateTime Timestamp { get; set; }

        /// <summary>Who saved it (resource ID).</summary>
        [DataMember]
        public string OwnerResourceID { get; set; }

        /// <summary>Who saved it (login).</summary>
        [DataMember]
        public string OwnerLogin { get; set; }

        /// <summary>What was noted for it.</summary>
        [DataMember]
        public string Annotation { get; set; }
    }
}
