using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Microsoft.Practices.CompositeUI;
using Syravex.Tests.WorkSpaceAndPlayer;
using Syravex.Tests.Shell;
using Syravex.Video.Modules.Export.Services;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.VideoSolutions.Business.Common;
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

    /// <summary>
    /// 004's export manager service on its own, downloading an investigation's attachments from
    /// the investigation managers of their sites.
    /// </summary>
    public class ExportManagerServiceTests
    {
        /// <summary>An interface double that answers each call by <c>answer(member name, arguments)</c>.</summary>
        private class Answering<T> : RealProxy where T : class
        {
            private readonly Func<string, object[], object> m_Answer;

            private Answering(Func<string, object[], object> answer) : base(typeof(T)) { m_Answer = answer; }

            public static T With(Func<string, object[], object> answer) { return (T)new Answering<T>(answer).GetTransparentProxy(); }

            public override IMessage Invoke(IMessage msg)
            {
                IMethodCallMessage call = (IMethodCallMessage)msg;
                return new ReturnMessage(m_Answer(call.MethodName, call.Args), null, 0, call.LogicalCallContext, call);
            }
        }

        /// <summary>A download that ended.</summary>
        private class Finished : EventArgs, ITaskChangedEventArgs
        {
            public Finished(string resourceID, NextivaTaskStatus status) { ResourceID = resourceID; TaskStatus = status; }
            public string ResourceID { get; private set; }
            public NextivaTaskStatus TaskStatus { get; private set; }
        }

        private readonly List<string> m_Started = new List<string>();
        private readonly ExportManagerService m_Service;

        /// <summary>
        /// The service on a root whose sites A and B have investigation managers that note each
        /// download they start; the image "A 1" (site A, ID 1) is downloaded by the task "A 1".
        /// </summary>
        public ExportManagerServiceTests()
        {
            Func<string, IInvestigationManager> managerOf = site => Answering<IInvestigationManager>.With((name, args) =>
            {
                if (name == "StartTask")
                    m_Started.Add(site + " starts " + ((IInvestigationTask)args[0]).ResourceID);
                DataObjectIdentifier file = name == "CreateGetFileTask" ? ((IInvestigationFileAttachment)args[0]).Identifier : null;
                return file == null ? null : Answering<IInvestigationTask>.With((n, a) => file.SiteID + " " + file.ResourceID);
            });
            Dictionary<string, IInvestigationManager> managers = new Dictionary<string, IInvestigationManager> { { "A", managerOf("A") }, { "B", managerOf("B") } };
            WorkItem root = new WorkItem();
            root.Services.Add<IInvestigationManagerService>(Answering<IInvestigationManagerService>.With((name, args) => managers[(string)args[0]]));
            // Each image translates to a file attachment of the image's own site and ID.
            root.Services.Add<IEntityTranslatorService>(Answering<IEntityTranslatorService>.With((name, args) => name != "Translate" ? null
                : Answering<IInvestigationFileAttachment>.With((n, a) => new DataObjectIdentifier(((IReviewInvestigationImageAttachment)args[0]).SiteID, ((IReviewInvestigationImageAttachment)args[0]).ResourceID))));
            m_Service = new ExportManagerService(root);
        }

        /// <summary>The images, each given as its site and ID ("A 1").</summary>
        private static SynchronizedList<ImageInformation> Images(params string[] images)
        {
            SynchronizedList<ImageInformation> list = new SynchronizedList<ImageInformation>();
            foreach (string image in images)
                list.Add(new ImageInformation(Answering<IReviewInvestigationImageAttachment>.With((n, a) => n == "get_SiteID" ? image.Split(' ')[0] : image.Split(' ')[1]), "", image + ".png", image));
            return list;
        }

        [Fact]
        public void EachImageIsDownloadedByTheInvestigationManagerOfItsOwnSite()
        {
            m_Service.GetInvestigationImageAttachmentData(Images("A 1", "B 2"));
            m_Service.StartExportingImagesAndFiles();
            m_Service.OnExportFileLoadCompleted(this, new Finished("A 1", NextivaTaskStatus.Succeeded));

            Assert.Equal(new[] { "A starts A 1", "B starts B 2" }, m_Started);
        }

        [Fact]
        public void AfterAFailedDownloadTheNextExportStartsItsOwnImagesNotTheRestOfTheFailedOne()
        {
            m_Service.GetInvestigationImageAttachmentData(Images("A 1", "A 2"));
            m_Service.StartExportingImagesAndFiles();
            m_Service.OnExportFileLoadCompleted(this, new Finished("A 1", NextivaTaskStatus.Failed));

            m_Service.GetInvestigationImageAttachmentData(Images("A 3"));
            m_Service.StartExportingImagesAndFiles();

            Assert.Equal(new[] { "A starts A 1", "A starts A 3" }, m_Started);
        }
    }
}
