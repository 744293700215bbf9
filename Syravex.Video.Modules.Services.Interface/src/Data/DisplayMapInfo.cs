namespace Syravex.Video.Modules.Services.Interface.Data
{
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    using schemas.syravex.com._2010._04._12.NextivaWS;

    using Syravex.Video.Modules.Services.Interface;

    /// <summary>
    ///     Holds map object in location (map, cell)
    /// </summary>
    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class DisplayMapInfo : DisplayInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DisplayMapInfo"/> class.
        /// </summary>
        /// <param name="map">
        /// The map.
        /// </param>
        public DisplayMapInfo(MapID map)
            : base(map)
        {
            // Assigned through the setter so that ObjectID matches the map.
            this.Map = map;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DisplayMapInfo"/> class.
        /// </summary>
        /// <param name="cell">
        /// The cell.
        /// </param>
        /// <param name="map">
        /// The map.
        /// </param>
        public DisplayMapInfo(CellInfo cell, MapID map)
            : this(map)
        {
            this.Cell = cell;
        }

        private MapID m_Map;

        /// <summary>
        /// Read after the base ObjectID member on deserialization, so this setter overwrites
        /// ObjectID.
        /// </summary>
        [DataMember]
        public MapID Map
        {
            get { return m_Map; }
            set
            {
                m_Map = value;
                this.ObjectID = m_Map;
            }
        }
    }
}
