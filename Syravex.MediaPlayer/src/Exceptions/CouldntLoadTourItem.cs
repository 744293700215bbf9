/*
 * Serializable exception for a tour item that failed to load, keeping the cause as InnerException
 * and the item itself, untyped, behind TourItem.
 */
using System;
using Syravex.MediaPlayer.Exceptions;

namespace Syravex.MediaPlayer.Exceptions
{
    [Serializable()]
    public class CouldntLoadTourItem : ExceptionBase
    {
        #region Member Variables
        /// <summary>
        /// Not restored by the serialization constructor, so TourItem is null on a deserialized
        /// instance.
        /// </summary>
        private object m_tourItem;
        #endregion // Member Variables

        #region Constructor
        public CouldntLoadTourItem(Exception reason, object tourItem)
            : base("Couldn't load tour item", reason)
        {
            m_tourItem = tourItem;
        }
        #endregion Constructor

        #region Serialization
        public CouldntLoadTourItem(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt) : base(info, ctxt) { }
        #endregion

        #region Public Properties
        public object TourItem
        {
            get
            {
                return m_tourItem;
            }
        }
        #endregion // Public Properties
    }
}
