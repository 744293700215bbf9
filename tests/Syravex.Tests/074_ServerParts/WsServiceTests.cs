using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Xml.Linq;
using schemas.syravex.com._2010._04._12.NextivaWS;
using Syravex.MelroVex.WebServiceInterface;
using Xunit;

namespace Syravex.Tests.ServerParts
{
    /// <summary>
    /// The web-service host starts on the address of its settings and its calls reach the
    /// business layer.
    /// </summary>
    public class WsServiceTests
    {
        /// <summary>
        /// Runs the host in a domain of its own, whose settings are the host's WsService.config.
        /// </summary>
        public class HostRunner : MarshalByRefObject
        {
            /// <summary>Starts the host, calls RetrieveRecorders on it, stops it; returns what the call gave.</summary>
            public string StartAndCall(string address)
            {
                using (WsService service = new WsService())
                {
                    service.Initialize(new Hashtable());
                    ChannelFactory<global::IService> factory = new ChannelFactory<global::IService>(new BasicHttpBinding(), address);
                    try
                    {
                        RecorderInfo[] recorders = factory.CreateChannel().RetrieveRecorders(new RecorderSearchFilter());
                        return "recorders:" + recorders.Length;
                    }
                    catch (FaultException ex)
                    {
                        // No database here: the business layer's query fails and the host answers with a fault.
                        return "fault:" + ex.Message;
                    }
                    finally
                    {
                        factory.Abort();
                    }
                }
            }
        }

        [Fact]
        public void Host_ListensOnItsSettingsAddressAndAnswersACall()
        {
            string config = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WsService.config");
            string address = XDocument.Load(config).Descendants("endpoint").First().Attribute("address").Value;
            Assert.StartsWith("http://127.0.0.1:", address);

            AppDomainSetup setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config };
            AppDomain domain = AppDomain.CreateDomain("WsService", null, setup);
            try
            {
                HostRunner runner = (HostRunner)domain.CreateInstanceAndUnwrap(typeof(HostRunner).Assembly.FullName, typeof(HostRunner).FullName);
                string answer = runner.StartAndCall(address);
                Assert.True(answer.StartsWith("recorders:") || answer.StartsWith("fault:"), answer);
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }
    }
}
