/*
 * Holds the settings of one streaming channel: its Id and name, the auto-reconnect and auto-start
 * flags, the connection timeout, retry count and reconnection delay, the notification method, the
 * local and remote service/connector pairs it links, and lists of preferred stream types and data
 * transports. The constructor fills in defaults, and the validating setters silently keep the old
 * value when given an out-of-range input. Two notions of identity coexist: == and != compare only
 * the four endpoint fields, while Equals and GetHashCode cover every field and compare the lists
 * by reference. Clone builds a copy that has its own lists holding the same elements.
 */
using System;
using System.Collections;
using System.Diagnostics;


namespace Syravex.VideoSolutions.Enterprise.Services.Common
{           
    [Serializable]
    public sealed class Channel : ICloneable
    {
        /// <summary>
        /// Defaults the constructor assigns to the timeout, retry count and reconnection delay
        /// fields.
        /// </summary>
        public static readonly int DEFAULT_CONNECTION_TIMEOUT = 15;
        public static readonly int DEFAULT_NB_CONNECTION_RETRIES = 3;
        public static readonly int DEFAULT_RECONNECTION_DELAY = 1;
        /// <summary>
        /// Sentinel retry count, and the only negative value the NumberOfConnectionRetries setter
        /// accepts.
        /// </summary>
        public static readonly int INFINITE_RETRIES = -1;
        
        /// <summary>
        /// Selects how channel state changes are delivered, and the constructor defaults to
        /// EventingSystem. The values are explicit, from 0 to 3, so each member's number does not
        /// depend on declaration order.
        /// </summary>
        public enum ChannelStateNotificationType
        {
            // notification is sent via local service object
            DirectLocalServiceCallback = 0,
            // notification is sent via remote service object
            DirectRemoteServiceCallback = 1,
            // notification is sent via the call back address found in state
            // the notification is done via XML web services SOAP
            EventingSystem = 2,
            None = 3
        };

        private Guid m_id;
        private string m_name;
        private bool m_autoReconnect;
        private bool m_autoStart;
        private ChannelStateNotificationType m_ChannelNotificationMethod;
        private Int32 m_connectionTimeout;
        /// <summary>
        /// Holds either a count of zero or more or INFINITE_RETRIES, and the setter keeps it in
        /// that range.
        /// </summary>
        private Int32 m_nbConnectionRetries;
        private Int32 m_reconnectionDelay;
        /// <summary>
        /// The service ids are strings and the connector ids are Guids; these four fields are the
        /// only ones that == and != look at.
        /// </summary>
        private string m_localServiceId;
        private Guid m_localServiceConnectorId;
        private string m_remoteServiceId;
        private Guid m_remoteServiceConnectorId;
        /// <summary>
        /// Both lists are created by the constructor and are never null afterwards, because
        /// SetProviders replaces the transport list only with a copy of a non-null list.
        /// </summary>
        private ArrayList m_preferredStreamTypeList;
        private ArrayList m_preferredDataTransportList;

        public Guid Id
        {
            get
            {
                return m_id;
            }
            set
            {
                m_id = value;
            }
        }
        public string Name
        {
            get
            {
                return m_name;
            }
            set
            {
                // Null and empty strings are ignored, so Name keeps its last non-empty value;
                // assigning "" after "Cam1" leaves "Cam1".
                if ((null != value) && (string.Empty != value))
                {
                    m_name = value;
                }
            }
        }
        public bool AutoReconnect
        {
            get
            {
                return m_autoReconnect;
            }
            set
            {
                m_autoReconnect = value;
            }
        }
        //indicates wether to use setup, play and teardown methods or not
        public bool AutoStart
        {
            get
            {
                return this.m_autoStart;
            }
            set
            {
                this.m_autoStart = value;
            }
        }

        //timeout used in establishing a connection (SDL)
        public Int32 ConnectionTimeout
        {
            get
            {
                return m_connectionTimeout;
            }
            set
            {
                // Negative values are dropped without error, so setting -5 leaves the previous
                // timeout, while 0 is accepted.
                if (0 <= value)
                {
                    m_connectionTimeout = value;
                }
            }
        }
		//max number of retries used in establishing a connection (SDL)
		public Int32 NumberOfConnectionRetries
		{
			get
			{
				return m_nbConnectionRetries;
			}
			set
			{
                // Accepts 0 or more, or -1 (INFINITE_RETRIES); -2 or lower is ignored and the old
                // count stays.
                if ((0 <= value) || (INFINITE_RETRIES == value))
				{
					m_nbConnectionRetries = value;
				}
			}
		}
        //delay between reconnection retries in establishing a connection (SDL)
        public Int32 ReconnectionDelay
        {
            get
            {
                return m_reconnectionDelay;
            }
            set
            {
                // Negative delays are ignored and 0 is accepted, the same rule as
                // ConnectionTimeout.
                if (0 <= value)
                {
                    m_reconnectionDelay = value;
                }
            }
        }

        //type of channel state notification to be used( SDL)
        public ChannelStateNotificationType ChannelNotificationType
        {
            get
            {
                return m_ChannelNotificationMethod;
            }
            set
            {
                m_ChannelNotificationMethod = value;
            }
        }

        public string LocalServiceId
        {
            get
            {
                return m_localServiceId;
            }
            set { m_localServiceId = value; }
        }
        public Guid LocalServiceConnectorId
        {
            get
            {
                return m_localServiceConnectorId;
            }
            set { m_localServiceConnectorId = value; }
        }
        public string RemoteServiceId
        {
            get
            {
                return m_remoteServiceId;
            }
            set { m_remoteServiceId = value; }
        }
        public Guid RemoteServiceConnectorId
        {
            get
            {
                return m_remoteServiceConnectorId;
            }
            set { m_remoteServiceConnectorId = value; }
        }

        /// <summary>
        /// Returns the channel's own list object rather than a copy, so callers change the
        /// preferences by editing it in place.
        /// </summary>
        public ArrayList PreferredStreamTypeList
        {
            get
            {
                return m_preferredStreamTypeList;
            }
        }
        /// <summary>
        /// Gives the same live-list access as PreferredStreamTypeList; the list object itself can
        /// only be replaced through the five-argument SetProviders.
        /// </summary>
        public ArrayList PreferredDataTransportList
        {
            get
            {
                return m_preferredDataTransportList;
            }
        }
        
        /// <summary>
        /// Every instance gets a fresh Guid. AutoStart is on, AutoReconnect is off, notification is
        /// EventingSystem, the numeric settings take the static defaults, the service ids are empty
        /// strings, the connector ids are Guid.Empty and both lists start empty.
        /// </summary>
        public Channel()
        {
            m_id = Guid.NewGuid();
            // Frame 0 is this constructor, so frame 1 is the method that called it, and its name
            // becomes the channel name; a Channel created inside a method named Setup starts out
            // named "Setup".
            StackTrace st = new StackTrace();
            StackFrame sf = st.GetFrame(1);
            m_name = sf.GetMethod().Name;
            m_autoReconnect = false;
            m_autoStart = true;
            m_ChannelNotificationMethod = ChannelStateNotificationType.EventingSystem;
            m_connectionTimeout = DEFAULT_CONNECTION_TIMEOUT;
			m_nbConnectionRetries = DEFAULT_NB_CONNECTION_RETRIES;
            m_reconnectionDelay = DEFAULT_RECONNECTION_DELAY;
            m_localServiceId = string.Empty;
            m_localServiceConnectorId = Guid.Empty;
            m_remoteServiceId = string.Empty;
            m_remoteServiceConnectorId = Guid.Empty;
            m_preferredStreamTypeList = new ArrayList();
            m_preferredDataTransportList = new ArrayList();
        }
        
        /// <summary>
        /// Sets the local and remote service/connector pairs together. These are exactly the fields
        /// == and != compare, and the values are stored as given, including null ids.
        /// </summary>
        public void SetProviders(string localServiceId, Guid localServiceConnectorId,
            string remoteServiceId, Guid remoteServiceConnectorId)
        {
            m_localServiceId = localServiceId;
            m_localServiceConnectorId = localServiceConnectorId;
            m_remoteServiceId = remoteServiceId;
            m_remoteServiceConnectorId = remoteServiceConnectorId;
        }
        public void SetProviders(string localServiceId, Guid localServiceConnectorId,
            string remoteServiceId, Guid remoteServiceConnectorId, ArrayList preferredDataTransportList)
        {
            // Reuses the four-field overload, then stores a shallow copy of the given list so that
            // later edits to the caller's list do not reach this channel; a null list keeps the
            // current one.
            this.SetProviders(localServiceId, localServiceConnectorId, remoteServiceId, remoteServiceConnectorId);
            if (null != preferredDataTransportList)
            {
                m_preferredDataTransportList = (ArrayList)preferredDataTransportList.Clone();
            }
        }

        /// <summary>
        /// Compares endpoints only, so two channels with different Id, Name or settings are == when
        /// their four service and connector ids match. The (object) casts test for null by
        /// reference, so the check does not call this operator recursively. Both null gives true
        /// and one null gives false. String.Compare treats two null ids as equal and is
        /// case-sensitive, so "Svc" and "svc" differ.
        /// </summary>
        public static bool operator ==(Channel c1, Channel c2)
        {
            if ((null==(object)c1) && (null==(object)c2))
            {
                return true;
            }
            if ((null==(object)c1) || (null==(object)c2))
            {
                return false;
            }
            if ((0==String.Compare(c1.LocalServiceId,c2.LocalServiceId)) &&
                (c1.LocalServiceConnectorId==c2.LocalServiceConnectorId) &&
                (0==String.Compare(c1.RemoteServiceId,c2.RemoteServiceId)) &&
                (c1.RemoteServiceConnectorId==c2.RemoteServiceConnectorId))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        
        /// <summary>
        /// This is the exact negation of ==, written out with the same null checks and field
        /// comparisons, so any change to one operator must be mirrored in the other.
        /// </summary>
        public static bool operator !=(Channel c1, Channel c2)
        {
            if ((null==(object)c1) && (null==(object)c2))
            {
                return false;
            }
            if ((null==(object)c1) || (null==(object)c2))
            {
                return true;
            }
            if ((0==String.Compare(c1.LocalServiceId,c2.LocalServiceId)) &&
                (c1.LocalServiceConnectorId==c2.LocalServiceConnectorId) &&
                (0==String.Compare(c1.RemoteServiceId,c2.RemoteServiceId)) &&
                (c1.RemoteServiceConnectorId==c2.RemoteServiceConnectorId))
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        #region ICloneable Members

        /// <summary>
        /// Starts from a fresh Channel, so the copy gets its own empty lists, then overwrites every
        /// field including Id. The clone therefore keeps the source's Id and name instead of the
        /// new Guid and stack-derived name the constructor gave it.
        /// </summary>
        public object Clone()
        {
            Channel newChannel = new Channel();
            //deep copy
            newChannel.m_name = string.Copy(m_name);
            newChannel.m_id = m_id;
            newChannel.m_connectionTimeout = m_connectionTimeout;
            newChannel.m_nbConnectionRetries = m_nbConnectionRetries;
            newChannel.m_reconnectionDelay = m_reconnectionDelay;
            newChannel.m_autoReconnect = m_autoReconnect;
            newChannel.m_autoStart = m_autoStart;
            newChannel.m_ChannelNotificationMethod = m_ChannelNotificationMethod;
            newChannel.m_localServiceId = m_localServiceId;
            newChannel.m_localServiceConnectorId = m_localServiceConnectorId;
            newChannel.m_remoteServiceId = m_remoteServiceId;
            newChannel.m_remoteServiceConnectorId = m_remoteServiceConnectorId;
            // Elements are added to the new lists one by one, so the two lists have independent
            // membership but the elements themselves are not cloned. The typed foreach casts each
            // element, so a list holding anything other than StreamType (or DataTransport in the
            // next loop) makes Clone throw InvalidCastException.
            foreach (StreamType st in m_preferredStreamTypeList)
            {
                newChannel.m_preferredStreamTypeList.Add(st);
            }
            foreach (DataTransport dt in m_preferredDataTransportList)
            {
                newChannel.m_preferredDataTransportList.Add(dt);
            }
            return newChannel;
        }

        #endregion

        /// <summary>
        /// Checks equality over all fields, unlike == which checks only the endpoint ids, and
        /// reference identity short-circuits to true. The two-argument Equals calls are the static
        /// object.Equals, so two null strings match. For the ArrayLists this means reference
        /// comparison, so a clone, which has its own lists, is not Equal to its source even when
        /// the contents match.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj != null
                && (object)this == obj)
                return true;

            Channel c2 = obj as Channel;
            // This uses the overloaded == operator, which gives true only when the as-cast
            // produced null, because a non-null c2 compared with null gives false.
            if (c2 == null)
            {
                return false;
            }
            if (!(Equals(m_id, c2.m_id)))
            {
                return false;
            }
            if (!(Equals(m_name, c2.m_name)))
            {
                return false;
            }
            if (!(Equals(m_autoReconnect, c2.m_autoReconnect)))
            {
                return false;
            }
            if (!(Equals(m_autoStart, c2.m_autoStart)))
            {
                return false;
            }
            if (!(Equals(m_ChannelNotificationMethod, c2.m_ChannelNotificationMethod)))
            {
                return false;
            }
            if ((m_connectionTimeout!=c2.m_connectionTimeout))
            {
                return false;
            }
            if (m_nbConnectionRetries != c2.m_nbConnectionRetries)
            {
                return false;
            }
            if ((m_reconnectionDelay != c2.m_reconnectionDelay))
            {
                return false;
            }
            if (!(Equals(m_localServiceId, c2.m_localServiceId)))
            {
                return false;
            }
            if (!(Equals(m_localServiceConnectorId, c2.m_localServiceConnectorId)))
            {
                return false;
            }
            if (!(Equals(m_remoteServiceId, c2.m_remoteServiceId)))
            {
                return false;
            }
            if (!(Equals(m_remoteServiceConnectorId, c2.m_remoteServiceConnectorId)))
            {
                return false;
            }
            if (!(Equals(m_preferredStreamTypeList, c2.m_preferredStreamTypeList)))
            {
                return false;
            }
            if (!(Equals(m_preferredDataTransportList, c2.m_preferredDataTransportList)))
            {
                return false;
            }
            return true;
        }
        public override int GetHashCode()
        {
            // Folds in every field that Equals checks, each step multiplying the running value by
            // 29 and adding the next hash, so objects that are Equal hash alike. The lists
            // contribute reference-based hashes, consistent with Equals; two channels that are ==
            // by endpoint alone can still hash differently.
            int result = m_id.GetHashCode();
            result = 29 * result + (m_name != null ? m_name.GetHashCode() : 0);
            result = 29 * result + m_autoReconnect.GetHashCode();
            result = 29 * result + m_autoStart.GetHashCode();
            result = 29 * result + m_ChannelNotificationMethod.GetHashCode();
            result = 29 * result + m_connectionTimeout;
            result = 29 * result + m_nbConnectionRetries;
            result = 29 * result + m_reconnectionDelay;
            result = 29 * result + (m_localServiceId != null ? m_localServiceId.GetHashCode() : 0);
            result = 29 * result + m_localServiceConnectorId.GetHashCode();
            result = 29 * result + (m_remoteServiceId != null ? m_remoteServiceId.GetHashCode() : 0);
            result = 29 * result + m_remoteServiceConnectorId.GetHashCode();
            result = 29 * result + (m_preferredStreamTypeList != null ? m_preferredStreamTypeList.GetHashCode() : 0);
            result = 29 * result + (m_preferredDataTransportList != null ? m_preferredDataTransportList.GetHashCode() : 0);
            return result;
        }
    }
}
