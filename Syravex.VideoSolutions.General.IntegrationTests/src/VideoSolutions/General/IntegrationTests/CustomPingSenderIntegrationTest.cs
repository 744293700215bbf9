using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Collections.Generic;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Syravex.VideoSolutions.Helpers.Networking;

namespace Syravex.VideoSolutions.General.IntegrationTests
{
    /// <summary>
    ///This is a integration test class for CustomPingSenderIntegrationTest and is intended
    ///to contain only CustomPingSender Integraion Tests
    ///</summary>
    [TestClass()]
    public class CustomPingSenderIntegrationTest
    {
        /// <summary>
        /// nics related to this machine
        /// </summary>
        static List<IPAddress> LocalIpAddresses = new List<IPAddress>();

        /// <summary>
        /// Parameters for ctors
        /// </summary>
        static readonly int SendTimeout = 250;
        static readonly int ReceiveTimeout = 250;
        /// <summary>
        /// Every test in this class shares this port. Each test starts and stops its listener
        /// inside the same method so the next test can bind the port again.
        /// </summary>
        static readonly int Port = 55555; // to avoid firewall issues

        /// <summary>
        /// The first and second nics
        /// </summary>
        static readonly int FirstNicIndex = 0;
        static readonly int SecondNicIndex = 1;


        /// <summary>
        /// The Endpoint that belongs to the local ip
        /// </summary>
        static IPEndPoint LocalIpEndPoint = null;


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



        #region Additional test attributes

        private static IPAddress   DestinationIp;

        [ClassInitialize()]
        public static void MyClassInitialize(TestContext testContext)
        {
            // Filled once per class run. Later tests index into this list, and tests that use
            // index 1 must check Count first.
            LocalIpAddresses = IPHelper.GetLocalIpAddresses();
            List<IPAddress> lipa = LocalIpAddresses;

            // Without at least one local address, every test below would fail on an index error
            // instead of on this clear assertion.
            Assert.IsTrue(lipa.Count > 0);
            
            DestinationIp = lipa[0];
            // Listener endpoint for the subclass tests. It binds the first local address on the
            // shared port, the same DestinationIp the sender targets.
            LocalIpEndPoint  = new IPEndPoint(DestinationIp, Port);
        }

        [TestCleanup()]
        public void MyTestCleanup()
        {
            // Forces a full collection between tests, so objects left over from one test are
            // collected before the next one runs.
            GC.Collect(2, GCCollectionMode.Forced);
        }
        #endregion
        #region SendMethod tests


        /// <summary>
        ///A test for Send
        ///Verify that a responding ping service (listener) in the specified machine (destinationIp 
        ///of the nic used for sending received ping requests will acknowledge our ping request
        ///</summary>
        [TestMethod(), DeploymentItem("Syravex.VideoSolutions.dll")]
        [Owner("owner@company.example")]
        public void TestSend_OnFirstNic() 
        {
            string ipAsString = LocalIpAddresses[FirstNicIndex].ToString();
           
            IPEndPoint ep = new IPEndPoint(LocalIpAddresses[FirstNicIndex], Port);

            CustomPingListener serviceListener = new CustomPingListener("nping", ep, SendTimeout, ReceiveTimeout);

            // The listener must be running before Send. With a single attempt (last argument 1),
            // nothing would answer and Send would return false.
            serviceListener.StartListening();
            bool actual = CustomPingSender.Send("nping", ipAsString, Port, SendTimeout, ReceiveTimeout, 1);
            // The listener is stopped before asserting, so a failed assertion does not leave it
            // running.
            serviceListener.StopListening();

            Assert.IsTrue(actual,"Send did not return the expected value.");
        }




        /// <summary>
        ///A test for Send
        ///Verify that a responding service on the second adapter
        ///will acknowledge our ping request
        ///</summary>
        [TestMethod()]
        [Owner("owner@company.example")]
        public void TestSend_OnSecondNic()
        {
            // On a machine with one adapter the test is marked inconclusive instead of failing.
            // Inconclusive throws, so the return is never reached.
            if (LocalIpAddresses.Count < 2)
            {
                Assert.Inconclusive("At least two NICs are required to run this test.");
                return;
            }
            string secondIpAsString = LocalIpAddresses[SecondNicIndex].ToString();
            IPAddress firstIp = LocalIpAddresses[FirstNicIndex];

            IPEndPoint ep = new IPEndPoint(LocalIpAddresses[SecondNicIndex], Port);

            CustomPingListener serviceListener = new CustomPingListener("nping", ep, SendTimeout, ReceiveTimeout);

            serviceListener.StartListening();
            bool sendSecondNicResult= CustomPingSender.Send("nping", secondIpAsString, Port, SendTimeout, ReceiveTimeout, 1);
            serviceListener.StopListening();


            Assert.IsTrue(sendSecondNicResult, "Send did not return the expected value.");
        }




        /// <summary>
        ///A test for Send
        ///This test verifies that a send will fail because no ping service replies on our target ip
        ///</summary>
        [TestMethod()]
        [Owner("owner@company.example")]
        public void TestSend_ValidIpNoReplier()
        {
            // No listener is started, so all three attempts go unanswered and Send must return
            // false.
            string destinationIpAsString = "172.16.15.10"; 
            bool actual;
            actual = CustomPingSender.Send("nping", destinationIpAsString, Port, SendTimeout, ReceiveTimeout, 3);
            Assert.IsFalse(actual, "Send did not return the expected value.");
        }


        [TestMethod()]
        [Owner("owner@company.example")]
        public void TestSend_UnreachableIp()
        {
            string deadIp = "203.0.113.143"; // valid ip, unreachable
            
            bool actual;
            // One attempt is enough, since the test only needs Send to give up.
            actual = CustomPingSender.Send("nping", deadIp, Port, SendTimeout, ReceiveTimeout, 1);
            Assert.IsFalse(actual, "Send did not return the expected value.");
        }

        #endregion



        #region Send and Respond parts
        #region TestPingResponse

        /// <summary>
        /// This listener answers every valid request with a wrong token. It checks that the sender
        /// rejects replies whose token does not match.
        /// </summary>
        private class ListenerSendingBadResponse : CustomPingListener
        {
            public ListenerSendingBadResponse(string pingToken, IPEndPoint destinationEp, int sendTimeout, int receiveTimeout)
                : base(pingToken, destinationEp, sendTimeout, receiveTimeout) { }
            protected override void SendPingResponse(string responseToken, EndPoint destinationEP)
            {
                base.SendPingResponse("invalid response token", destinationEP);
            }
        }



        [TestMethod()]
        [Owner("owner@company.example")]
        public void TestPingResponse_BadToken() 
        {
            // Both sides use the same token, so the request is accepted and only the reply is
            // wrong.
            ListenerSendingBadResponse listener = new ListenerSendingBadResponse("CustomPingToken", LocalIpEndPoint, SendTimeout, ReceiveTimeout);
            
            listener.StartListening();
            Assert.IsFalse(CustomPingSender.Send("CustomPingToken", DestinationIp.ToString(), Port, SendTimeout, ReceiveTimeout, 1));
            listener.StopListening();
        }

        #endregion



        #region TestSendWithMultipulReplies_BadToken

        /// <summary>
        /// This listener answers each request with 3000 bad replies, 10 ms apart, which is about 30
        /// seconds of traffic. It checks that no bad reply is taken as a valid answer while the
        /// sender waits.
        /// </summary>
        private class ListenerStartingASpammer : CustomPingListener
        {
            public ListenerStartingASpammer(string pingToken, IPEndPoint destinationEp, int sendTimeout, int receiveTimeout)
                : base(pingToken, destinationEp, sendTimeout, receiveTimeout) { }
            protected override void SendPingResponse(string responseToken, EndPoint destinationEP)
            {
                int sign = 0;
                // need a few instances of pongs in order to spam effectively
                while (sign++ < 3000)
                {
                    base.SendPingResponse("invalid response token", destinationEP);
                    Thread.Sleep(10);
                }
            }
        }




        [TestMethod()]
        [Owner("owner@company.example")]
        public void TestPingResponse_SpammedWithBadToken()
        {
            ListenerStartingASpammer listener = new ListenerStartingASpammer("CustomPingToken", LocalIpEndPoint, SendTimeout, ReceiveTimeout);

            listener.StartListening();
            Assert.IsFalse(CustomPingSender.Send("CustomPingToken", DestinationIp.ToString(), Port, SendTimeout, ReceiveTimeout, 1));
            listener.StopListening();
        }

        #endregion 
        #endregion
    }
}
