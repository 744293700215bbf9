using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Syravex.Stubs.SiteServer;
using Syravex.VideoSolutions.Business.Client;
using Syravex.VideoSolutions.Business.Client.Managers;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business.Common.Exceptions;
using Xunit;

namespace Syravex.Tests.BusinessClient
{
    /// <summary>
    /// The managers the client modules get from the login site by GetObject, against the site
    /// stand-in.
    /// </summary>
    public class ManagersTests : IDisposable
    {
        /// <summary>
        /// These are the keys GetObject maps to the managers; an ID it does not know gives null.
        /// </summary>
        private const string CameraManagerID = "730FFF56-0FD7-4AA1-BAC4-32C58E599DDE";
        private const string MonitorManagerID = "C4752D2F-BCE9-4994-963F-4ECDD3C5B809";
        private const string TourManagerID = "F6510A57-F556-40ba-91E1-BA39D6C7E5EA";
        private const string IntelliStreamManagerID = "BE5E54EA-8D6F-4E30-A6F3-38E8AE84682E";
        private const string PrivilegeManagerID = "EE366B43-3A08-47d9-84C1-4A6786F951F9";
        private const string OutputRelayManagerID = "EAC3113F-A401-42b9-8989-9FF61DF30BC9";
        private const string ContentManagerID = "56B6D1A7-782F-442e-BD21-B0DE81FFF89F";
        private const string InvestigationManagerID = "6DBDC3EF-DD53-4e50-B5D7-7DA310396CE3";

        private readonly string m_Endpoint;
        private readonly SiteServerHost m_Server;
        private readonly NextivaSite m_Site;

        public ManagersTests()
        {
            // Binding to port 0 lets the system pick a free port, which is read and then released
            // for the host to take.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            m_Endpoint = "net.tcp://127.0.0.1:" + port + "/";
            m_Server = new SiteServerHost(m_Endpoint, SiteData.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SiteServerData.xml")));
            m_Site = NextivaSystem.Login(m_Endpoint, "operator", "operator");
        }

        public void Dispose()
        {
            NextivaSystem.Logout();
            m_Server.Dispose();
        }

        [Fact]
        public void CameraManagerFiltersFindsAndSavesCameras()
        {
            ICameraManager cameras = (ICameraManager)m_Site.GetObject(CameraManagerID);
            // GetObject hands back the same manager object on every call for one ID.
            Assert.Same(cameras, m_Site.GetObject(CameraManagerID));

            ICameraFilter filter = cameras.NewCameraFilter();
            // The lower-case "p" still matches "Parking", so StartsWith ignores case here.
            filter.AddCameraNameToFiltering("p", FilterStringSearchType.StartsWith);
            Assert.Equal(new[] { "Parking" }, cameras.GetCameras(filter).Cast<ICamera>().Select(c => c.Name));

            // The camera with IntelliStream number 3 is the one later looked up as "Loading Dock",
            // with resource ID "103"; it is renamed below.
            ICamera dock = cameras.GetCameraByIntelliStreamNumber(3);
            Assert.Equal("103", dock.ResourceID);
            Assert.Equal(new[] { "All Cameras", "Outside" }, dock.CameraGroups.Cast<ICameraGroup>().Select(g => g.Name));
            byte[] still = ((StillImage)cameras.GetLatestStillImage(dock, ImageFormat.Jpeg)).Bytes;
            // A JPEG still begins with the SOI marker FF D8.
            Assert.Equal(new byte[] { 0xFF, 0xD8 }, still.Take(2));

            CameraChangedEventArgs changed = null;
            cameras.CameraChanged += (s, e) => changed = e;
            dock.Name = "Dock";
            cameras.Save(dock);
            // Save raises CameraChanged with the very object that was saved.
            Assert.Same(dock, changed.Camera);
            Assert.Equal("103", cameras.GetCameraByName("Dock").ResourceID);
            // The old name no longer finds the camera, so lookups through the manager see the
            // rename.
            Assert.Null(cameras.GetCameraByName("Loading Dock"));
        }

        [Fact]
        public void PtzPresetGoToReachesTheServerAndAnotherUsersLockRefusesCommands()
        {
            ICameraManager cameras = (ICameraManager)m_Site.GetObject(CameraManagerID);
            IPtzManager ptz = cameras.GetPtzManager(cameras.GetCameraByName("Parking"));

            Assert.Equal(new[] { "Gate", "Lot" }, ptz.Presets.GetAllPresets().Cast<IPreset>().Select(p => p.Name));
            ptz.Presets.GoToPreset(ptz.Presets.GetPresetByName("Lot"));
            IPtzPosition position = ptz.Commands.GetPosition();
            // The literals make a double array, compared with Pan, Tilt and Zoom after moving to
            // "Lot".
            Assert.Equal(new[] { 120, -20, 2.5 }, new[] { position.Pan, position.Tilt, position.Zoom });
            // Only presets the camera has are accepted; number 9 is not among them and is refused
            // with InvalidPresetForPtzController.
            ClientSDKException missing = Assert.Throws<ClientSDKException>(() => ptz.Presets.GoToPresetNumber(9));
            Assert.Equal(ClientSDKErrors.InvalidPresetForPtzController, missing.HResult);

            IPtzStatus raised = null;
            cameras.PtzStatusChanged += (s, e) => raised = e.Status;
            // Locking raises PtzStatusChanged naming the locking user, with the same priority
            // level 5 that the privilege manager reports for "operator".
            ptz.LockPtz();
            Assert.Equal("operator", raised.CurrentMember.Login);
            Assert.Equal(5, raised.CurrentUserPriority);

            using (NextivaSite other = new NextivaSite(m_Endpoint))
            {
                other.Login("guard", "guard");
                ICameraManager otherCameras = (ICameraManager)other.GetObject(CameraManagerID);
                IPtzManager otherPtz = otherCameras.GetPtzManager(otherCameras.GetCameraByName("Parking"));
                // A separate site logged in as "guard" sees the camera as locked and has its
                // command refused.
                Assert.True(otherPtz.GetStatus().IsLocked);
                ClientSDKException denied = Assert.Throws<ClientSDKException>(() => otherPtz.Presets.GoToPresetNumber(1));
                Assert.Equal(ClientSDKErrors.PTZAccessDeniedLock, denied.HResult);
            }
        }

        [Fact]
        public void PrivilegeParameterIsTheLoggedInUsersOwn()
        {
            IPrivilegeManager privileges = (IPrivilegeManager)m_Site.GetObject(PrivilegeManagerID);
            Assert.Equal(5, privileges.GetPrivilegeParameterValue(PrivilegeParameterTypes.PtzControl.PriorityLevel));
            using (NextivaSite other = new NextivaSite(m_Endpoint))
            {
                other.Login("guard", "guard");
                // The same parameter read through a site logged in as "guard" gives null, so the
                // value comes from the asking user's own privileges.
                Assert.Null(((IPrivilegeManager)other.GetObject(PrivilegeManagerID)).GetPrivilegeParameterValue(PrivilegeParameterTypes.PtzControl.PriorityLevel));
            }
        }

        [Fact]
        public void MonitorManagerFiltersAndSortsMonitors()
        {
            IMonitorManager monitors = (IMonitorManager)m_Site.GetObject(MonitorManagerID);
            IMonitorFilter filter = monitors.NewMonitorFilter();
            filter.AddMonitorNameToFiltering("wall", FilterStringSearchType.Contains);
            filter.AddMonitorNameToSorting(SortingDirections.Descending);
            // Contains also ignores case, and the descending name sort puts "Wall Right" before
            // "Wall Left".
            Assert.Equal(new[] { "Wall Right", "Wall Left" }, monitors.GetMonitors(filter).Cast<IMonitor>().Select(m => m.Name));
            Assert.True(monitors.GetMonitorByIntelliStreamNumber(2).SupportsMultisite);
        }

        [Fact]
        public void TourStartsOnAMonitorAndAnUnknownTourIsRefused()
        {
            ITourManager tours = (ITourManager)m_Site.GetObject(TourManagerID);
            IMonitor monitor = ((IMonitorManager)m_Site.GetObject(MonitorManagerID)).GetMonitorByName("Wall Left");
            tours.Start(new Tour("301"), monitor);
            ClientSDKException error = Assert.Throws<ClientSDKException>(() => tours.Start(new Tour("399"), monitor));
            Assert.Equal(ClientSDKErrors.ObjectDoesNotExist, error.HResult);
        }

        [Fact]
        public void PlaybackOnMonitorIsDrivenByItsControllerUntilClosed()
        {
            IIntelliStreamManager intelliStream = (IIntelliStreamManager)m_Site.GetObject(IntelliStreamManagerID);
            ICamera camera = ((ICameraManager)m_Site.GetObject(CameraManagerID)).GetCameraByName("Entrance");
            IMonitor monitor = ((IMonitorManager)m_Site.GetObject(MonitorManagerID)).GetMonitorByName("Wall Left");
            DateTime start = new DateTime(2026, 1, 1, 8, 0, 0);

            ClientSDKException reversed = Assert.Throws<ClientSDKException>(
                () => intelliStream.StartPlaybackOnMonitor(camera, monitor, start, start.AddHours(-1), start));
            Assert.Equal(ClientSDKErrors.IntelliStreamStartGreaterThanEnd, reversed.HResult);

            // Called through dynamic, so Seek and Close bind at run time to the returned object's
            // own type.
            dynamic controller = ((dynamic)intelliStream).StartPlaybackOnMonitor(camera, monitor, start, start.AddHours(1), start);
            IPlaybackController playback = (IPlaybackController)controller;
            controller.Seek(start.AddMinutes(10));
            Assert.Equal(start.AddMinutes(10), playback.AbsolutePosition);
            // Position counts seconds from the playback start, so 10 minutes in gives 600.
            Assert.Equal(600, playback.Position);
            controller.Close();
            // After Close the controller refuses further use.
            Assert.Throws<UnusedPlaybackControllerException>(() => playback.Position);
        }

        [Fact]
        public void UnknownManagerIDGivesNull()
        {
            Assert.Null(m_Site.GetObject("00000000-0000-0000-0000-000000000001"));
        }

        [Fact]
        public void OutputRelayStateIsSavedToTheSite()
        {
            IOutputRelayManager relays = (IOutputRelayManager)m_Site.GetObject(OutputRelayManagerID);
            IOutputRelay door = relays.GetOutputRelaysByCameraID(101).Cast<IOutputRelay>().Single(r => r.Name == "Door Strike");
            Assert.Equal(OutputRelayStates.Off, door.State);
            door.State = OutputRelayStates.On;
            relays.UpdateOutputRelay(door);
            // Camera 101 has two relays; after "Door Strike" is switched On and saved, both report
            // On when read back from the site.
            Assert.Equal(new[] { OutputRelayStates.On, OutputRelayStates.On },
                relays.GetOutputRelaysByCameraID(101).Cast<IOutputRelay>().Select(r => r.State).ToArray());
        }

        [Fact]
        public void ContentManagerFindsClipsAndTheRecordedRange()
        {
            IContentManager content = (IContentManager)m_Site.GetObject(ContentManagerID);
            ICameraManager cameras = (ICameraManager)m_Site.GetObject(CameraManagerID);
            IClipRequest request = content.NewClipRequest(cameras.GetCameraByName("Entrance"));
            request.StartTime = new DateTime(2024, 3, 1, 11, 0, 0);
            request.EndTime = new DateTime(2024, 3, 1, 13, 0, 0);
            Assert.Equal("Recorder1/101/20240301-0800.vid", content.GetClips(request).Video);

            IAsyncResult called = null;
            using (ManualResetEvent done = new ManualResetEvent(false))
            {
                // The callback may run on another thread, so it signals the event. The manager
                // itself is passed as state so that AsyncState can be checked to be it.
                IAsyncResult range = content.BeginGetAvailableRecordingsRange(request.Camera, r => { called = r; done.Set(); }, content);
                Assert.True(done.WaitOne(10000));
                Assert.Same(content, called.AsyncState);
                IRecordingsRange recorded = content.EndGetAvailableRecordingsRange(range);
                // The recorder still records the camera: its recordings reach up to now.
                Assert.InRange(recorded.RecentClipEndTime, DateTime.Now.AddMinutes(-1), DateTime.Now);
            }
            // There is no callback and no state here; for a camera without recordings the failure
            // surfaces only at End, as NoClipsFound.
            IAsyncResult none = content.BeginGetAvailableRecordingsRange(cameras.GetCameraByName("Loading Dock"), null, null);
            ClientSDKException error = Assert.Throws<ClientSDKException>(() => content.EndGetAvailableRecordingsRange(none));
            Assert.Equal(ClientSDKErrors.NoClipsFound, error.HResult);
        }

        [Fact]
        public void InvestigationIsSavedByATaskAndItsFileDownloadedInChunks()
        {
            IInvestigationManager investigations = (IInvestigationManager)m_Site.GetObject(InvestigationManagerID);
            string directory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(directory);
            // The file is 100000 bytes of the repeating 0..255 pattern, so a missing or misplaced
            // chunk shows in the byte comparison.
            byte[] file = Enumerable.Range(0, 100000).Select(i => (byte)i).ToArray();
            File.WriteAllBytes(Path.Combine(directory, "note.bin"), file);
            try
            {
                IInvestigation investigation = investigations.NewInvestigation();
                investigation.Name = "Case 1";
                investigation.Attachments.Add(investigations.NewFileAttachment("note.bin", "a note", directory));
                // Saving runs as a task; its result event carries the stored investigation, whose
                // ResourceID is used to read it back.
                ITaskResultEventArgs saved = (ITaskResultEventArgs)RunTask(investigations, investigations.CreateSaveTask(investigation, "first"));
                Assert.Equal(NextivaTaskStatus.Succeeded, saved.TaskStatus);
                IInvestigation stored = investigations.GetInvestigationByResourceID(((IInvestigationTaskResult)saved.TaskResult).Investigation.ResourceID);
                // The owner is set to the logged-in user.
                Assert.Equal("operator", stored.Owner.Login);

                MemoryStream downloaded = new MemoryStream();
                // Chunks are appended in the order their events arrive, so the comparison below
                // also checks their order.
                investigations.FileDownload += (s, e) => downloaded.Write(e.FileData, 0, e.FileData.Length);
                IInvestigationFileAttachment attachment = stored.Attachments.Cast<IInvestigationFileAttachment>().Single();
                Assert.Equal(NextivaTaskStatus.Succeeded, RunTask(investigations, investigations.CreateGetFileTask(attachment)).TaskStatus);
                Assert.Equal(file, downloaded.ToArray());

                IInvestigation clash = investigations.NewInvestigation();
                // This name differs from "Case 1" only in case, yet the save fails with the
                // name-exists exception as its explanation.
                clash.Name = "case 1";
                ITaskFailedEventArgs failed = (ITaskFailedEventArgs)RunTask(investigations, investigations.CreateSaveTask(clash, "second"));
                Assert.IsType<InvestigationNameAlreadyExistsException>(failed.FailureExplanation);
            }
            finally
            {
                Directory.Delete(directory, true);
            }
        }

        /// <summary>
        /// Starts a task and blocks for up to 10 seconds for its TaskChanged event. The handler is
        /// attached before StartTask so an event raised during the start is not lost. It is removed
        /// afterwards so later tasks do not write into this call's variable; any event raised
        /// before removal overwrites changed.
        /// </summary>
        private static ITaskChangedEventArgs RunTask(IInvestigationManager _manager, IInvestigationTask _task)
        {
            ITaskChangedEventArgs changed = null;
            using (ManualResetEvent done = new ManualResetEvent(false))
            {
                TaskChangedEventHandler handler = (s, e) => { changed = e; done.Set(); };
                _manager.TaskChanged += handler;
                _manager.StartTask(_task);
                Assert.True(done.WaitOne(10000));
                _manager.TaskChanged -= handler;
            }
            return changed;
        }

        private class Tour : ITour
        {
            /// <summary>
            /// A minimal ITour that names a tour by resource ID only; Identifier and NextivaSite
            /// are null.
            /// </summary>
            public Tour(string _resourceID)
            {
                ResourceID = _resourceID;
            }

            public string ResourceID { get; private set; }
            public DataObjectIdentifier Identifier { get { return null; } }
            public INextivaSite NextivaSite { get { return null; } }
        }
    }
}
