using System;

namespace Syravex.MediaPlayer
{
	/// <summary>
	/// message that represents state change
	/// </summary>
	public class MediaSourceGenericMessage : IMediaControlMessage
	{
        /// <summary>
        /// The payload is stored as given. No copy or check is made, and a null payload is
        /// accepted.
        /// </summary>
        private object m_obj;
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="obj"></param>
		protected MediaSourceGenericMessage(object obj)
		{
			// Only subclasses can create this message, and each one fixes the kind of payload it
			// carries.
			m_obj = obj;
		}

        /// <summary>
        /// gets or sets the message object
        /// </summary>
        public object Object
        {
            // The setter lets the payload be replaced after the message has been created. This
            // includes after SendMessage has queued it, since the message is queued by reference.
            get => m_obj;
            set => m_obj = value;
        }
	}

	/// <summary>
	/// message that reinitializes the state of the video adapter
	/// </summary>
	public class MediaSourceReinitMessage : MediaSourceGenericMessage
	{
        /// <summary>
        /// constructor 
        /// </summary>
        /// <param name="xml"></param>
		public MediaSourceReinitMessage(string xml)
			: base(xml)
		{
		}
	}

	/// <summary>
	/// message that reactivates the state of the video adapter, such that successful calls to Position,
	/// Rate, etc. will obtain stream information from the video adapter and not from the buffer resource manager
	/// </summary>
	public class MediaSourceReactivateMessage : MediaSourceGenericMessage
	{
        /// <summary>
        /// constructor
        /// </summary>
		public MediaSourceReactivateMessage()
			: base("Active")
		{
		}
	}

    /// <summary>
    /// message that dactivates the state of the video adapter, such that successfull calls to Position,
    /// Rate, etc. will obtain streaming information from teh buffer resource manager and not from the
    /// video adapter
    /// </summary>
	public class MediaSourceDeativateMessage : MediaSourceGenericMessage
	{
        /// <summary>
        /// constructor
        /// </summary>
		public MediaSourceDeativateMessage()
			: base("Inactive")
		{
		}
	}
}
