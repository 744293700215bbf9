using System;
using System.IO;
using System.Linq;
using Syravex.Tests.Shell;
using Xunit;

namespace Syravex.Tests.Modules_007_018
{
    /// <summary>
    /// A workspace saved with its tiles is loaded from Manage Workspaces after the client's restart.
    /// </summary>
    public class ManageWorkspacesLoadTests
    {
        [Fact]
        public void SavedWorkspaceIsLoadedFromManageWorkspacesAfterARestart()
        {
            string files = Path.Combine(Path.GetTempPath(), "syravex-files-" + Guid.NewGuid().ToString("N"));
            try
            {
                using (RunningShell<PlayerSession> first = RunningShell<PlayerSession>.WithFiles(files))
                {
                    PlayerSession shell = first.Session;
                    shell.ShowAllCameras();
                    PlayerTilesTests.Until(() => shell.List().Contains("Parking"));
                    shell.DropOnCell("Entrance", 0, 0);
                    shell.DropOnCell("Parking", 1, 1);
                    PlayerTilesTests.Eventually(shell.Tiles, "0,0 Entrance Live Play", "1,1 Parking Live Play");
                    shell.ClickMenu(false, "WorkSpacesMenuHeader", "Save workspace");
                    shell.Dialog();
                    shell.Enter("Lobby 3x3");
                    shell.Press("Save");
                    Assert.True(shell.DialogClosed());
                }

                using (RunningShell<PlayerSession> second = RunningShell<PlayerSession>.WithFiles(files))
                {
                    PlayerSession shell = second.Session;
                    shell.ClickMenu(false, "WorkSpacesMenuHeader", "Manage Workspaces");
                    Assert.Equal(new[] { "Lobby 3x3" }, shell.Dialog());
                    shell.Enter("Lobby 3x3");
                    shell.Press("Load");

                    Assert.True(shell.DialogClosed());
                    Assert.Equal(new[] { "0,0 Entrance Live Play", "1,1 Parking Live Play" },
                        PlayerTilesTests.Eventually(shell.Tiles, "0,0 Entrance Live Play", "1,1 Parking Live Play"));
                }
            }
            finally
            {
                if (Directory.Exists(files))
                    Directory.Delete(files, true);
            }
        }
    }
}
