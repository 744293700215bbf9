/*
 * Base for what a player tile shows: the shown object's ID, an optional cell and an optional
 * overlay. The camera, map and bookmark subtypes assign ObjectID inside their own typed property
 * setters, so ObjectID mirrors whichever typed property was set last.
 */
namespace Syravex.Video.Modules.Services.Interface.Data
{
    using System;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    using schemas.syravex.com._2010._04._12.NextivaWS;

    using Syravex.Video.Modules.Services.Interface;

    /// <summary>
    ///     common behavours between the types
    /// </summary>
    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    [KnownType(typeof(DisplayLiveInfo))]
    [KnownType(typeof(DisplayMapInfo))]
    [KnownType(typeof(DisplayRecordedInfo))]
    [KnownType(typeof(DisplayTourInfo))]
    [KnownType(typeof(DisplayBookmarkInfo))]
    public class DisplayInfo 
    {
        /// <summary>
        /// Leaves ObjectID, Cell and Overlay null.
        /// </summary>
        public DisplayInfo()
        {
        }

        public DisplayInfo(ObjectID objectID)
        {
            this.ObjectID = objectID;
        }

        /// <summary>
        /// Chains to the ID constructor first, so ObjectID is set before Cell; new
        /// DisplayInfo(cell, id) yields ObjectID = id, Cell = cell and a null Overlay.
        /// </summary>
        public DisplayInfo(CellInfo cell, ObjectID objectID)
            : this(objectID)
        {
            this.Cell = cell;
        }



        /// <summary>
        ///     Gets or sets Object.
        /// </summary>
        [DataMember]
        public ObjectID ObjectID { get; set; }

        [DataMember]
        public CellInfo Cell { get; set; }

     
        [DataMember]
        public OverlayInfo Overlay { get; set; }
    }
}
