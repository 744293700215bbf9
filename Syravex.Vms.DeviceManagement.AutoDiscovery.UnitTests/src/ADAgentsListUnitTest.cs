using System;
using Syravex.VideoSolutions.Services.AutoDiscovery;
using Syravex.VideoSolutions.Services;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using TypeMock.ArrangeActAssert;

namespace Syravex.Vms.DeviceManagement.AutoDiscovery.UnitTests
{
    /// <summary>
    ///This is a test class for AdAgentsListUnitTest and is intended
    ///to contain all AdAgentsListUnitTest Unit Tests
    ///</summary>
    [TestClass]
    public class ADAgentsListUnitTest
    {
        private TestContext testContextInstance;
        private ADAgentsList m_AdAgentsList;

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
        //
        // You can use the following additional attributes as you write your tests:
        //
        // Use ClassCleanup to run code after all tests in a class have run
        [ClassCleanup()]
        public static void Cleanup()
        {
        }
        //
        // Use TestInitialize to run code before running each test 
        [TestInitialize()]
        public void Initialize()
        {
            // A fresh list before every test keeps agents added by one test from leaking into the
            // counts asserted by another.
            m_AdAgentsList = new ADAgentsList();
        }

        #endregion

        /// <summary>
        ///A test for AddAdAgent (int computerId, string uniqueId, IAutoDiscoveryAgent agent)
        ///</summary>
        [TestMethod]
        [Owner("owner.one@company.example")]
        public void TestAddAdAgent()
        {
            // Arrange.
            int computerId1 = 123;
            int computerId2 = 456;
            IAutoDiscoveryAgent agent1 = Isolate.Fake.Instance<IAutoDiscoveryAgent>();

            // Act.
            m_AdAgentsList.AddOrUpdateADAgentInList(computerId1, "uniqueId", agent1);

            // Assert.
            Assert.IsNotNull(m_AdAgentsList.GetADAgent(computerId1));

            // Act.
            IAutoDiscoveryAgent agent2 = Isolate.Fake.Instance<IAutoDiscoveryAgent>();
            m_AdAgentsList.AddOrUpdateADAgentInList(computerId2, "uniqueId2", agent2);

            // Assert.
            System.Collections.Generic.List<int> computerIds = m_AdAgentsList.GetComputerIds();
            Assert.AreEqual(computerIds.Count, 2);
            // The order of the returned ids is not relied on, so either order of the two computers
            // passes.
            Assert.IsTrue((computerIds[0] == computerId1 && computerIds[1] == computerId2) ||
                            (computerIds[1] == computerId1 && computerIds[0] == computerId2));

            // The unique id maps back to the computer it was registered for, one entry per agent.
            System.Collections.Generic.Dictionary<string, int> list = m_AdAgentsList.GetRegisteredAgentsUIDs();
            Assert.AreEqual(list.Count, 2);
            Assert.AreEqual(list["uniqueId"], computerId1);
            Assert.AreEqual(list["uniqueId2"], computerId2);
        }
        
        /// <summary>
        ///A test for AddAdAgent (null agent)
        ///</summary>
        [TestMethod]
        [Owner("owner.one@company.example")]
        [ExpectedException(typeof(ArgumentNullException))] 
        public void TestAddNullAddAgent()
        {
            // A null agent must be rejected with ArgumentNullException rather than stored.
            m_AdAgentsList.AddOrUpdateADAgentInList(123, "uniqueId", null);
        }

        /// <summary>
        ///A test for RemoveAdAgent (int computerId)
        ///</summary>
        [TestMethod]
        [Owner("owner.one@company.example")]
        public void TestRemoveAdAgent()
        {
            // Arrange.
            int computerId1 = 123;
            int computerId2 = 456;
            IAutoDiscoveryAgent agent1 = Isolate.Fake.Instance<IAutoDiscoveryAgent>();

            // Act.
            m_AdAgentsList.AddOrUpdateADAgentInList(computerId1, "uniqueId", agent1);

            // Assert.
            Assert.IsNotNull(m_AdAgentsList.GetADAgent(computerId1));

            // Arrange.
            m_AdAgentsList.AddOrUpdateADAgentInList(computerId2, "uniqueId2", agent1);

            // Assert.
            Assert.IsNotNull(m_AdAgentsList.GetADAgent(computerId2));

            // Act.
            m_AdAgentsList.RemoveADAgentFromList(computerId1);

            // Assert.
            Assert.IsNull(m_AdAgentsList.GetADAgent(computerId1));
            // Removing computer 123 must leave the entry for 456 untouched even though both hold
            // the same agent.
            Assert.IsNotNull(m_AdAgentsList.GetADAgent(computerId2));

            System.Collections.Generic.List<int> computerIds = m_AdAgentsList.GetComputerIds();
            Assert.AreEqual(computerIds.Count, 1);
            Assert.IsTrue(computerIds[0] == computerId2);

            // Removal also drops the unique id of the removed computer from the registered list.
            System.Collections.Generic.Dictionary<string, int> list = m_AdAgentsList.GetRegisteredAgentsUIDs();
            Assert.AreEqual(list.Count, 1);
            Assert.AreEqual(list["uniqueId2"], computerId2);
        }
    }
}
