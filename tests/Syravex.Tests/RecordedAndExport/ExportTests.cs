using System;
using System.IO;
using System.Linq;
using Syravex.Tests.WorkSpaceAndPlayer;
using Syravex.Tests.Shell;
using Xunit;

namespace Syravex.Tests.RecordedAndExport
{
    /// <summary>
    /// Exports (004) in the running client, on the site stand-in's export service: a recorded
    /// clip added to the pending exports, started from there, listed in the export queue while it
    /// runs and written to the export folder.
    /// </summary>
    public class ExportTests
    {
        [Fact]
        public void ARecordedClipGoesThroughThePendingExportsAndTheExportQueueToAFile()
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

                    // The export runs in the export queue (its file named after the camera) until the site's file is saved.
                    Assert.Equal(new[] { true }, PlayerTilesTests.Eventually(() => client.ExportQueue().Select(r => r.Split('|')[3].Trim().StartsWith("Export__Parking_")).ToArray(), true));
                    Assert.Empty(PlayerTilesTests.Eventually(client.ExportQueue));
                    Assert.Empty(client.PendingExports());
                    string file = Assert.Single(Directory.GetFiles(folder, "Export__Parking_*.avi"));
                    Assert.Equal("RIFF", System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(file), 0, 4));
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
