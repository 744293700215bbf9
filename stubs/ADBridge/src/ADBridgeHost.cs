// Stand-in for the ADBridge service and the Windows directory behind it (a sign-in service, not
// rebuilt): it answers the bridge's contract with the user accounts of its data file.
using System;
using System.Collections;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.Xml.Linq;
using Syravex.VideoSolutions.ADBridge.Service.Common;

namespace Syravex.Stubs.ADBridge
{
    /// <summary>
    /// The bridge published at an endpoint ("tcp://host:port/name") over TCP remoting; it answers
    /// with the accounts of a directory data file (&lt;Directory domain&gt;&lt;User account sid
    /// active&gt;), read anew on each call.
    /// </summary>
    public sealed class ADBridgeHost : MarshalByRefObject, IADBridge, IDisposable
    {
        private readonly string m_dataFile;
        private TcpChannel m_channel;

        /// <summary>Answers for the directory of <paramref name="dataFile"/> at <paramref name="endpoint"/>.</summary>
        public ADBridgeHost(string endpoint, string dataFile)
        {
            m_dataFile = dataFile;
            Uri uri = new Uri(endpoint);
            IDictionary properties = new Hashtable();
            properties["name"] = "adbridge";
            properties["port"] = uri.Port;
            properties["bindTo"] = uri.Host;
            m_channel = new TcpChannel(properties, new BinaryClientFormatterSinkProvider(),
                new BinaryServerFormatterSinkProvider { TypeFilterLevel = TypeFilterLevel.Full });
            ChannelServices.RegisterChannel(m_channel, false);
            RemotingServices.Marshal(this, uri.AbsolutePath.TrimStart('/'), typeof(IADBridge));
        }

        /// <summary>The data file's accounts, their logon names "domain\account".</summary>
        public ICredential[] GetUsers()
        {
            XElement directory = XDocument.Load(m_dataFile).Root;
            string domain = (string)directory.Attribute("domain");
            return directory.Elements("User")
                .Select(u => (ICredential)new Credential(domain + "\\" + (string)u.Attribute("account"), (string)u.Attribute("sid"), (bool)u.Attribute("active")))
                .ToArray();
        }

        /// <summary>Stops answering.</summary>
        public void Dispose()
        {
            if (m_channel != null)
            {
                RemotingServices.Disconnect(this);
                ChannelServices.UnregisterChannel(m_channel);
                m_channel = null;
            }
        }

        /// <summary>Stays published while it runs.</summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
