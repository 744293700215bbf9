using System;
using System.Runtime.InteropServices;

namespace Syravex.VideoSolutions.Business.Common
{
    #region ClientSDKEventArgs class

    /// <summary>
    /// The <see cref="ClientSDKEventArgs"/> class has been created to wrap an event argument
    /// object and present the additional metadata (for COM clients) like type, value, etc. 
    /// for these events values.
    /// </summary>
    [ComVisible(true)]
    [Guid("E06835DD-051E-4eee-BF94-D1D143F19F2A")] 
    public class ClientSDKEventArgs : EventArgs, IClientSDKEventArgs
    {
        /// <summary>
        /// All fields start as null or empty rather than unset. An instance built with the
        /// parameterless constructor returns a null Sender and Arguments and empty strings for the
        /// three text properties.
        /// </summary>
        private EventArgs m_eventArgs = null;
        private object m_sender  = null;
        private string m_strEventType = string.Empty;
        private string m_strObjectType = string.Empty;
        private string m_strSiteResourceID = string.Empty;

        /// <summary>
        /// A public parameterless constructor lets COM create the class; such an instance carries
        /// no event data.
        /// </summary>
        public ClientSDKEventArgs()
        {
            return;
        }

        /// <summary>
        /// The arguments are stored as given, without checks, so any of them may be null and comes
        /// back unchanged.
        /// </summary>
        public ClientSDKEventArgs(object oSender, 
            string strObjectType, 
            string strEventType,
            string strSiteResourceID,
            EventArgs oContainedArgs)
        {
            m_sender = oSender;
            m_strObjectType = strObjectType;
            m_strEventType = strEventType;
            m_strSiteResourceID = strSiteResourceID;
            m_eventArgs = oContainedArgs;
        }

        public object Sender
        {
            get { return m_sender; }
        }

        public string SenderType
        {
            get { return m_strObjectType; }
        }

        public string EventType
        {
            get { return m_strEventType; }
        }

        /// <summary>
        /// This is computed from the stored sender on each read, and it is null when there is no
        /// sender.
        /// </summary>
        public Type SenderTypeValue
        {
            get { return ((m_sender == null) ? null : m_sender.GetType()); }
        }

        public string SiteResourceID
        {
            get { return m_strSiteResourceID; }
        }

        /// <summary>
        /// Arguments is typed as object rather than EventArgs, so COM clients receive the inner
        /// arguments as a plain object.
        /// </summary>
        public object Arguments
        {
            get { return m_eventArgs; }
        }
   }

    #endregion

    #region ClientSDKEventAttribute class

    /// <summary>
    /// The <see cref="ClientSDKEventAttribute"/> class has been created to identify
    /// events in ClientSDK specific SDK object model. It is used both by events as
    /// meta information and SDK itself to dispach events based on this attribute 
    /// information.
    /// NOTE: It is build around strings rather than const variables to reduce 
    /// compile-time dependancies.
    /// </summary>
    [AttributeUsage(AttributeTargets.Event, AllowMultiple=true)]
    public class ClientSDKEventAttribute : Attribute
    {
        // has this event been dynamically added?
        private bool m_isDynamic = false;

        // ObjectType name
        private string m_objectType = string.Empty;

        // EventType name
        private string m_eventType = string.Empty;

        /// <summary>
        /// Events marked through this constructor report IsDynamicEvent as false.
        /// </summary>
        public ClientSDKEventAttribute(string strObjectType, string strEventType)
        {
            m_objectType = strObjectType;
            m_eventType = strEventType;
        }

        /// <summary>
        /// isDynamic is stored as given and only read back through IsDynamicEvent.
        /// </summary>
        public ClientSDKEventAttribute(string strObjectType, string strEventType, bool isDynamic)
        {
            m_objectType = strObjectType;
            m_eventType = strEventType;
            m_isDynamic = isDynamic;
        }

        public string ObjectType
        {
            get { return m_objectType; }
        }

        public string EventType
        {
            get { return m_eventType; }
        }

        public bool IsDynamicEvent
        {
            get { return m_isDynamic; }
        }
    };
    #endregion
}
