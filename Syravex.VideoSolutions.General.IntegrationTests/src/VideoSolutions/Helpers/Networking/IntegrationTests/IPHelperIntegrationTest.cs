using System.Net;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using cvmp = System.Diagnostics.CodeAnalysis.SuppressMessageAttribute;


namespace Syravex.VideoSolutions.Helpers.Networking.IntegrationTests
{
    /// <summary>
    ///This is a integration test class for IPHelper
    ///</summary>
    [TestClass()]
    public class IPHelperIntegrationTest
    {
        /// <summary>
        /// MSTest sets this before each test runs. Nothing in the class assigns it.
        /// </summary>
        private TestContext testContextInstance;

   
        /// <summary>
        ///Gets or sets the test context which provides
        ///information about and functionality for the current test run.
        ///</summary>
        public TestContext TestContext
        {
            get
            {
                return testContextInstance;
            }
            set
            {
                testContextInstance = value;
            }
        }






        /// <summary>
        ///A test for FindBestNIC
        ///Verifies that FindBestNIC returns the nic received as a local ip
        ///</summary>
        [TestMethod()]
        [Owner("owner@company.example")]
        public void TestFindBestNIC_LocalIps()
        {
            // get a list of the local ips, possibly 2 nics installed
            foreach (IPAddress localIp in IPHelper.GetLocalIpAddresses())
            {
                //find the best nic for the current local ip
                IPAddress bestNicIp = IPHelper.FindBestNIC(localIp);

                //  expect that the best nic will be the same local ip we asked for
                Assert.AreEqual<IPAddress>(localIp, bestNicIp);
            }
        }



        /// <summary>
        ///A test for FindBestNIC
        ///Verifies that FindBestNIC returns the nic received as a local ip
        ///</summary>
        [TestMethod()]
        [Owner("owner@company.example")]
        public void TestFindBestNIC_Localhost()
        {
            // The string overload is used here. The test expects the same text back, so
            // FindBestNIC must return loopback unchanged rather than map it to an adapter address.
            string localHostIpAsString = "127.0.0.1";
            //find the best nic for the current local ip
            string bestNicIpAsString = IPHelper.FindBestNIC(localHostIpAsString);

            //  expect that the best nic will be the same local ip we asked for
            Assert.AreEqual<string>(localHostIpAsString, bestNicIpAsString);
        }
    }
}
