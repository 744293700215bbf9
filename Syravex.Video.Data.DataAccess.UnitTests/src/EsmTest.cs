/*
 * Exercises the Esm data-access class through two MSTest methods, each running inside the object
 * returned by Esm.BeginTransactionContext. TheEsmTest creates recorders with DataHelper and adds a
 * Libs row for each. It then writes ESM rows with SetEsm, reads them back with GetEsm and
 * GetEsmList, edits and deletes a row, and writes again. EsmCoverageListTest follows the same
 * write, read, edit and delete cycle for coverage rows that pair a recorder with a schedule from
 * AudioVideo. Both tests reuse a dataset returned by a Get call as the input to the next Set call,
 * so later Set calls receive previously fetched rows alongside new or changed ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Syravex.Video.Data.DataAccess;
using Syravex.Video.Data.DataAccessInterfaces;




namespace Syravex.Video.Data.DataAccess.UnitTests
{
    /// <summary>
    ///This is a test class for Syravex.Video.Data.DataAccess.EsmTest and is intended
    ///to contain all Syravex.Video.Data.DataAccess.EsmTest Unit Tests
    ///</summary>
    [TestClass]
    public class EsmTest : TestBase
    {
        private TestContext testContextInstance;

        /// <summary>
        /// MSTest assigns this property on each test class instance before the test runs; nothing
        /// in this class reads it.
        /// </summary>
        public TestContext TestContext
        {
            get { return testContextInstance; }
            set { testContextInstance = value; }
        }

        // Use TestInitialize to run code before running each test 
        [TestInitialize()]
        public override void MyTestInitialize()
        {
            // All per-test setup is left to the base class; SecurityToken, used by every
            // data-access object below, is not declared here and comes from the inheritance chain.
            base.MyTestInitialize();
        }

        // Use TestCleanup to run code after each test has run
        [TestCleanup()]
        public override void MyTestCleanup()
        {
            // Runs after each test, whether it passed or failed, and defers entirely to the base
            // cleanup.
            base.MyTestCleanup();
        }

        int AddComputerInLib(int ComputerId, DataAccessBase target)
        {
            // The computer id is formatted straight into the SQL text, so ComputerId 42 yields
            // "Values (42,1,'Hello',1,...)"; every other column gets the fixed value 1 or 'Hello'.
            string SQL = string.Format(@"insert into Libs(compid,libnum ,libdesc ,libclass, scsiport, scsibus, scsitarget, console, oosflg, enablecat, maxagecat, diskquotacat) 
											 Values ({0},1,'Hello',1,1,1,1,1,1,1,1,1)", ComputerId);
            // Returns whatever CallWriter reports for the insert; the callers in this class
            // discard it.
            return target.CallWriter(SQL, null);
        }


        /// <summary>
        ///A test for DataAccess/Esm/Esm.cs (CRUD) operations
        ///</summary>
        [TestMethod()]
        [Owner("ClientSDK Team")]
        public void TheEsmTest()
        {
            Esm target = new Esm(SecurityToken);
            Computers computers = new Computers(SecurityToken);

            // The returned context is disposed when the block exits, including when an Assert
            // throws partway through, so every write below happens inside it.
            using (target.BeginTransactionContext())
            {

                // Create Recorders.
                DataHelper DHTarget = new DataHelper(SecurityToken);
                // The returned id is used as CompId, as EsmId and as the key for the address
                // lookup, which keeps these three values consistent for the later assertions.
                int ComputerId = DHTarget.CreateAndAddRecorder();
                // The address is read from the store rather than invented, so the IpAddr written
                // below matches what the computer already has and can be compared exactly after
                // GetEsm.
                string compAddress = computers.GetComputerAddress(ComputerId);
                // Create Esm Params.
                Syravex.Video.Data.TypedDataSet.EsmListDS esmListDS = new Syravex.Video.Data.TypedDataSet.EsmListDS();
                Syravex.Video.Data.TypedDataSet.EsmListDS.EsmListRow esmListRow = esmListDS.EsmList.NewEsmListRow();

                // Runs before SetEsm, so the Libs row for this computer already exists when the
                // ESM row is written.
                AddComputerInLib(ComputerId, target);
                // The unchecked cast truncates ids outside the short range, for example 70000
                // becomes 4464; the assertions apply the same cast, so both sides still match.
                esmListRow.CompId = (short)ComputerId;
                esmListRow.CompName = "TestComputer";
                esmListRow.EsmId = ComputerId;
                esmListRow.GenerateEventOnInsufficientEsmRetention = true;
                esmListRow.IpAddr = compAddress;
                esmListDS.EsmList.AddEsmListRow(esmListRow);

                // Execute SetEsm.
                bool Return = target.SetEsm(esmListDS);
                // SetEsm signals success with true, and the test treats any other result as
                // failure.
                Assert.AreEqual(true, Return, "Syravex.Video.Data.DataAccess.Esm.SetEsm ");


                // DoesEsmExist takes no arguments, so this check only shows that some ESM is
                // present after the first write.
                Assert.AreEqual(target.DoesEsmExist(), true, "Syravex.Video.Data.DataAccess.Esm does NOT exist.");

                // Verify that the Get is working right
                // Assertions are made using the added ESM as Param and we verify by calling Get.
                Syravex.Video.Data.TypedDataSet.EsmListDS getESMListDS = target.GetEsm(ComputerId);
                // Indexing Rows[0] throws IndexOutOfRangeException if GetEsm returns no rows,
                // which fails the test with an exception rather than with the assertion messages
                // below.
                Syravex.Video.Data.TypedDataSet.EsmListDS.EsmListRow retESMListRow =
                    (Syravex.Video.Data.TypedDataSet.EsmListDS.EsmListRow)getESMListDS.EsmList.Rows[0];
                Assert.AreEqual((short)ComputerId, retESMListRow.CompId, "Syravex.Video.Data.DataAccess.Esm.GetEsm CompId is not Equal");
                Assert.AreEqual(ComputerId, retESMListRow.EsmId, "Syravex.Video.Data.DataAccess.Esm.EsmId GetEsm is not Equal");
                Assert.AreEqual(true, retESMListRow.GenerateEventOnInsufficientEsmRetention, "Syravex.Video.Data.DataAccess.Esm.GetEsm GenerateEventOnInsufficientEsmRetention is not Equal");
                Assert.AreEqual(compAddress, retESMListRow.IpAddr, "Syravex.Video.Data.DataAccess.Esm.EsmId IpAddr is not Equal");

                // Editing a row of the fetched dataset changes its RowState to Modified, so SetEsm
                // receives an update to an existing row rather than a new row.
                retESMListRow.GenerateEventOnInsufficientEsmRetention = false;
                Assert.IsTrue(target.SetEsm(getESMListDS));

                // Set and so assert again.
                getESMListDS = target.GetEsm(ComputerId);
                retESMListRow = (Syravex.Video.Data.TypedDataSet.EsmListDS.EsmListRow)getESMListDS.EsmList.Rows[0];
                Assert.AreEqual((short)ComputerId, retESMListRow.CompId, "Syravex.Video.Data.DataAccess.Esm.GetEsm CompId is not Equal");
                Assert.AreEqual(ComputerId, retESMListRow.EsmId, "Syravex.Video.Data.DataAccess.Esm.EsmId GetEsm is not Equal");
                Assert.AreEqual(false, retESMListRow.GenerateEventOnInsufficientEsmRetention, "Syravex.Video.Data.DataAccess.Esm.GetEsm GenerateEventOnInsufficientEsmRetention is not Equal");
                Assert.AreEqual(compAddress, retESMListRow.IpAddr, "Syravex.Video.Data.DataAccess.Esm.EsmId IpAddr is not Equal");

                // Set a new Esm
                esmListDS = getESMListDS;
                esmListRow = esmListDS.EsmList.NewEsmListRow();

                int ComputerId1 = DHTarget.CreateAndAddRecorder();
                // The second recorder gets its own Libs row before its ESM row is written,
                // following the same order as for the first.
                AddComputerInLib(ComputerId1, target);
                string compAddress1 = computers.GetComputerAddress(ComputerId1);
                esmListRow.CompId = (short)ComputerId1;
                esmListRow.CompName = "TestComputer 2";
                esmListRow.EsmId = ComputerId1;
                esmListRow.GenerateEventOnInsufficientEsmRetention = false;
                esmListRow.IpAddr = compAddress1;
                esmListDS.EsmList.AddEsmListRow(esmListRow);
                // Execute SetEsm.
                Return = target.SetEsm(esmListDS);
                Assert.AreEqual(true, Return, "Syravex.Video.Data.DataAccess.Esm.SetEsm 2");

                getESMListDS = target.GetEsm(ComputerId1);
                retESMListRow = (Syravex.Video.Data.TypedDataSet.EsmListDS.EsmListRow)getESMListDS.EsmList.Rows[0];
                Assert.AreEqual((short)ComputerId1, retESMListRow.CompId, "Syravex.Video.Data.DataAccess.Esm.GetEsm 2 CompId is not Equal");
                Assert.AreEqual(ComputerId1, retESMListRow.EsmId, "Syravex.Video.Data.DataAccess.Esm.GetEsm 2 EsmID is not Equal");
                Assert.AreEqual(false, retESMListRow.GenerateEventOnInsufficientEsmRetention, "Syravex.Video.Data.DataAccess.Esm.GetEsm 2 GenerateEventOnInsufficientEsmRetention is not Equal");
                Assert.AreEqual(compAddress1, retESMListRow.IpAddr, "Syravex.Video.Data.DataAccess.Esm.EsmId 2 IpAddr is not Equal");

                getESMListDS = target.GetEsmList();
                // Asserting exactly 2 assumes that only the two ESM rows written in this test are
                // visible.
                Assert.AreEqual(2, getESMListDS.EsmList.Count, "GetEsmList didn't return the right count in the list");

                // Do verifications of 2 ESMs
                retESMListRow = (Syravex.Video.Data.TypedDataSet.EsmListDS.EsmListRow)getESMListDS.EsmList.Rows[0];
                Assert.AreEqual((short)ComputerId, retESMListRow.CompId, "Syravex.Video.Data.DataAccess.Esm.GetEsm CompId is not Equal");
                Assert.AreEqual(ComputerId, retESMListRow.EsmId, "Syravex.Video.Data.DataAccess.Esm.EsmId GetEsm is not Equal");
                // The expected value is false because the first computer's flag was changed to
                // false and stored earlier in the test.
                Assert.AreEqual(false, retESMListRow.GenerateEventOnInsufficientEsmRetention, "Syravex.Video.Data.DataAccess.Esm.GetEsm GenerateEventOnInsufficientEsmRetention is not Equal");
                Assert.AreEqual(compAddress, retESMListRow.IpAddr, "Syravex.Video.Data.DataAccess.Esm.EsmId IpAddr is not Equal");

                retESMListRow = (Syravex.Video.Data.TypedDataSet.EsmListDS.EsmListRow)getESMListDS.EsmList.Rows[1];
                Assert.AreEqual((short)ComputerId1, retESMListRow.CompId, "Syravex.Video.Data.DataAccess.Esm.GetEsm 2 CompId is not Equal");
                Assert.AreEqual(ComputerId1, retESMListRow.EsmId, "Syravex.Video.Data.DataAccess.Esm.GetEsm 2 EsmID is not Equal");
                Assert.AreEqual(false, retESMListRow.GenerateEventOnInsufficientEsmRetention, "Syravex.Video.Data.DataAccess.Esm.GetEsm 2 GenerateEventOnInsufficientEsmRetention is not Equal");
                Assert.AreEqual(compAddress1, retESMListRow.IpAddr, "Syravex.Video.Data.DataAccess.Esm.EsmId 2 IpAddr is not Equal");

                // Delete marks the second computer's row as deleted within getESMListDS, so the
                // following SetEsm call receives a deletion in the same dataset as the unchanged
                // first row.
                retESMListRow.Delete();
                // Only SetEsm's return value is checked here; the list is not read again after the
                // deletion.
                Assert.IsTrue(target.SetEsm(getESMListDS));
            }
        }

        /// <summary>
        ///A test for DataAccess/Esm/Esm.cs (SetEsmCoverageList, GetEsmCoverageList) operations
        ///</summary>
        [TestMethod()]
        [Owner("ClientSDK Team")]
        public void EsmCoverageListTest()
        {
            Esm target = new Esm(SecurityToken);

            using (target.BeginTransactionContext())
            {

                // Create Recorders.
                DataHelper DHTarget = new DataHelper(SecurityToken);
                int ComputerId = DHTarget.CreateAndAddRecorder();
                // Add a camera.
                DHTarget.AddCamera(ComputerId);
                // AddSchedule returns a long, which is cast to int for CoverageId below; the
                // assertions apply the same cast, so any truncation affects both sides equally.
                long ScheduleId = new AudioVideo(SecurityToken).AddSchedule("Test Schedule");
                // Create Esm Coverage List.
                Syravex.Video.Data.TypedDataSet.EsmCoverageListDS esmCoverageListDS = new Syravex.Video.Data.TypedDataSet.EsmCoverageListDS();
                Syravex.Video.Data.TypedDataSet.EsmCoverageListDS.EsmCoverageListRow esmCoverageListRow = esmCoverageListDS.EsmCoverageList.NewEsmCoverageListRow();
                Syravex.Video.Data.TypedDataSet.EsmCoverageListDS.EsmCoverageListRow esmCoverageListRow1 = esmCoverageListDS.EsmCoverageList.NewEsmCoverageListRow();
                // Each coverage row pairs a recorder that has a camera with a schedule id.
                esmCoverageListRow.ComputerId = ComputerId;
                esmCoverageListRow.CoverageId = (int)ScheduleId;
                esmCoverageListDS.EsmCoverageList.AddEsmCoverageListRow(esmCoverageListRow);

                // Execute SetEsmCoverageList.
                bool Return = target.SetEsmCoverageList(esmCoverageListDS);
                Assert.AreEqual(true, Return, "Syravex.Video.Data.DataAccess.Esm.SetEsmCoverageList did not return the expected value");

                // Verify that the Get is working right
                // Assertions are made using the added ESM Coverage List as Param and we verify by calling Get.
                Syravex.Video.Data.TypedDataSet.EsmCoverageListDS getEsmCoverageListDS = target.GetEsmCoverageList(ComputerId);
                // As with GetEsm, an empty result throws here instead of producing an assertion
                // message.
                esmCoverageListRow = (Syravex.Video.Data.TypedDataSet.EsmCoverageListDS.EsmCoverageListRow)getEsmCoverageListDS.EsmCoverageList.Rows[0];
                Assert.AreEqual(ComputerId, esmCoverageListRow.ComputerId, "Syravex.Video.Data.DataAccess.Esm.GetEsmCoverageList ComputerId is not equal");
                Assert.AreEqual((int)ScheduleId, esmCoverageListRow.CoverageId, "Syravex.Video.Data.DataAccess.Esm.GetEsmCoverageList CoverageId is not equal");

                // Reusing the fetched dataset means the second SetEsmCoverageList call receives
                // the stored first entry together with the new one.
                esmCoverageListDS = getEsmCoverageListDS;
                // Create Recorders.
                int ComputerId1 = DHTarget.CreateAndAddRecorder();
                // Add a camera.
                DHTarget.AddCamera(ComputerId1);
                long ScheduleId1 = new AudioVideo(SecurityToken).AddSchedule("Test Schedule");

                esmCoverageListRow = esmCoverageListDS.EsmCoverageList.NewEsmCoverageListRow();
                esmCoverageListRow.ComputerId = ComputerId1;
                esmCoverageListRow.CoverageId = (int)ScheduleId1;
                esmCoverageListDS.EsmCoverageList.AddEsmCoverageListRow(esmCoverageListRow);

                // Execute SetEsmCoverageList.
                Return = target.SetEsmCoverageList(esmCoverageListDS);
                Assert.AreEqual(true, Return, "Syravex.Video.Data.DataAccess.Esm.SetEsmCoverageList 2 did not return the expected value");

                getEsmCoverageListDS = target.GetEsmCoverageList(ComputerId1);
                esmCoverageListRow = (Syravex.Video.Data.TypedDataSet.EsmCoverageListDS.EsmCoverageListRow)getEsmCoverageListDS.EsmCoverageList.Rows[0];
                Assert.AreEqual(ComputerId1, esmCoverageListRow.ComputerId, "Syravex.Video.Data.DataAccess.Esm.GetEsmCoverageList ComputerId is not equal");
                Assert.AreEqual((int)ScheduleId1, esmCoverageListRow.CoverageId, "Syravex.Video.Data.DataAccess.Esm.GetEsmCoverageList CoverageId is not equal");

                // The parameterless overload is expected to return every coverage entry, and the
                // count of 2 assumes that only this test's entries are visible.
                getEsmCoverageListDS = target.GetEsmCoverageList();
                Assert.AreEqual(2, getEsmCoverageListDS.EsmCoverageList.Count, "GetEsmCoverageList didn't return the right count in the list");

                // Do verifications of 2 coverage entries
                esmCoverageListRow = (Syravex.Video.Data.TypedDataSet.EsmCoverageListDS.EsmCoverageListRow)getEsmCoverageListDS.EsmCoverageList.Rows[0];
                Assert.AreEqual(ComputerId, esmCoverageListRow.ComputerId, "Syravex.Video.Data.DataAccess.Esm.GetEsmCoverageList ComputerId is not equal");
                Assert.AreEqual((int)ScheduleId, esmCoverageListRow.CoverageId, "Syravex.Video.Data.DataAccess.Esm.GetEsmCoverageList CoverageId is not equal");

                esmCoverageListRow = (Syravex.Video.Data.TypedDataSet.EsmCoverageListDS.EsmCoverageListRow)getEsmCoverageListDS.EsmCoverageList.Rows[1];
                Assert.AreEqual(ComputerId1, esmCoverageListRow.ComputerId, "Syravex.Video.Data.DataAccess.Esm.GetEsmCoverageList ComputerId is not equal");
                Assert.AreEqual((int)ScheduleId1, esmCoverageListRow.CoverageId, "Syravex.Video.Data.DataAccess.Esm.GetEsmCoverageList CoverageId is not equal");

                // This third recorder gets no camera; it is used only as a new ComputerId value
                // for an existing coverage entry.
                int ComputerId2 = DHTarget.CreateAndAddRecorder();
                esmCoverageListRow1 = (Syravex.Video.Data.TypedDataSet.EsmCoverageListDS.EsmCoverageListRow)getEsmCoverageListDS.EsmCoverageList.Rows[1];
                // Reassigning ComputerId on a fetched row marks it Modified, so the next
                // SetEsmCoverageList call applies an update that moves the entry to the new
                // recorder.
                esmCoverageListRow1.ComputerId = ComputerId2;
                Assert.IsTrue(target.SetEsmCoverageList(getEsmCoverageListDS));

                // The same row is then marked deleted, and the dataset is written once more; only
                // the returned value is asserted.
                esmCoverageListRow1.Delete();
                Assert.IsTrue(target.SetEsmCoverageList(getEsmCoverageListDS));
            }
        }
    }
}
