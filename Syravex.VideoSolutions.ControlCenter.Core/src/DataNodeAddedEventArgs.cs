/*
 * Event data naming the data nodes that were added, plus an optional flag about updating trees.
 */
namespace Syravex.VideoSolutions.ControlCenter.Core
{
    using System;

    using Syravex.VideoSolutions.ControlCenter.Shared;
    using Syravex.VideoSolutions.ControlCenter.DataAccesslayer;

    public class DataNodeAddedEventArgs : EventArgs
    {
        
        public DataNode[] DataNodes
        {
            get;
            set;
        }

        /// <summary>
        /// Nullable, so null (never set) stays distinct from an explicit false.
        /// </summary>
        public bool? UpdateTrees { get; set; }

        public DataNodeAddedEventArgs()
        {
        }
    }
}
