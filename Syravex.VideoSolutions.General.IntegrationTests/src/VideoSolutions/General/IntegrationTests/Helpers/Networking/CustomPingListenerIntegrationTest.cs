using System;
using System.Net;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Syravex.VideoSolutions.Helpers.Networking;


namespace Syravex.VideoSolutions.General.IntegrationTests.Helpers.Networking
{


    /// <summary>
    ///This is a integration test class for CustomPingListenerIntegrationTest and is intended
    ///to contain only Integration Tests.
    ///</summary>
    [TestClass()]
    public class CustomPingListenerIntegrationTest
    {
        #region immutable private variables
        static readonly string PingToken = "MyPing";
        /// <summary>
        /// Not readonly. Each test takes the current value and increments it, so no two tests in
        /// one run bind the same port.
        /// </summary>
        static int Port = 55555;
        static readonly int SendTimeout = 250;
        static readonly int ReceiveTimeout = 1000; 

        #endregion

        /// <summary>
        /// Endpoint related parameters (needed as parameters for ctor calls)
        /// </summary>
        static string DestinationHost = "";

        public CustomPingListenerIntegrationTest()
        {
        }

        #region Additional test attributes
        [ClassInitialize()]
        public static void  MyClassInitialize(TestContext testContext)
        {
            System.Collections.Generic.List<IPAddress> lipa = IPHelper.GetLocalIpAddresses();

            Assert.IsTrue(lipa.Count > 0);

            // Send needs a concrete address. The listeners bind IPAddress.Any, so any local
            // address reaches them.
            DestinationHost = lipa[0].ToString(); 
        }

        [TestCleanup()]
        public void MyTestCleanup()
        {
            GC.Collect(2, GCCollectionMode.Forced);
        }
        #endregion

        #region listening tests
        /// <summary>
        ///A test for StartListening
        ///Start the listner then use the sender.
        ///</summary>
        [TestMethod()]
        [Owner("owner@company.example")]
        public void TestStartListening()
        {
            int port = Port++;
            // Bound on all addresses, so the sender reaches it through the first local address.
            IPEndPoint destinationEp = new IPEndPoint(IPAddress.Any, port);
            CustomPingListener target = new CustomPingListener(PingToken, destinationEp, SendTimeout, ReceiveTimeout);

            target.StartListening();

            Assert.IsTrue(CustomPingSender.Send(PingToken, DestinationHost, port, SendTimeout, ReceiveTimeout, 1));

            //cleanup
            target.StopListening();
        }

        /// <summary>
        ///A test for StopListening
        ///Verify that the sender will fail to ping after the reciever has stopped listening
        ///</summary>
        [TestMethod()]
        [Owner("owner@company.example")]
        public void TestStopListening()
        {
            int port = Port++;
            IPEndPoint destinationEp = new IPEndPoint(IPAddress.Any, port);
            CustomPingListener target = new CustomPingListener(PingToken, destinationEp, SendTimeout, ReceiveTimeout);

            target.StartListening();
            Assert.IsTrue(CustomPingSender.Send(PingToken, DestinationHost, port, SendTimeout, ReceiveTimeout, 1));
            target.StopListening();
            // After StopListening nothing answers on this port, so the same Send must now fail.
            Assert.IsFalse(CustomPingSender.Send(PingToken, DestinationHost, port, SendTimeout, ReceiveTimeout, 1));
        }

        /// <summary>
        ///A test for StartListening - pingtoken does not match
        ///verify that the sender fail to send if the pingtoken does not match the receiver's
        ///</summary>
        [TestMethod()]
        [Owner("owner@company.example")]
        public void TestPingRequest_BadToken()
        {
            int port = Port++;
            IPEndPoint destinationEp = new IPEndPoint(IPAddress.Any, port);

            // The listener expects a different token than the sender sends, so the request must go
            // unanswered.
            CustomPingListener target = new CustomPingListener("CustomPingToken", destinationEp, SendTimeout, ReceiveTimeout);

            target.StartListening();
            Assert.IsFalse(CustomPingSender.Send("BadToken", DestinationHost, port, SendTimeout, ReceiveTimeout, 1));
            target.StopListening();
        }

        #endregion


    }
}
