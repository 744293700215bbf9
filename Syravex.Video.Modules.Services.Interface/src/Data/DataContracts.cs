/*
 * Declares data contracts for monitor filtering, multi-site tasks, layouts and live media content.
 * It also supplies the known-type list that the composite review service contract pulls in by
 * method name. A multi-site query returns a MultiSiteTaskInfo that carries its list of sites.
 * MultiSiteTaskResultInfo holds one site's object IDs or its fault.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using schemas.syravex.com._2010._04._12.NextivaWS;
using Syravex.Video.Modules.Services.Interface;
using System.ServiceModel;

namespace Syravex.Video.Modules.Services.Interface.Data
{
#region Monitor
    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class MonitorFilterInfo: FilterInfo
    {
        /// <summary>
        /// Maps each monitor name to a FilterStringSearchTypeInfo value, so because dictionary keys
        /// are unique a name can appear at most once per filter; resource IDs go in the separate
        /// list.
        /// </summary>
        [DataMember]
        public IDictionary<string, FilterStringSearchTypeInfo> MonitorNames { get; set; }
        [DataMember]
        public List<string> MonitorResourceIDs { get; set; }

    }
#endregion
#region MultiSite

    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class MultiSiteTaskResultInfo : TaskResultInfo
    {
        [DataMember]
        public SiteID Site { get; set; }
        [DataMember]
        public List<ObjectID> Results { get; set; }
        [DataMember]
        public FaultException Error { get; set; }
    }

    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class MultiSiteTaskInfo : TaskInfo
    {
        /// <summary>
        /// Keeps the caller's list instance rather than a copy, so later changes to that list show
        /// in Sites. The deserializer does not run this constructor and fills Sites through its
        /// setter instead.
        /// </summary>
        public MultiSiteTaskInfo(string resourceID, TaskStatus status, List<SiteID> sites) : base(resourceID, status)
        {
            Sites = sites;
        }
        [DataMember]
        public List<SiteID> Sites { get; set; }
    }
#endregion

#region UnionTypes

    /// <summary>
    /// Provides the known data contracts implementations used during (de) serialization
    /// enabling <see cref="object"/>/<see cref="Object"/> serialization over WCF services.
    /// </summary>
    public static class KnownTypesHelper
    {
        /// <summary>
        /// Gets the known types.
        /// </summary>
        public static IEnumerable<Type> GetKnownTypes(System.Reflection.ICustomAttributeProvider provider)
        {
            // WCF reaches this method through the ServiceKnownType attribute on the composite
            // review contract, which names it as a string, so renaming it or changing its
            // signature breaks that lookup. The provider argument is ignored, and each call builds
            // a new list of the same seven types. A type missing from this list cannot be sent
            // where only a base type or object is declared.
            var types = new List<Type>();
            types.AddRange(new List<Type>
                   {
                       typeof (BasicObjectID),
                       typeof (TaskFailedEventInfo),
                       typeof (TaskResultEventInfo),
                       typeof (MultiSiteTaskChangedEventInfo),
                       typeof (MultiSiteTaskCompletedEventInfo),
                       typeof (DisplayTaskInfo),
                       typeof (ReviewGuardTourID)
                   });
            return types;
        } 
    }

#endregion

#region Layout
    /// <summary>
    /// KnownType lets a LayoutInfo be sent where a LayoutID is declared; without it the serializer
    /// rejects the derived instance.
    /// </summary>
    [KnownType(typeof(LayoutInfo))]
    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class LayoutID : BasicObjectID
    {}
    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class LayoutInfo : LayoutID
    {
        [DataMember]
        public int CellsCount { get; set; }
        [DataMember]
        public int ColumnsCount { get; set; }
        [DataMember]
        public int RowsCount { get; set; }
        /// <summary>
        /// Each entry describes one merged block of the grid as a MergedCellInfo, giving its start
        /// column and row and its column and row spans.
        /// </summary>
        [DataMember]
        public IList<MergedCellInfo> MergedCells { get; set; }
        [DataMember]
        public string Name { get; set; }
    }
#endregion
#region NextivaMediaContent
    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class LiveMediaContentInfo : MediaContentInfo
    {
        [DataMember]
        public CameraBasicInfo Camera { get; set; }
    }
#endregion
}
