using System;
using System.IO;
using System.Linq;
using Syravex.Tests.Modules_007_018;
using Syravex.Tests.Shell;
using Xunit;

namespace Syravex.Tests.Modules_032_004
{
    /// <summary>
    /// Exports (004) in the running client, on the site stand-in's export service: a recorded
    /// clip added to the pending exports and started from there.
    /// </summary>
    public class ExportTests
    {
        [Fact]
        public void ARecordedClipIsListedInThePendingExportsAndPassesTheExportChecks()
        {
            string folder = Path.Combine(Path.GetTempPath(), "syravex-export-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                using (RunningShell<RecordedSession> shell = new RunningShell<RecordedSession>())
                {
                    RecordedSession client = shell.Session;
                    client.RecordedMode();
                    client.DisplayRecorded("102");
                    client.QueryRange(new DateTime(2024, 3, 1, 8, 10, 0), null, 10);
                    client.Press("OK");
                    Assert.Equal(new[] { "0,0 Parking Recorded Play" }, PlayerTilesTests.Eventually(client.Tiles, "0,0 Parking Recorded Play"));

                    client.ExportTile("Parking", new DateTime(2024, 3, 1, 8, 10, 0), new DateTime(2024, 3, 1, 8, 12, 0));
                    Assert.Single(PlayerTilesTests.Eventually(() => client.PendingExports().Select(r => r.Split('|')[4].Trim()).ToArray(), "video"));
                    client.StartPendingExports(folder);

                    // The exports are checked (the range is on the site, the folder a folder) and the dialog closes.
                    Assert.True(client.DialogClosed());
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
