using System;
using System.Collections;

namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    /// <summary>
    /// What a service's connector offers: its id and name, its direction (in for a consumer, out
    /// for a provider), how many connections it takes, the stream types and data transports it
    /// supports, and the connection information handed to the pins made for it.
    /// </summary>
    [Serializable]
    public class ConnectorInfo
    {
        /// <summary>A connector of that id, name and direction, taking at most maxConnections connections.</summary>
        public ConnectorInfo(Guid id, string name, int direction, int maxConnections)
        {
            Id = id;
            Name = name;
            Direction = direction;
            MaxConnections = maxConnections;
            SupportedStreamTypes = new ArrayList();
            SupportedDataTransports = new ArrayList();
            ConnectionInfo = new Hashtable();
            CurrentStreamType = new StreamType();
        }

        /// <summary>The connector's id.</summary>
        public Guid Id { get; private set; }

        /// <summary>The connector's name.</summary>
        public string Name { get; private set; }

        /// <summary>StreamAttributes.Direction In or Out.</summary>
        public int Direction { get; private set; }

        /// <summary>How many connections (pins) the connector takes at once.</summary>
        public int MaxConnections { get; private set; }

        /// <summary>The <see cref="StreamType"/>s the connector supports.</summary>
        public ArrayList SupportedStreamTypes { get; private set; }

        /// <summary>The <see cref="DataTransport"/>s the connector supports.</summary>
        public ArrayList SupportedDataTransports { get; private set; }

        /// <summary>The connection information (attribute name, value) handed to the pins.</summary>
        public Hashtable ConnectionInfo { get; private set; }

        /// <summary>The stream type of the current connection (unknown when there is none).</summary>
        public StreamType CurrentStreamType { get; set; }
    }

    /// <summary>
    /// A service's connector: the end a channel connects a pin to.
    /// </summary>
    public class Connector : SyravexMarshalByRefObject, IConnector
    {
        private readonly ConnectorInfo m_info;

        /// <summary>The connector described by that information.</summary>
        public Connector(ConnectorInfo info)
        {
            if (info == null) throw new ArgumentNullException("info");
            m_info = info;
        }

        /// <summary>What the connector offers.</summary>
        public ConnectorInfo ConnectorInformation
        {
            get { return m_info; }
        }

        /// <summary>Sets the stream type of the current connection; null when there is none any more.</summary>
        public void UpdateCurrentStreamType(StreamType streamType)
        {
            m_info.CurrentStreamType = streamType ?? new StreamType();
        }
    }
}
