/*
 * Event data for a removed data node together with the node that was its parent; both are settable
 * and start null.
 */
namespace Syravex.VideoSolutions.ControlCenter.Core
{
    using System;
    using Syravex.VideoSolutions.ControlCenter.DataAccesslayer;
    using Syravex.VideoSolutions.ControlCenter.Shared;

    public class DataNodeDeletedEventArgs : EventArgs
    {
        public DataNodeDeletedEventArgs()
        {

        }

        #region Properties

        /// <summary>
        /// Get or Set the DataNode
        /// </summary>
        public DataNode DataNode
        {
            get;
            set;
        }

        /// <summary>
        /// Get/Set ParentDataNode
        /// </summary>
        public DataNode ParentDataNode
        {
            // Set by the raiser; nothing here checks that it really is the deleted node's parent.
            get;
            set;
        }

        #endregion Properties

        }
}
