using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Syravex.Tests.WorkSpaceAndPlayer;
using Syravex.Tests.Shell;
using Xunit;

namespace Syravex.Tests.ClientModules
{
    /// <summary>
    /// The ImageToolKit module (003) in the running client: the selected tile's frame opened in
    /// the image editor (the stand-in in Lib\ beside the program).
    /// </summary>
    public class ImageToolKitTests
    {
        /// <summary>The running processes whose command line holds <paramref name="text"/>, by id.</summary>
        private static int[] ProcessesRunning(string text)
        {
            return Directory.GetDirectories("/proc").Select(Path.GetFileName).Where(d => d.All(char.IsDigit)).Where(d =>
            {
                try
                {
                    return File.ReadAllText("/proc/" + d + "/cmdline").Contains(text);
                }
                catch (IOException)
                {
                    return false;
                }
            }).Select(int.Parse).ToArray();
        }

        [Fact]
        public void TheImageToolkitButtonOpensTheSelectedTilesFrameInTheEditor()
        {
            using (RunningShell<PlayerSession> shell = new RunningShell<PlayerSession>())
            {
                PlayerSession client = shell.Session;
                client.ShowAllCameras();
                PlayerTilesTests.Until(() => client.List().Contains("Parking"));
                client.DoubleClickInList("Parking");
                client.DoubleClickInList("Entrance");
                PlayerTilesTests.Eventually(client.Tiles, "0,0 Parking Live Play", "1,0 Entrance Live Play");
                client.SelectTile("Entrance");
                PlayerTilesTests.Until(() => client.VideoLoaded("Entrance"));
                string settings = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "temp0.ini");
                File.Delete(settings);
                int[] before = ProcessesRunning("ImageToolKit_en.exe");

                client.ClickTopBarButton("ImageToolkit");

                // The frame and its settings are written, and the editor is started with them and keeps running (no error is told).
                int[] editors = null;
                if (!PlayerTilesTests.Until(() => (editors = ProcessesRunning("ImageToolKit_en.exe").Except(before).ToArray()).Length == 1))
                {
                    // What the client told instead (its message box is closed, so that the shell can end).
                    string[] told = client.Dialog();
                    client.Press("OK");
                    Assert.Equal(new string[0], told);
                }
                try
                {
                    Assert.Contains("CameraName=Entrance", File.ReadAllLines(settings));
                    Assert.Contains("temp0.ini", File.ReadAllText("/proc/" + editors[0] + "/cmdline"));
                    Assert.True(client.DialogClosed());
                    Assert.False(Process.GetProcessById(editors[0]).WaitForExit(5000));
                }
                finally
                {
                    Process.GetProcessById(editors[0]).Kill();
                }
            }
        }
    }
}
