using System;

namespace Syravex.VideoSolutions.Business.Services.Common
{
    /// <summary>
    /// A recorder location and the recorders assigned to it.
    /// </summary>
    [Serializable]
    public class RecorderLocationInfo
    {
        /// <summary>The location id; -1 until the location is stored.</summary>
        public int Id { get; set; }

        /// <summary>The location name.</summary>
        public string LocationName { get; set; }

        /// <summary>The setup action that changes this location.</summary>
        public string ActionType { get; set; }

        /// <summary>The id of the setup action that changes this location.</summary>
        public long ActionID { get; set; }

        /// <summary>The recorders assigned to the location.</summary>
        public RecorderLocationRecorderInfo[] Recorders { get; set; }
    }

    /// <summary>
    /// A recorder assigned to a <see cref="RecorderLocationInfo"/>.
    /// </summary>
    [Serializable]
    public class RecorderLocationRecorderInfo
    {
        /// <summary>The recorder id.</summary>
        public int Id { get; set; }

        /// <summary>The recorder name.</summary>
        public string RecorderName { get; set; }
    }
}
