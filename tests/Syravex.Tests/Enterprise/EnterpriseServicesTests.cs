/*
 * Drives enterprise services through test doubles and checks what callers see. A scripted groomer
 * replays a fixed list of work results, so the grooming loop's repeat calls and its partial,
 * completed and error tallies can be counted exactly. The audit manager is called with null and
 * negative arguments while no storage is reachable. A generic extension service is initialized
 * against a remoting site host on a free local port, with the domain's site setting swapped in for
 * the call and restored after it.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Syravex.Stubs.SiteServer;
using Syravex.Video.Internal;
using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.Diagnostics.Auditing;
using Syravex.VideoSolutions.Enterprise.Services;
using Syravex.VideoSolutions.Enterprise.Services.Common;
using Syravex.VideoSolutions.ServiceSDK.ExtensionPlugins.Common;
using Syravex.Vms.ServiceSDK.Common;
using Xunit;

namespace Syravex.Tests.Enterprise
{
    /// <summary>The grooming loop and the audit manager's argument and failure rules.</summary>
    public class EnterpriseServicesTests
    {
        private sealed class ScriptedGroomer : IGroomer
        {
            /// <summary>
            /// The results handed out in turn. A null array makes every call throw instead.
            /// </summary>
            private readonly GroomingWorkResults[] m_results;
            /// <summary>
            /// Counts only the calls that returned a result, because a throwing call leaves before
            /// the increment.
            /// </summary>
            public int Calls;

            public ScriptedGroomer(params GroomingWorkResults[] results)
            {
                m_results = results;
            }

            public NextivaPlugInAttribute PlugInAtt
            {
                get { return new NextivaPlugInAttribute { Id = "id", Name = "scripted" }; }
            }

            public PropertyBag Configuration { get; set; }

            public GroomingWorkResults DoWork()
            {
                if (m_results == null) throw new InvalidOperationException("groomer failure");
                // Past the end of the list the last result repeats: with two results, the third
                // call reads index Math.Min(2, 1) = 1.
                return m_results[Math.Min(Calls++, m_results.Length - 1)];
            }

            public PropertyBag GetDiagnostics()
            {
                return null;
            }
        }

        [Fact]
        public void GroomersInvoker_RecallsGroomersWithWorkLeftUntilDone()
        {
            // A groomer that groomed something (IncompleteWorked) is called again until a batch
            // comes back empty; the other groomers' names for the same results count alike.
            ScriptedGroomer audit = new ScriptedGroomer(GroomingWorkResults.IncompleteWorked, GroomingWorkResults.IncompleteWorked, GroomingWorkResults.Completed);
            // Returns SomethingWasGroomed once, then NothingWasGroomed, so the loop stops after
            // its second call.
            ScriptedGroomer bookmarks = new ScriptedGroomer(GroomingWorkResults.SomethingWasGroomed, GroomingWorkResults.NothingWasGroomed);
            Hashtable groomers = new Hashtable { { "audit", audit }, { "bookmarks", bookmarks } };

            GroomersInvoker invoker = new GroomersInvoker(groomers);

            Assert.True(invoker.RunAllGroomers());
            Assert.Equal(3, audit.Calls);
            Assert.Equal(2, bookmarks.Calls);
            // Three partial come from audit's two IncompleteWorked and bookmarks'
            // SomethingWasGroomed. Two completed come from audit's Completed and bookmarks'
            // NothingWasGroomed. Both names in each pair land in the same tally.
            Assert.Equal(3, invoker.NbPartial);
            Assert.Equal(2, invoker.NbCompleted);
            Assert.Equal(0, invoker.NbError);
        }

        [Fact]
        public void GroomersInvoker_AFailingGroomerFailsTheRunButNotTheOthers()
        {
            // Passing null to the params parameter gives a null array, so this groomer throws on
            // its first call.
            ScriptedGroomer throwing = new ScriptedGroomer(null);
            ScriptedGroomer faulting = new ScriptedGroomer(GroomingWorkResults.ErrorOccurred);
            ScriptedGroomer working = new ScriptedGroomer(GroomingWorkResults.PartialResults, GroomingWorkResults.Completed);
            Hashtable groomers = new Hashtable { { "a", throwing }, { "b", faulting }, { "c", working } };

            GroomersInvoker invoker = new GroomersInvoker(groomers);

            // The exception and the ErrorOccurred result each count as one error and make the run
            // return false. The third groomer is still driven on to Completed.
            Assert.False(invoker.RunAllGroomers());
            Assert.Equal(2, working.Calls);
            Assert.Equal(1, faulting.Calls);
            Assert.Equal(2, invoker.NbError);
        }

        [Fact]
        public void AuditManager_RejectsBadArgumentsButOnlyPublishesStorageFailures()
        {
            Assert.Throws<ArgumentNullException>(() => AuditManager.Audit((string)null));
            Assert.Throws<ArgumentNullException>(() => AuditManager.Audit("user", (string)null));
            Assert.Throws<ArgumentNullException>(() => AuditManager.Audit(null, new Token("u", "h", "a", 1, null, null)));
            Assert.Throws<ArgumentNullException>(() => AuditManager.Audit("message", (Syravex.VideoSolutions.ISecurityToken)null));
            // A negative retention time is refused at the setter itself.
            Assert.Throws<ArgumentException>(() => AuditManager.AuditingRetentionTime = -1);

            // No database is reachable here: the entry cannot be stored, which is only published.
            AuditManager.Audit("Camera 3 renamed");
            AuditManager.Audit("Camera 3 renamed", new Token("operator", "host", "app", 1, null, "SQL Server"));
        }

        /// <summary>A generic extension plug-in that tells the site it is ready from its Initialize.</summary>
        public sealed class ReadyPlugin : GenericExtensionPlugin
        {
            public static bool Told;
            public override NextivaPlugInAttribute PlugInAtt { get { return new NextivaPlugInAttribute { Id = "ReadyPlugin", Type = PlugInType, Name = "ready" }; } }
            /// <summary>
            /// Told is set only after OnPluginEvent returns, so it stays false if raising the event
            /// from Initialize throws.
            /// </summary>
            public override void Initialize() { OnPluginEvent("ready"); Told = true; }
            public override string ProcessCommand(string message) { return message; }
        }

        [Fact]
        public void GenericExtensionService_APluginMayRaiseAnEventFromItsInitialize()
        {
            // Port 0 lets the system choose a free port, which is read back and released for the
            // site host to bind.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            // The domain's site setting is process-wide data, so its previous value is kept for
            // the finally block.
            object siteBefore = AppDomain.CurrentDomain.GetData("site.settings");
            using (new SiteRemotingHost(port, SiteData.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SiteServerData.xml"))))
            using (GenericExtensionService service = new GenericExtensionService { Profile = new Profile { UniqueId = "GenericExtensionService" } })
            {
                AppDomain.CurrentDomain.SetData("site.settings", Site.Create(new[] { new Uri("tcp://127.0.0.1:" + port + "/") }));
                try
                {
                    service.Initialize(new Hashtable());
                }
                finally
                {
                    AppDomain.CurrentDomain.SetData("site.settings", siteBefore);
                    // Drops the service's profile from the process-wide profile manager by its
                    // unique id, so it does not carry over into other tests.
                    Syravex.VideoSolutions.Services.ProfileManager.GetInstance().RemoveProfile(service.Profile.UniqueId);
                }
            }
            // Told is static and nothing here resets it. It is true only if the service's
            // Initialize led to ReadyPlugin.Initialize running past its event.
            Assert.True(ReadyPlugin.Told);
        }
    }
}
