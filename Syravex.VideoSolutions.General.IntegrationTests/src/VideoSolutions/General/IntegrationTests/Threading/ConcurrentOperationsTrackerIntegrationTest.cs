/*
 * Exercises ConcurrentOperationsTracker by starting an operation and disposing the returned
 * object, by hitting a tracker built with a limit argument of 1, and by calling
 * WaitAndBlockFurtherOperations. Each test builds its own tracker, so the tests share no state.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Microsoft.VisualStudio.TestTools.UnitTesting;

using Syravex.VideoSolutions.General.Threading;
using Syravex.VideoSolutions.General.Exceptions;


namespace Syravex.VideoSolutions.General.IntegrationTests.Threading
{
    /// <summary>
    ///This is a integration test class for ConcurrentOperationsTracker
    ///</summary>
    [TestClass()]
    public class ConcurrentOperationsTrackerIntegrationTest
    {
        /// <summary>
        ///A test for StartOperation
        ///</summary>
        [TestMethod()]
        [Owner("owner@company.example")]
        public void StartOperation()
        {
            ConcurrentOperationsTracker target = new ConcurrentOperationsTracker();
            target.StartOperation().Dispose();
        }

        /// <summary>
        ///A test for StartOperation
        ///Exceeds the maximum number of concurrent operations
        ///</summary>
        [TestMethod()]
        [Owner("owner@company.example")]
        [ExpectedException(typeof(ServerBusyException))]
        public void StartOperation_ExceedsMaxOperation_Throws()
        {
            // With a limit argument of 1, the first StartOperation result is never disposed, so
            // the second call is expected to throw ServerBusyException.
            ConcurrentOperationsTracker target = new ConcurrentOperationsTracker(1);
            try
            {
                target.StartOperation();
            }
            catch (Exception ex)
            {
                // A ServerBusyException from the first call would otherwise satisfy
                // ExpectedException and hide a broken setup; Assert.Fail raises a different
                // exception, so the test fails instead.
                Assert.Fail("Test preparation failed due to ex={0}", ex);
            }
            target.StartOperation();
        }

        /// <summary>
        ///A test for StartOperation
        ///</summary>
        [TestMethod()]
        [Owner("owner@company.example")]
        public void StartOperation_withUsing()
        {
            // The using block disposes the started operation even if the body throws.
            using (new ConcurrentOperationsTracker().StartOperation())
            {
                Console.WriteLine("operation in progress");
            }
        }

        /// <summary>
        ///A test for WaitAndBlockFurtherOperations
        ///</summary>
        [TestMethod()]
        [Owner("owner@company.example")]
        public void WaitAndBlockFurtherOperations()
        {
            ConcurrentOperationsTracker target = new ConcurrentOperationsTracker();
            // No operation has been started on this tracker when the call is made, and the
            // returned object is disposed at once.
            target.WaitAndBlockFurtherOperations(new InvalidOperationException("Operations not allowed anymore")).Dispose();
        }

        
    }
}
