/*
 * Designation contracts: DesignationInfo bundles live display entries with a comment, and
 * DesignationStateInfo reports a state, with DesignationFailedStateInfo adding an error text.
 */
namespace Syravex.Video.Modules.Services.Interface.Data
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class DesignationInfo
    {
        /// <summary>
        /// Stores the given array reference as MediaContentInfos without copying it, so later
        /// changes the caller makes to the array show through.
        /// </summary>
        public DesignationInfo(DisplayLiveInfo[] displayLiveInfo, string comment)
        {
            MediaContentInfos = displayLiveInfo;
            Comment = comment;
        }
        /// <summary>
        /// For callers that fill the properties afterwards; MediaContentInfos and Comment stay null
        /// until set.
        /// </summary>
        public DesignationInfo()
        {
        }

        [DataMember]
        public DisplayLiveInfo[] MediaContentInfos { get; set; }

        [DataMember]
        public string Comment { get; set; }
    }


    /// <summary>
    /// The KnownType entry lets a failed-state instance, with its Error text, travel where a
    /// DesignationStateInfo is declared.
    /// </summary>
    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    [KnownType(typeof(DesignationFailedStateInfo))]
    public class DesignationStateInfo
    {
        public DesignationStateInfo()
        {
        }

        [DataMember]
        public DesignationState State { get; set; }
    }

    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class DesignationFailedStateInfo :DesignationStateInfo
    {
        public DesignationFailedStateInfo()
        {

        }

        [DataMember]
        public string Error { get; set; }
    }
}
