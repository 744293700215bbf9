using System;
using System.Diagnostics;
using System.Threading;

using Microsoft.VisualStudio.TestTools.UnitTesting;



using System.Diagnostics.CodeAnalysis;


namespace Syravex.Diagnostics.IntegrationTests
{
    /// <summary>
    ///This is a Integration test class for ProcessExitWatcher and is intended
    ///to contain only Integration Tests.
    ///</summary>
    [TestClass()]
    public class ProcessExitWatcherIntegrationTest
    {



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
        ///A test for the ProcessStopped event
        ///Opens a process (notepad), create a ProcessExitWatcher, close notepad and wait for the ProcessExit event 
        ///</summary>
        [TestMethod()]
        [Owner("owner@company.example")]
        public void TestProcessStopped_EventReceived()
        {
            ManualResetEvent eventHandlerCalledEvent = new ManualResetEvent(false);
            ManualResetEvent processKilledEvent = new ManualResetEvent(false);
            try
            {
                // The handler and KillProcess run on other threads and read these events back from
                // the test context by key. Add throws if a key already exists.
                this.testContextInstance.Properties.Add("EventHandlerCalledEvent", eventHandlerCalledEvent);
                this.testContextInstance.Properties.Add("ProcessKilledEvent", processKilledEvent);

                // start a process
                using (Process p = new Process())
                {
                    // start notepad
                    p.StartInfo.FileName = "notepad.exe";
                    p.Start();
                    // Waits up to 10 seconds for notepad to be ready, so the watcher is created on
                    // a running process.
                    Assert.IsTrue(p.WaitForInputIdle(10000));
                    // create the watcher
                    ProcessExitWatcher processExitWatcher = new ProcessExitWatcher(p.Id);
                    processExitWatcher.ProcessStopped += _pw_ProcessStateChanged;
                    // wait for event (60 seconds)
                    ThreadPool.QueueUserWorkItem(KillProcess, (object)p);
                    processKilledEvent.WaitOne();
                    // Once the process is killed, the watcher has up to 60 seconds to raise
                    // ProcessStopped.
                    Assert.IsTrue(eventHandlerCalledEvent.WaitOne(TimeSpan.FromSeconds(60), false));
                }
            }
            finally
            {
                eventHandlerCalledEvent.Close();
            }
        }


        /// <summary>
        ///A test for Dispose
        ///Opens a process, create a ProcessExitWatcher, dispose the ProcessExitWatcher, close notepad and verify that no event is received
        ///</summary>
        [TestMethod()]
        [Owner("owner@company.example")]
        public void TestDispose_ProcessStoppedEventNotReceived()
        {
            ManualResetEvent eventHandlerCalledEvent = new ManualResetEvent(false);
            try
            {
                this.testContextInstance.Properties.Add("EventHandlerCalledEvent", eventHandlerCalledEvent);

                // start a process
                using (Process p = new Process())
                {
                    // start notepad
                    p.StartInfo.FileName = "notepad.exe";
                    p.Start();
                    Assert.IsTrue(p.WaitForInputIdle(10000));
                    // create the watcher
                    IProcessExitWatcher target = new ProcessExitWatcher(p.Id);
                    // The first 500 ms wait must see no event while notepad is still running.
                    // Disposal then comes before the kill, so no event may follow.
                    target.ProcessStopped += _pw_ProcessStateChanged;
                    // make sure the timer rolled once
                    Assert.IsFalse(eventHandlerCalledEvent.WaitOne(TimeSpan.FromMilliseconds(500), false));
                    // dispose
                    ((IDisposable)target).Dispose();
                    // kill notepad
                    KillProcess(p);
                    // verify that no event is received
                    Assert.IsFalse(eventHandlerCalledEvent.WaitOne(TimeSpan.FromMilliseconds(500), false));
                }
            }
            finally
            {
                eventHandlerCalledEvent.Close();
            }
        }

        private void KillProcess(object state)
        {
            ManualResetEvent processKilledEvent = null;
            try
            {
                processKilledEvent = this.testContextInstance.Properties["ProcessKilledEvent"] as ManualResetEvent;
                Process p = state as Process;
                // The state arrives as object. Any value that is not a Process skips the kill, but
                // the event is still signaled.
                if (p != null)
                {
                    p.Kill();
                }
            }
            catch (Exception) {}
            finally
            {
                if (processKilledEvent != null)
                {
                    processKilledEvent.Set();
                }
            }
        }


        /// <summary>
        /// Signals the manual reset event stored in the test context
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _pw_ProcessStateChanged(object sender, EventArgs e)
        {
            // If the context holds no event under this key, the handler does nothing.
            ManualResetEvent eventHandlerCalledEvent = this.testContextInstance.Properties["EventHandlerCalledEvent"] as ManualResetEvent;
            if (eventHandlerCalledEvent != null)
            {
                eventHandlerCalledEvent.Set();
            }
        }
    }
}
