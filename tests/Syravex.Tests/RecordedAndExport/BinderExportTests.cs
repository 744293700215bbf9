/*
 * Exports an investigation binder end to end in the running client and checks what lands on disk.
 * BinderExportSession adds one step to the investigation session: pressing Burn binder posts the
 * export module's ExportBinder command to the shell's UI thread. The test first builds the state
 * the export needs: a recorded clip playing, a new investigation holding that clip and a text
 * attachment, and the save confirmed on the site. It then burns the binder, starts the pending
 * exports into a temporary folder, and checks the written report, clip and attachment.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Syravex.Tests.WorkSpaceAndPlayer;
using Syravex.Tests.InvestigationManagement;
using Syravex.Tests.Shell;
using Syravex.Video.Modules.Export;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Xunit;

namespace Syravex.Tests.RecordedAndExport
{
    /// <summary>
    /// The investigation pane (026) with 004's Burn binder: the open investigation exported
    /// through the pending exports and the export queue.
    /// </summary>
    public class BinderExportSession : InvestigationSession
    {
        /// <summary>Presses Burn binder (004's button on the investigation binder tool bar).</summary>
        public void BurnBinder()
        {
            // BeginInvoke queues the command on the shell's UI thread and returns at once, so
            // callers must wait for its effects, as the test does on the pending exports.
            Shell.BeginInvoke((MethodInvoker)delegate
            {
                // Single() needs exactly one ControlledWorkItem<ExportModuleController> among the
                // root work items; zero or several would throw on the UI thread rather than in the
                // test.
                Root.WorkItems.Select(w => w.Value).OfType<ControlledWorkItem<ExportModuleController>>().Single().Commands["ExportBinder"].Execute();
            });
        }
    }

    /// <summary>
    /// An investigation (026) exported through 004's Burn binder, on the site stand-in.
    /// </summary>
    public class BinderExportTests
    {
        [Fact]
        public void AnInvestigationBinderIsExportedThroughThePendingExportsToItsFolder()
        {
            // The Guid in "N" form gives 32 hex digits with no hyphens, so each run gets its own
            // folder and log file under the temp path.
            string folder = Path.Combine(Path.GetTempPath(), "syravex-binder-" + Guid.NewGuid().ToString("N"));
            string file = Path.Combine(Path.GetTempPath(), "syravex-gate-log-" + Guid.NewGuid().ToString("N") + ".txt");
            Directory.CreateDirectory(folder);
            // This exact text is compared with the exported .txt file at the end, which shows the
            // attachment is copied unchanged.
            File.WriteAllText(file, "22:40 van at the gate");
            try
            {
                using (RunningShell<BinderExportSession> shell = new RunningShell<BinderExportSession>())
                {
                    BinderExportSession client = shell.Session;
                    client.RecordedMode();
                    client.DisplayRecorded("101");
                    client.QueryRange(new DateTime(2024, 3, 1, 9, 0, 0), null, 10);
                    client.Press("OK");
                    // Camera 101 plays in tile 0,0 as Entrance; the clip added to the
                    // investigation later is listed under that name and start time.
                    PlayerTilesTests.Eventually(client.Tiles, "0,0 Entrance Recorded Play");
                    Assert.True(client.ShowInvestigations());
                    // The test requires NewInvestigation to return null before it goes on.
                    Assert.Null(client.NewInvestigation("Gate van", "Van seen at the gate"));
                    // Current() is wrapped in a one-item array so that it can be awaited through
                    // the same Eventually helper as the list results.
                    Assert.Equal("Gate van", PlayerTilesTests.Eventually(() => new[] { client.Current() }, "Gate van").Single());
                    client.AddOpenClips();
                    client.AddFileAttachment(file, "Gate log", "Written by the guard");
                    client.Save("Gate log added");
                    // The site copy must show the attachment with its description and both saves:
                    // the automatic creation entry and the one from Save.
                    PlayerTilesTests.Eventually(() => client.OnSite("Gate van"), "Gate log: Written by the guard", "saved: Investigation Created", "saved: Gate log added");

                    // The binder can be exported once the client's investigation holds its attachment.
                    Assert.Equal(new[] { "Entrance - 03/01/2024 09:00:00", "Gate log" }, PlayerTilesTests.Eventually(client.Listed, "Entrance - 03/01/2024 09:00:00", "Gate log"));

                    // This must come after the listing check above, or the binder could be burned
                    // before the attachment is part of it.
                    client.BurnBinder();
                    // Each pending export row is split on '|'; its fifth field (index 4), trimmed,
                    // must read "investigation" for the one queued binder.
                    Assert.Equal(new[] { "investigation" }, PlayerTilesTests.Eventually(() => client.PendingExports().Select(r => r.Split('|')[4].Trim()).ToArray(), "investigation"));
                    client.StartPendingExports(folder);

                    // The report, the clip and the attachment's file are written, and the export leaves the pending list and the export queue.
                    Assert.Equal(new[] { ".avi", ".html", ".txt" }, PlayerTilesTests.Eventually(() => Directory.GetFiles(folder).Select(Path.GetExtension).OrderBy(e => e).ToArray(), ".avi", ".html", ".txt"));
                    // Eventually is given no expected values here, so the queue has to become
                    // empty.
                    Assert.Empty(PlayerTilesTests.Eventually(client.ExportQueue));
                    // Read once and not awaited, because the export queue has already drained at
                    // this point.
                    Assert.Empty(client.PendingExports());
                    string report = File.ReadAllText(Directory.GetFiles(folder, "*.html").Single());
                    Assert.Contains("Gate van", report);
                    Assert.Contains("Written by the guard", report);
                    // The report links to the clip by its bare file name, so the link resolves
                    // relative to the export folder.
                    Assert.Contains("<a href=\"" + Path.GetFileName(Directory.GetFiles(folder, "*.avi").Single()) + "\">", report);
                    Assert.Equal("22:40 van at the gate", File.ReadAllText(Directory.GetFiles(folder, "*.txt").Single()));
                }
            }
            finally
            {
                // This runs even when an assertion fails; the recursive delete also removes the
                // exported files.
                Directory.Delete(folder, true);
                File.Delete(file);
            }
        }
    }
}
