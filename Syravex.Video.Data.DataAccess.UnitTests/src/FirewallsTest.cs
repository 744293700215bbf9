using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.TestTools.UnitTesting;

using Syravex.Video.Data.DataAccess.Exceptions;

namespace Syravex.Video.Data.DataAccess.UnitTests
{
    /// <summary>
    ///This is a test class for FirewallsTest and is intended
    ///to contain all FirewallsTest Unit Tests
    ///</summary>
    [TestClass]
    public class FirewallsTest : TestBase
    {
        /// <summary>
        ///Use TestInitialize to run code before running each test 
        ///</summary>
        [TestInitialize]
        public override void MyTestInitialize()
        {
            // The base class prepares what each test uses, including SecurityToken.
            base.MyTestInitialize();
        }

        /// <summary>
        ///Use TestCleanup to run code after each test has run
        ///</summary>
        [TestCleanup]
        public override void MyTestCleanup()
        {
            base.MyTestCleanup();
        }

        /// <summary>
        ///A test for Add Firewall
        ///</summary>
        [TestMethod]
        public void AddFirewallTest()
        {
            FirewallDM target = new FirewallDM(SecurityToken);
            BandwidthLimitationDM BLDM = new BandwidthLimitationDM(SecurityToken);

            //The whole test is inside a Transaction context since nothing needs to be saved to the database
            using (TransactionContext TC = target.BeginTransactionContext())
            {
                //We get the bandwith limitation from the database
                List<BandwidthLimitationDTO> Bandwidths = BLDM.GetAllBandwidthLimitations();
                // Starting at null lets the code compile; the else branch stops the test before
                // the value is used.
                BandwidthLimitationDTO BndwithlimitationDTO = null;
                if (Bandwidths.Count > 0)
                {
                    BndwithlimitationDTO = Bandwidths[0];
                }
                else
                {
                    // Assert.Fail throws, so line 61 only runs when at least one bandwidth
                    // limitation exists and BndwithlimitationDTO is not null.
                    Assert.Fail("The default bandwidth limitation is not existing in the database");
                }
                Guid FirewallID = target.AddFirewall("UnitTestFirewall", "255.255.255.255", BndwithlimitationDTO.ID);
                // The firewall is read back from the database instead of being trusted from
                // AddFirewall, so the asserts check what was actually stored.
                FirewallDTO AddedFirewallDTO = target.GetFirewallFromID(FirewallID);
                // A null result means no row exists for the returned ID, which is reported as a
                // failed add.
                if (AddedFirewallDTO != null)
                {
                    Assert.IsTrue(AddedFirewallDTO.ID == FirewallID);
                    // Trim makes these comparisons ignore leading or trailing spaces in the text
                    // that is read back.
                    Assert.IsTrue(AddedFirewallDTO.FirewallName.Trim() == "UnitTestFirewall", "The FirewallName is not as expected.");
                    Assert.IsTrue(AddedFirewallDTO.IPAddress.Trim() == "255.255.255.255", "The IPAddress is not as expected.");
                    Assert.IsTrue(AddedFirewallDTO.BandwidthLimitationID == BndwithlimitationDTO.ID, "The BandwidthLimitationID is not as expected.");
                }
                else
                {
                    Assert.Fail("Firewall was not added");
                }

                //This is to make the transaction context return everything as it was before
                TC.Completed = false;
            }
        }

        /// <summary>
        ///A test for Add Firewall with null values
        ///</summary>
        [TestMethod]
        public void AddFirewallNullValuesTest()
        {
            FirewallDM target = new FirewallDM(SecurityToken);

            //The whole test is inside a Transaction context since nothing needs to be saved to the database
            using (TransactionContext TC = target.BeginTransactionContext())
            {
                // A null bandwidth limitation ID is accepted on add, and line 98 expects it to be
                // read back as null instead of a default value.
                Guid FirewallID = target.AddFirewall("UnitTestFirewall", "255.255.255.255", null);
                FirewallDTO AddedFirewallDTO = target.GetFirewallFromID(FirewallID);
                if (AddedFirewallDTO != null)
                {
                    Assert.IsTrue(AddedFirewallDTO.ID == FirewallID);
                    Assert.IsTrue(AddedFirewallDTO.FirewallName.Trim() == "UnitTestFirewall", "The FirewallName is not as expected.");
                    Assert.IsTrue(AddedFirewallDTO.IPAddress.Trim() == "255.255.255.255", "The IPAddress is not as expected.");
                    Assert.IsTrue(AddedFirewallDTO.BandwidthLimitationID == null, "The BandwidthLimitationID is not as expected.");
                }
                else
                {
                    Assert.Fail("Firewall was not added");
                }

                //This is to make the transaction context return everything as it was before
                TC.Completed = false;
            }
        }

        /// <summary>
        ///A test for Modify Firewall Null Value
        ///</summary>
        [TestMethod]
        public void ModifyFirewallNullValueTest()
        {
            FirewallDM target = new FirewallDM(SecurityToken);

            //The whole test is inside a Transaction context since nothing needs to be saved to the database
            using (TransactionContext TC = target.BeginTransactionContext())
            {
                Guid FirewallID = target.AddFirewall("UnitTestFirewall", "255.255.255.255", null);
                FirewallDTO AddedFirewallDTO = target.GetFirewallFromID(FirewallID);
                if (AddedFirewallDTO != null)
                {
                    // The bandwidth limitation stays null while the name and address change, so
                    // the asserts check that ModifyFirewall still writes the other fields when the
                    // link is null.
                    target.ModifyFirewall(AddedFirewallDTO.ID, "ModifiedUnitTestFirewall", "0.0.0.0", null);
                    FirewallDTO ModifiedFirewallDTO = target.GetFirewallFromID(FirewallID);
                    Assert.IsTrue(ModifiedFirewallDTO.ID == FirewallID);
                    Assert.IsTrue(ModifiedFirewallDTO.FirewallName.Trim() == "ModifiedUnitTestFirewall", "The FirewallName is not as expected.");
                    Assert.IsTrue(ModifiedFirewallDTO.IPAddress.Trim() == "0.0.0.0", "The IPAddress is not as expected.");
                    Assert.IsNull(ModifiedFirewallDTO.BandwidthLimitationID, "The BandwidthLimitationID is not as expected.");
                }
                else
                {
                    Assert.Fail("Firewall was not added");
                }

                //This is to make the transaction context return everything as it was before
                TC.Completed = false;
            }
        }

        /// <summary>
        ///A test for ModifyFirewallTest
        ///</summary>
        [TestMethod]
        public void ModifyFirewallValueTest()
        {
            FirewallDM target = new FirewallDM(SecurityToken);
            BandwidthLimitationDM BLDM = new BandwidthLimitationDM(SecurityToken);

            //The whole test is inside a Transaction context since nothing needs to be saved to the database
            using (TransactionContext TC = target.BeginTransactionContext())
            {
                //We get the bandwith limitation from the database
                List<BandwidthLimitationDTO> Bandwidths = BLDM.GetAllBandwidthLimitations();
                BandwidthLimitationDTO BndwithlimitationDTO = null;
                if (Bandwidths.Count > 0)
                {
                    BndwithlimitationDTO = Bandwidths[0];
                }
                else
                {
                    // Assert.Fail throws here, so the AddFirewall call below is never reached with
                    // a null BndwithlimitationDTO.
                    Assert.Fail("The default bandwidth limitation is not existing in the database");
                }

                Guid FirewallID = target.AddFirewall("UnitTestFirewall", "255.255.255.255", BndwithlimitationDTO.ID);
                FirewallDTO AddedFirewallDTO = target.GetFirewallFromID(FirewallID);
                if (AddedFirewallDTO != null)
                {
                    // The same bandwidth limitation ID is passed again, so only the name and
                    // address differ from the added row. The last assert checks that the link is
                    // kept after the change.
                    target.ModifyFirewall(AddedFirewallDTO.ID, "ModifiedUnitTestFirewall", "0.0.0.0", BndwithlimitationDTO.ID);
                    FirewallDTO ModifiedFirewallDTO = target.GetFirewallFromID(FirewallID);
                    Assert.IsTrue(ModifiedFirewallDTO.ID == FirewallID);
                    Assert.IsTrue(ModifiedFirewallDTO.FirewallName.Trim() == "ModifiedUnitTestFirewall", "The FirewallName is not as expected.");
                    Assert.IsTrue(ModifiedFirewallDTO.IPAddress.Trim() == "0.0.0.0", "The IPAddress is not as expected.");
                    Assert.IsTrue(ModifiedFirewallDTO.BandwidthLimitationID == BndwithlimitationDTO.ID, "The BandwidthLimitationID is not as expected.");
                }
                else
                {
                    Assert.Fail("Firewall was not added");
                }

                //This is to make the transaction context return everything as it was before
                TC.Completed = false;
            }
        }

        /// <summary>
        ///A test for CreateInstance
        ///</summary>
        [TestMethod]
        public void CreateInstanceTest()
        {
            //We just call the Create instance in order to improve the code coverage
            FirewallDM.CreateInstance(SecurityToken);
        }

        /// <summary>
        ///A test for Modify Firewall Invalid
        ///</summary>
        [TestMethod]
        [ExpectedException(typeof(DTOFieldToModifyNotFoundException))]
        public void ModifyFirewallInvalidTest()
        {
            FirewallDM target = new FirewallDM(SecurityToken);
            Guid ID = Guid.NewGuid();
            // No transaction is opened here, because the test expects ModifyFirewall to throw
            // DTOFieldToModifyNotFoundException for an ID that a newly generated Guid does not
            // match. The same Guid is passed as the bandwidth limitation ID, and the empty name
            // and address show that the missing row is reported whatever the other values are.
            target.ModifyFirewall(ID, "", "", ID);
        }


        /// <summary>
        ///A test for delete Firewall
        ///</summary>
        [TestMethod]
        public void DeleteFirewallTest()
        {
            FirewallDM target = new FirewallDM(SecurityToken);

            //The whole test is inside a Transaction context since nothing needs to be saved to the database
            using (TransactionContext TC = target.BeginTransactionContext())
            {
                Guid FirewallID = target.AddFirewall("UnitTestFirewall", "255.255.255.255", null);
                if (target.GetFirewallFromID(FirewallID) != null)
                {
                    target.DeleteFirewall(FirewallID);
                    // The test relies on GetFirewallFromID returning null for an ID with no row,
                    // the same result the added-check on line 222 treats as a failed add.
                    Assert.IsNull(target.GetFirewallFromID(FirewallID), "The Firewall was not deleted");
                }
                else
                {
                    Assert.Fail("Firewall was not added");
                }

                //This is to make the transaction context return everything as it was before
                TC.Completed = false;
            }
        }

        /// <summary>
        ///A test for delete InvalidFirewall
        ///</summary>
        [TestMethod]
        [ExpectedException(typeof(DTOFieldToDeleteNotFoundException))]
        public void DeleteFirewallInvalidTest()
        {
            FirewallDM target = new FirewallDM(SecurityToken);
            // Like the modify case, this runs outside a transaction and passes only if
            // DeleteFirewall throws DTOFieldToDeleteNotFoundException for a Guid that matches no
            // stored firewall.
            target.DeleteFirewall(Guid.NewGuid());
        }

        /// <summary>
        ///A test for add and retrieves all Firewall
        ///</summary>
        [TestMethod]
        public void GetAllFirewallTest()
        {
            FirewallDM target = new FirewallDM(SecurityToken);

            //The whole test is inside a Transaction context since nothing needs to be saved to the database
            using (TransactionContext TC = target.BeginTransactionContext())
            {
                Guid FirewallID1 = target.AddFirewall("UnitTestFirewall 1", "255.255.255.255", null);
                // A second firewall with a different address is added, so the list must return
                // more than one new entry.
                Guid FirewallID2 = target.AddFirewall("UnitTestFirewall 2", "0.0.0.0", null);

                List<FirewallDTO> AllFirewallDTO = target.GetAllFirewalls();
                int AddedFirewallCount = 0;
                if (AllFirewallDTO != null)
                {
                    foreach (FirewallDTO T in AllFirewallDTO)
                    {
                        // The table may already hold other firewalls, so only the two IDs added in
                        // this transaction are counted. A count of 2 means both came back in the
                        // list.
                        if (T.ID == FirewallID1 || T.ID == FirewallID2)
                        {
                            AddedFirewallCount++;
                        }
                    }
                    // If either added firewall is missing from the list, the count ends below 2
                    // and this assertion fails.
                    Assert.IsTrue(AddedFirewallCount == 2, "The list retrieved is not was was expected.");
                }
                else
                {
                    Assert.Fail("List not retrieved");
                }

                //This is to make the transaction context return everything as it was before
                TC.Completed = false;
            }
        }

        /// <summary>
        ///A test for IsIPAddressInUseTest
        ///</summary>
        [TestMethod()]
        public void IsIPAddressInUseTest()
        {
            FirewallDM target = new FirewallDM(SecurityToken);

            //The whole test is inside a Transaction context since nothing needs to be saved to the database
            using (TransactionContext TC = target.BeginTransactionContext())
            {
                target.AddFirewall("UnitTestFirewall 1", "255.255.255.255", null);
                // The second address is added so both lookups are checked against rows created in
                // this test.
                target.AddFirewall("UnitTestFirewall 2", "0.0.0.0", null);
                // Both addresses were added a few lines above in the same transaction, so the
                // check must find them even if the database held neither before.
                Assert.IsTrue(target.IsIPAddressInUse("255.255.255.255"), "Syravex.Video.Data.DataAccess.FirewallDM.IsIPAddressInUseTest(string) did not return the expected result");
                Assert.IsTrue(target.IsIPAddressInUse("0.0.0.0"), "Syravex.Video.Data.DataAccess.FirewallDM.IsIPAddressInUseTest(string) did not return the expected result");

                //This is to make the transaction context return everything as it was before
                TC.Completed = false;
            }
        }
    }
}
