using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.EventBroker;
using SolteLin.Burner;
using Syravex.Video.Modules.DiscWriter.Entities;
using Syravex.Video.Modules.DiscWriter.Services;
using Syravex.Tests.WorkSpaceAndPlayer;
using Syravex.Tests.RecordedAndExport;
using Syravex.Tests.Shell;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Xunit;

namespace Syravex.Tests.DiscWriter
{
    /// <summary>
    /// Writing to disc in the running client: 004's export dialogs ask 022's disc writer for a
    /// recorder, which asks 020's burning engine; this machine has none.
    /// </summary>
    public class DiscWriterTests
    {
        [Fact]
        public void TheExportToDiscFindsNoRecorderOffersTheFolderAndRefusesADrive()
        {
            // The user's preference: exports go to the disc by default (the program's settings file).
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Syravex.Video.Shell.exe.config");
            string settings = File.ReadAllText(file);
            File.WriteAllText(file, settings.Replace("<appSettings>", "<appSettings><add key=\"DefaultCDExportPath\" value=\"True\" />"));
            try
            {
                using (RunningShell<DiscSession> shell = new RunningShell<DiscSession>())
                {
                    DiscSession client = shell.Session;
                    client.RecordedMode();
                    client.DisplayRecorded("102");
                    client.QueryRange(new DateTime(2024, 3, 1, 8, 10, 0), null, 10);
                    client.Press("OK");
                    PlayerTilesTests.Eventually(client.Tiles, "0,0 Parking Recorded Play");
                    client.ExportTile("Parking", new DateTime(2024, 3, 1, 8, 10, 0), new DateTime(2024, 3, 1, 8, 12, 0));
                    PlayerTilesTests.Eventually(() => client.PendingExports().Select(r => r.Split('|')[4].Trim()).ToArray(), "video");

                    // No recorder is found, so the dialog offers the export folder, not a drive.
                    string folder = client.OpenPendingExports();
                    client.Press("Cancel");
                    Assert.True(client.DialogClosed());
                    Assert.EndsWith("\\Review\\ExportedMedia\\", folder);

                    // A drive given anyway is no recorder and not ready (the checks behind "Device D:
                    // doesn't support burning" and "Please insert a new writable media into device D:").
                    Assert.Equal(new[] { false, false }, client.DriveChecks("D:\\"));

                    // A write to that drive anyway is reported as failed, not left waiting.
                    string burned = Path.Combine(Path.GetTempPath(), "syravex-burn-" + Guid.NewGuid().ToString("N") + ".txt");
                    File.WriteAllText(burned, "to burn");
                    Assert.Equal("Failed", PlayerTilesTests.Eventually(() => client.WriteDisc("D:\\", burned), "Failed").Single());
                    File.Delete(burned);
                }
            }
            finally
            {
                File.WriteAllText(file, settings);
            }
        }
    }

    /// <summary>
    /// The disc writer's layout and count of a task's files, on plain files (no recorder needed).
    /// </summary>
    public class DiscWriterLayoutTests : IDisposable
    {
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "discwriter-" + Guid.NewGuid().ToString("N"));
        private readonly DiscWriterManagerService m_writer = new DiscWriterManagerService();

        public DiscWriterLayoutTests()
        {
            Directory.CreateDirectory(Path.Combine(m_dir, "sub"));
        }

        public void Dispose()
        {
            Directory.Delete(m_dir, true);
        }

        private string NewFile(string name, int length)
        {
            string path = Path.Combine(m_dir, name);
            File.WriteAllBytes(path, new byte[length]);
            return path;
        }

        [Fact]
        public void ASubfolderThatPartlyFitsIsLaidOutWithTheFilesRecordedAsHandled()
        {
            NewFile(Path.Combine("sub", "a.mp4"), 1000);
            NewFile(Path.Combine("sub", "b.mp4"), 1000);
            DiscWriterTask task = new DiscWriterTask(new[] { new DiscWriterFile(m_dir, "\\", ExportFileType.CodecFile) }, "D:\\", DiscWriteOptions.BackupOnly);
            DataFile root = new DataFile { IsDirectory = true, FilePath = "\\", LongFilename = "\\" };

            typeof(DiscWriterManagerService).GetMethod("ConfigureFileLayout", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(m_writer, new object[] { task, root, task.FileLocations[0], new Dictionary<string, DataFile>(), 1500UL });

            // One file fits; the handled one, deleted after the burn, is in the image.
            string handled = Assert.Single(task.HandeledDataFiles);
            DataFile folder = Assert.Single(root.Children);
            Assert.Equal("sub", folder.LongFilename);
            Assert.Equal(handled, Assert.Single(folder.Children).FilePath);
        }

        [Fact]
        public void DataFilesLaidOutWithOtherFilesAreRecordedAsHandled()
        {
            string data = NewFile(Path.Combine("sub", "a.mp4"), 10);
            Directory.CreateDirectory(Path.Combine(m_dir, "codecs"));
            string codec = NewFile(Path.Combine("codecs", "b.dll"), 10);
            DiscWriterTask task = new DiscWriterTask(new[] { new DiscWriterFile(Path.Combine(m_dir, "sub"), "\\", ExportFileType.DataFile),
                new DiscWriterFile(Path.Combine(m_dir, "codecs"), "\\", ExportFileType.CodecFile) }, "D:\\", DiscWriteOptions.BackupOnly);

            typeof(DiscWriterManagerService).GetMethod("SetImageLayout", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(m_writer, new object[] { task, new DataDisc(), ExportFileType.DataFile, 1000000UL });

            // Both are burned, so both are deleted after the burn and no data file is left to write again.
            Assert.Equal(new[] { data, codec }, task.HandeledDataFiles);
        }

        [Fact]
        public void ATaskOfOneFileCountsThatFileToBurn()
        {
            string file = NewFile("a.mp4", 10);
            Assert.Equal(1, m_writer.GetDataFilesCount(new DiscWriterTask(new[] { new DiscWriterFile(file, "\\a.mp4") }, "D:\\", DiscWriteOptions.BackupOnly)));
        }
    }

    /// <summary>The recorded session with the pending exports' dialog and the disc writer's checks.</summary>
    public class DiscSession : RecordedSession
    {
        /// <summary>Starts the pending exports (Start all) and gives the folder the dialog offers.</summary>
        public string OpenPendingExports()
        {
            Shell.BeginInvoke((MethodInvoker)delegate
            {
                Root.EventTopics["StartAllPendingExports"].Fire(this, EventArgs.Empty, Root, PublicationScope.Global);
            });
            Dialog();
            return OnUI(() => Controls(Application.OpenForms.Cast<Form>().Last(f => f != Shell && f.Visible && f.Modal))
                .Single(c => c.Name == "textBoxExportFolderPending").Text);
        }

        private readonly List<string> m_Written = new List<string>();

        /// <summary>Writes the file to the drive once and gives the statuses the disc writer has reported for it.</summary>
        public string[] WriteDisc(string drive, string file)
        {
            if (m_WriteTask == null)
            {
                Root.EventTopics["DiscWriteStatusChanged"].AddSubscription(this, "OnDiscWriteStatusChanged", Root, ThreadOption.Publisher);
                IDiscWriterManagerService writer = Root.Services.Get<IDiscWriterManagerService>();
                m_WriteTask = writer.CreateDiscWriterTask(new[] { new DiscWriterFile(file, "\\" + Path.GetFileName(file)) }, drive, DiscWriteOptions.None);
                writer.WriteDisc(m_WriteTask);
            }
            lock (m_Written)
                return m_Written.ToArray();
        }

        private IDiscWriterTask m_WriteTask;

        public void OnDiscWriteStatusChanged(object sender, EventArgs<IReviewDiscWriteTaskChangedEventArgs> e)
        {
            if (e.Data.Task == m_WriteTask)
                lock (m_Written)
                    m_Written.Add(e.Data.TaskStatus.ToString());
        }

        /// <summary>The disc writer's answers for the drive: valid (a recorder), ready (writable media in it).</summary>
        public bool[] DriveChecks(string drive)
        {
            IDiscWriterManagerService writer = Root.Services.Get<IDiscWriterManagerService>();
            return new[] { writer.CheckValidityOfDevice(drive), writer.CheckReadinessOfDevice(drive) };
        }
    }
}
