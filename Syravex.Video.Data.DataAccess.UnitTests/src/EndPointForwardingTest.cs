/*
 * Exercises the endpoint forwarding data manager against its backing store. Each test builds an
 * EndPointForwardingsDM with the inherited SecurityToken and most open a transaction context from
 * it. They seed a service profile and a firewall through the private helpers, then add, modify or
 * delete forwarding rows and check what GetAllEndPointForwardingFromFirewallID returns. Those
 * wrapped in a transaction set Completed to false before the using block disposes the context. Two
 * tests expect an exception when modify or delete is given a Guid that matches no row.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Syravex.Video.Data.DataAccess.Exceptions;
using Syravex.Video.Data.TypedDataSet;
using ComLibrary.BaseClasses.BusinessLogic;
using ComLibrary.Logging;
using ComLibrary.BaseClasses.ExceptionHandling;
using ComLibrary.ISecurity;

namespace Syravex.Video.Data.DataAccess.UnitTests
{
    [TestClass]
    public class EndPointForwardingTest : TestBase
    {
        public EndPointForwardingTest()
        {
        }

        #region Additional test attributes
        //
        // Use TestInitialize to run code before running each test 
        [TestInitialize()]
        public override void MyTestInitialize()
        {
            // Overrides still defer to TestBase so that its per-test setup runs before each test
            // here.
            base.MyTestInitialize();
        }
        
        //
        // Use TestCleanup to run code after each test has run
        [TestCleanup()]
        public override void MyTestCleanup()
        {
            // Likewise hands cleanup back to TestBase after each test.
            base.MyTestCleanup();
        }
        #endregion

        [TestMethod()]
        public void AddEndPointForwardingTest()
        {
            // Every test constructs the data manager with the SecurityToken inherited from
            // TestBase.
            EndPointForwardingsDM efDM = new EndPointForwardingsDM(SecurityToken);

            // The transaction context comes from the same data manager whose methods are called
            // below; it is disposed at the end of the using block even when an assertion throws.
            using (TransactionContext transaction = efDM.BeginTransactionContext())
            {
                //Service profile and firewall must exist first
                AddTestServiceProfile("TestService1");
                // Two profiles let the Rtsp rows span two services, so the later Rtsp count of 2
                // shows that the category query is not narrowed by service.
                AddTestServiceProfile("TestService2");
                FirewallDTO firewallDTO = AddTestFirewall();
                //Add new port forwarding details
                Guid id1 = efDM.AddEndPointForwarding(5005, "TestService1", firewallDTO.ID, EndPointForwardingCategories.SDK);
                efDM.AddEndPointForwarding(6005, "TestService1", firewallDTO.ID, EndPointForwardingCategories.RemotingInfrastructure);
                efDM.AddEndPointForwarding(554, "TestService1", firewallDTO.ID, EndPointForwardingCategories.Rtsp);
                efDM.AddEndPointForwarding(555, "TestService2", firewallDTO.ID, EndPointForwardingCategories.Rtsp);

                // Four rows were added to this firewall: 5005 SDK, 6005 RemotingInfrastructure,
                // 554 Rtsp and 555 Rtsp.
                List<EndPointForwardingsDTO> portDTOs = efDM.GetAllEndPointForwardingFromFirewallID(firewallDTO.ID);
                Assert.IsTrue(portDTOs.Count == 4, "The EndPointForwarding count is not 4 as expected");

                bool sdkFound = false;
                foreach (EndPointForwardingsDTO portDTO in portDTOs)
                {
                    // Matching on ID means the test does not depend on the order in which rows
                    // come back.
                    if (portDTO.ID == id1)
                    {
                        sdkFound = true;
                        Assert.IsTrue(portDTO.Port == 5005, "The Port is not as expected");
                        // The stored service ID is trimmed before comparing, so trailing padding
                        // from the column does not fail the check.
                        Assert.IsTrue(portDTO.ServiceID.Trim() == "TestService1", "The ServiceID is not as expected");
                        Assert.IsTrue(portDTO.FirewallID == firewallDTO.ID, "The FirewallID is not as expected.");
                        Assert.IsTrue(portDTO.Category == EndPointForwardingCategories.SDK, "The Category is not null as expected.");
                        break;
                    }
                }
                // Without this flag a missing row would pass silently, because the loop asserts
                // only on the row it finds.
                Assert.IsTrue(sdkFound, "The dto with expected ID was not found");
                // The overload with a category filters within the firewall: SDK gives 1,
                // RemotingInfrastructure 1, and Rtsp 2 (ports 554 and 555).
                Assert.IsTrue(efDM.GetAllEndPointForwardingFromFirewallID(firewallDTO.ID, EndPointForwardingCategories.SDK).Count == 1, "EndPointForwarding count for ClientSDK is not 1 as expected");
                Assert.IsTrue(efDM.GetAllEndPointForwardingFromFirewallID(firewallDTO.ID, EndPointForwardingCategories.RemotingInfrastructure).Count == 1, "EndPointForwarding count for RemotingInfrastructure is not 1 as expected");
                Assert.IsTrue(efDM.GetAllEndPointForwardingFromFirewallID(firewallDTO.ID, EndPointForwardingCategories.Rtsp).Count == 2, "EndPointForwarding count for RtspStreaming is not 2 as expected");

                // Cleared so the transaction context is not marked complete when the using block
                // disposes it.
                transaction.Completed = false;
            }
        }

        [TestMethod()]
        public void ModifyEndPointForwardingTest()
        {
            EndPointForwardingsDM efDM = new EndPointForwardingsDM(SecurityToken);

            using (TransactionContext transaction = efDM.BeginTransactionContext())
            {
                // Passing null makes the helper use "UnitTestService", the same service ID used by
                // the AddEndPointForwarding calls below.
                AddTestServiceProfile(null);
                FirewallDTO firewallDTO = AddTestFirewall();
                efDM.AddEndPointForwarding(1, "UnitTestService", firewallDTO.ID, EndPointForwardingCategories.SDK);

                List<EndPointForwardingsDTO> portDTOs = efDM.GetAllEndPointForwardingFromFirewallID(firewallDTO.ID);
                Assert.IsTrue(portDTOs.Count == 1, "The EndPointForwarding was not created");
                EndPointForwardingsDTO portDTO = portDTOs[0];
                // Changes port 1 to 2 and SDK to RemotingInfrastructure on the existing row's ID;
                // the count staying at 1 shows the row is updated in place, not duplicated.
                efDM.ModifyEndPointForwarding(portDTO.ID, 2, "UnitTestService", firewallDTO.ID, EndPointForwardingCategories.RemotingInfrastructure);

                List<EndPointForwardingsDTO> efList = efDM.GetAllEndPointForwardingFromFirewallID(firewallDTO.ID);
                Assert.IsTrue (efList.Count == 1, "The EndPointForwarding was not created");
                EndPointForwardingsDTO efDTOModified = efList[0];
                Assert.IsTrue(efDTOModified.Port == 2, "The Port is not as expected");
                Assert.IsTrue(efDTOModified.Category == EndPointForwardingCategories.RemotingInfrastructure, "The Category is not as expected");

                // A second modify on the same ID (port 100, back to SDK) checks that a row can be
                // changed more than once.
                efDM.ModifyEndPointForwarding(portDTO.ID, 100, "UnitTestService", firewallDTO.ID, EndPointForwardingCategories.SDK);

                //Now check it has changed
                List<EndPointForwardingsDTO> modifiedList = efDM.GetAllEndPointForwardingFromFirewallID(firewallDTO.ID);
                Assert.IsTrue(modifiedList.Count == 1, "The EndPointForwarding was not created");
                EndPointForwardingsDTO portDTOMod = modifiedList[0];
                Assert.IsTrue(portDTOMod.Port == 100, "The Port is not as expected");
                Assert.IsTrue(portDTOMod.Category == EndPointForwardingCategories.SDK, "The Category is not as expected");
                
                transaction.Completed = false;
            }
        }

        [TestMethod()]
        [ExpectedException(typeof(DTOFieldToModifyNotFoundException))]
        public void ModifyEndPointForwarding_InvalidTest()
        {
            EndPointForwardingsDM efDM = new EndPointForwardingsDM(SecurityToken);

            using (TransactionContext transaction = efDM.BeginTransactionContext())
            {
                AddTestServiceProfile(null);
                FirewallDTO firewallDTO = AddTestFirewall();
                efDM.AddEndPointForwarding(1, "UnitTestService", firewallDTO.ID, EndPointForwardingCategories.SDK);

                List<EndPointForwardingsDTO> portDTOs = efDM.GetAllEndPointForwardingFromFirewallID(firewallDTO.ID);
                Assert.IsTrue(portDTOs.Count == 1, "The EndPointForwarding was not created");
                EndPointForwardingsDTO portDTO = portDTOs[0];
                // A fresh Guid matches no stored row, so this call throws the expected
                // DTOFieldToModifyNotFoundException; the lines after it are skipped while the
                // context is still disposed.
                efDM.ModifyEndPointForwarding(Guid.NewGuid(), 2, "UnitTestService", firewallDTO.ID, EndPointForwardingCategories.RemotingInfrastructure);

                transaction.Completed = false;
            }
        }

        [TestMethod()]
        public void DeleteEndPointForwarding()
        {
            EndPointForwardingsDM efDM = new EndPointForwardingsDM(SecurityToken);

            using (TransactionContext transaction = efDM.BeginTransactionContext())
            {
                AddTestServiceProfile(null);
                FirewallDTO firewallDTO = AddTestFirewall();
                efDM.AddEndPointForwarding(1, "UnitTestService", firewallDTO.ID, EndPointForwardingCategories.SDK);
                efDM.AddEndPointForwarding(2, "UnitTestService", firewallDTO.ID, EndPointForwardingCategories.SDK);

                List<EndPointForwardingsDTO> portDTOs = efDM.GetAllEndPointForwardingFromFirewallID(firewallDTO.ID);
                Assert.IsTrue(portDTOs.Count == 2, "The EndPointForwarding was not created");
                // Which of the two rows comes first does not matter, since only the remaining
                // count is checked afterwards.
                EndPointForwardingsDTO portDTO = portDTOs[0];

                efDM.DeleteEndPointForwarding(portDTO.ID);
                Assert.IsTrue(efDM.GetAllEndPointForwardingFromFirewallID(firewallDTO.ID).Count == 1, "The EndPointForwarding was not deleted");

                transaction.Completed = false;
            }
        }

        [TestMethod()]
        [ExpectedException(typeof(DTOFieldToDeleteNotFoundException))]
        public void DeleteEndPointForwarding_InvalidTest()
        {
            EndPointForwardingsDM efDM = new EndPointForwardingsDM(SecurityToken);
            // No setup or transaction is needed: a new Guid matches no row, so the delete throws
            // DTOFieldToDeleteNotFoundException straight away.
            efDM.DeleteEndPointForwarding(Guid.NewGuid());
        }

        [TestMethod()]
        public void DeleteEndPointForwardingFromFirewallIDTest()
        {
            EndPointForwardingsDM efDM = new EndPointForwardingsDM(SecurityToken);

            using (TransactionContext transaction = efDM.BeginTransactionContext())
            {
                AddTestServiceProfile(null);
                FirewallDTO firewallDTO = AddTestFirewall();
                efDM.AddEndPointForwarding(1, "UnitTestService", firewallDTO.ID, EndPointForwardingCategories.SDK);
                efDM.AddEndPointForwarding(2, "UnitTestService", firewallDTO.ID, EndPointForwardingCategories.SDK);

                Assert.IsTrue(efDM.GetAllEndPointForwardingFromFirewallID(firewallDTO.ID).Count == 2, "The EndPointForwarding was not created");

                // Removes every forwarding row for the firewall in one call, taking the count from
                // 2 to 0.
                efDM.DeleteEndPointForwardingFromFirewallID(firewallDTO.ID);
                Assert.IsTrue(efDM.GetAllEndPointForwardingFromFirewallID(firewallDTO.ID).Count == 0, "The EndPointForwarding was not deleted");

                transaction.Completed = false;
            }
        }

        /// <summary>
        /// Add a test firewall
        /// </summary>
        private FirewallDTO AddTestFirewall()
        {
            FirewallDM fm = new FirewallDM(SecurityToken);
            // The firewall is read back by its new ID, so callers receive the DTO built from the
            // stored record.
            Guid id = fm.AddFirewall("UnitTestFirewall", "255.255.255.255");
            return fm.GetFirewallFromID(id);
        }

        /// <summary>
        /// Add a test service profile
        /// </summary>
        private void AddTestServiceProfile(string name)
        {
            // A null name falls back to "UnitTestService", the default service ID that most tests
            // pass when adding forwardings.
            if (name == null)
                name = "UnitTestService";
            ServiceProfilesDS ds = new ServiceProfilesDS();
            ServiceProfilesDS.ServiceProfilesDataTable dt = ds.ServiceProfiles;
            // Builds a one-row typed dataset in which UniqueId and ServiceName both carry the
            // given name.
            ServiceProfilesDS.ServiceProfilesRow row = dt.NewServiceProfilesRow();
            row.UniqueId = name;
            row.ServiceName = name;
            row.Valid = true;
            row.LastUpdate = DateTime.Now;
            row.Crc = 1;
            // The row must be added to the table before the dataset is handed to AddProfile.
            dt.AddServiceProfilesRow(row);
            
            // The profile is written through a separate ServiceProfiles object that is given the
            // same security token.
            ServiceProfiles sp = new ServiceProfiles(SecurityToken);
            sp.AddProfile(ds);
        }
    }
}
