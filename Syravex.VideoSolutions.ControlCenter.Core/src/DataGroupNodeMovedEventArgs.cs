/*
 * Event data for a group node that changes parents: the moved node, the parent it left and the
 * parent it now has. All three are plain settable DataNode properties with no checks between them.
 */
namespace Syravex.VideoSolutions.ControlCenter.Core
{
    using System;
    using Syravex.VideoSolutions.ControlCenter.DataAccesslayer;
    using Syravex.VideoSolutions.ControlCenter.Shared;

    public class DataGroupNodeMovedEventArgs : EventArgs
    {
        /// <summary>
        /// All three nodes start null until the raiser sets them.
        /// </summary>
        public DataGroupNodeMovedEventArgs()
        {
        }

        #region Properties

        /// <summary>
        /// Get/Set Group
        /// </summary>
        public DataNode Group
        {
            get;
            set;
        }

        /// <summary>
        /// Get/Set OldParent
        /// </summary>
        public DataNode OldParent
        {
            get;
            set;
        }

        /// <summary>
        /// Get/Set NewParent
        /// </summary>
        public DataNode NewParent
        {
            get;
            set;
        }

        #endregion Properties
    }
}
