/*
 * Event data for a change to one data node, carrying the node, its previous value and a numeric
 * code for the kind of change.
 */
namespace Syravex.VideoSolutions.ControlCenter.Core
{
    using System;

    using Syravex.VideoSolutions.ControlCenter.Shared;
    using Syravex.VideoSolutions.ControlCenter.DataAccesslayer;
    using Syravex.VideoSolutions.Business.Common;

    public class DataNodeChangedEventArgs : EventArgs
    {
        #region ChangeType

        public enum ChangeTypeEnum
        {
            UNDEFINED = 0,
            STATUS = 1,
            NAME = 2,
            GUID = 3
        }
        #endregion ChangeType

        public DataNodeChangedEventArgs()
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
        /// Get/Set OldValue
        /// </summary>
        public object OldValue
        {
            // Typed as object so any kind of previous value fits, and a reader casts it back.
            get;
            set;
        }

        /// <summary>
        /// Get/Set ChangeType
        /// </summary>
        public int ChangeType
        {
            // Stored as int rather than ChangeTypeEnum, so an enum member must be cast to store
            // it, and values outside 0 to 3 are not rejected.
            get;
            set;
        }

        #endregion Properties

    }
}
