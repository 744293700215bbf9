/*
 * Tests the client SDK's video control and export manager against an in-process SiteServerHost
 * loaded from SiteServerData.xml. The constructor finds a free loopback port, hosts the site there
 * and logs in as operator. Dispose logs out and then disposes the host. xUnit builds a new
 * instance for each test, so every test gets its own server and session. The playback test drives
 * one control through recorded and live media. The export test collects job statuses, which are
 * raised on another thread, in a BlockingCollection and waits on them through WaitFor.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Syravex.Stubs.SiteServer;
using Syravex.VideoSolutions.Business.Client;
using Syravex.VideoSolutions.Business.Common;
using Xunit;

namespace Syravex.Tests.BusinessClient
{
    /// <summary>
    /// The video control playing a site's camera through the player, and export jobs run by the
    /// site stand-in, through the SDK.
    /// </summary>
    public partial class VideoControlAndExportTests : IDisposable
    {
        /// <summary>
        /// Object IDs passed to the site's GetObject to fetch the camera, media content and export
        /// managers; the casts that follow assume each ID returns that interface.
        /// </summary>
        private const string CameraManagerID = "730FFF56-0FD7-4AA1-BAC4-32C58E599DDE";
        private const string MediaContentManagerID = "DF5B068A-DDB5-4495-92AF-8BB8382E8F75";
        private const string ExportManagerID = "09855D50-247A-43fd-919E-F1B70D97E3B8";

        private readonly SiteServerHost m_Server;
        private readonly NextivaSite m_Site;
        private readonly ICameraManager m_Cameras;

        public VideoControlAndExportTests()
        {
            // Port 0 lets the OS pick an unused port, which is read back from LocalEndpoint; the
            // listener is stopped so the host can bind that same port.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            string endpoint = "net.tcp://127.0.0.1:" + port + "/";
            m_Server = new SiteServerHost(endpoint, SiteData.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SiteServerData.xml")));
            m_Site = NextivaSystem.Login(endpoint, "operator", "operator");
            m_Cameras = (ICameraManager)m_Site.GetObject(CameraManagerID);
        }

        public void Dispose()
        {
            // Logs out of the static session before the server is disposed, while the host is
            // still there to take the call.
            NextivaSystem.Logout();
            m_Server.Dispose();
        }

        [Fact]
        public void ControlPlaysARecordingAndReportsStatesAndRefusesAnOfflineCamera()
        {
            IMediaContentManager contents = (IMediaContentManager)m_Site.GetObject(MediaContentManagerID);
            using (NextivaVideoControl control = new NextivaVideoControl())
            {
                List<EPlaybackState> states = new List<EPlaybackState>();
                List<MessageEventArgs> messages = new List<MessageEventArgs>();
                // The handlers only record what was raised, so the assertions below can check
                // events fired during each call.
                bool opened = false;
                control.Opened += (s, e) => opened = true;
                control.PlaybackStateChanged += (s, e) => states.Add(e.PlaybackState);
                control.Message += (s, e) => messages.Add(e);

                DateTime start = new DateTime(2024, 3, 1, 8, 0, 0);
                // Opened is checked straight after Open, so the test requires it to be raised
                // before Open returns.
                control.Open(contents.GetRecorded(m_Cameras.GetCameraByResourceID("101"), start, start.AddHours(1)));
                Assert.True(opened);
                Assert.Equal(PlayerMode.PlaybackMode, control.PlayerMode);
                Assert.Equal(start, control.Start);
                Assert.True(control.HasAudio);

                control.Play();
                control.Pause();
                control.Seek(start.AddMinutes(10));
                Assert.Equal(start.AddMinutes(10), control.AbsolutePosition);
                // Distinct collapses repeated notifications, so this requires only that Play and
                // then Pause appear in that order, and that Seek while paused adds no other state.
                Assert.Equal(new[] { EPlaybackState.Play, EPlaybackState.Pause }, states.Distinct().ToArray());
                Assert.Equal(EPlaybackState.Pause, control.PlaybackState);

                // Camera 103 is offline: reopening on it drops the mode to NoMode, raises exactly
                // one Message with the offline code, and makes later Play throw.
                control.Open(contents.GetLive(m_Cameras.GetCameraByResourceID("103")));
                Assert.Equal(PlayerMode.NoMode, control.PlayerMode);
                Assert.Equal(NextivaVideoControlErrors.StreamDisconnected_DeviceOffline, messages.Single().HResult);
                Assert.Throws<ClientSDKException>(() => control.Play());
            }
        }

        [Fact]
        public void ExportJobIsSavedAsAviOrCanceledOrFailsWithoutRecordings()
        {
            IExportManager exports = (IExportManager)m_Site.GetObject(ExportManagerID);
            // Statuses arrive from another thread; the blocking collection lets the test wait with
            // a timeout instead of polling shared lists.
            BlockingCollection<IExportJobStatus> statuses = new BlockingCollection<IExportJobStatus>();
            exports.ExportJobStatus += (s, e) => statuses.Add(e.ExportJobStatus);
            // A unique temp folder, removed in the finally block whether or not the export wrote
            // to it.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            try
            {
                ICamera entrance = m_Cameras.GetCameraByResourceID("101");
                DateTime start = new DateTime(2024, 3, 1, 11, 0, 0);
                IExportJob saved = exports.CreateExport(entrance, start, start.AddHours(4), "entrance", ExportOptions.ExportCodec);
                // The job must report InProgress before SaveExport is called on it.
                Assert.Equal(ExportJobState.InProgress, WaitFor(statuses, saved, ExportJobState.InProgress));
                exports.SaveExport(saved, folder);
                Assert.Equal(ExportJobState.Succeeded, WaitFor(statuses, saved, ExportJobState.Succeeded));
                byte[] avi = File.ReadAllBytes(Path.Combine(folder, "entrance.avi"));
                Assert.Equal("RIFF", Encoding.ASCII.GetString(avi, 0, 4));
                // The RIFF size field at offset 4 excludes the 8-byte tag and size, so a 1000-byte
                // file must store 992.
                Assert.Equal(avi.Length - 8, BitConverter.ToInt32(avi, 4));
                Assert.Equal("AVI ", Encoding.ASCII.GetString(avi, 8, 4));
                // One frame for each of the two recorded spans in the range, each also in the index.
                Assert.Equal(4, Encoding.ASCII.GetString(avi).Split(new[] { "00dc" }, StringSplitOptions.None).Length - 1);

                IExportJob canceled = exports.CreateExport(entrance, start, start.AddHours(1), "canceled", ExportOptions.None);
                // Canceled before any save; saving it afterwards must throw.
                exports.CancelExport(canceled);
                Assert.Equal(ExportJobState.Canceled, WaitFor(statuses, canceled, ExportJobState.Canceled));
                Assert.Throws<ClientSDKException>(() => exports.SaveExport(canceled, folder));

                // Camera 103 has nothing recorded in the range, so this job fails; the loop skips
                // other statuses until the failure arrives or a 5-second wait runs out.
                IExportJob failed = exports.CreateExport(m_Cameras.GetCameraByResourceID("103"), start, start.AddHours(1), "dock", ExportOptions.None);
                IExportJobFailedStatus failure = null;
                while (failure == null)
                {
                    IExportJobStatus status;
                    Assert.True(statuses.TryTake(out status, 5000));
                    failure = status as IExportJobFailedStatus;
                }
                Assert.Equal(failed.ResourceID, failure.ExportJob.ResourceID);
                // GetExportJobs keeps all three jobs in creation order, the canceled and failed
                // ones included.
                Assert.Equal(new[] { "entrance", "canceled", "dock" }, exports.GetExportJobs().Select(j => j.FileName));
            }
            finally
            {
                if (Directory.Exists(folder))
                {
                    Directory.Delete(folder, true);
                }
            }
        }

        /// <summary>
        /// Consumes statuses until one for this job is in the wanted state or Failed, and returns
        /// that state so the caller's assert shows Failed instead of waiting on. Statuses for other
        /// jobs or other states are discarded. If 5 seconds pass with nothing new, it returns
        /// Pending, which no caller expects, so the test fails.
        /// </summary>
        private static ExportJobState WaitFor(BlockingCollection<IExportJobStatus> _statuses, IExportJob _job, ExportJobState _state)
        {
            IExportJobStatus status;
            while (_statuses.TryTake(out status, 5000))
            {
                if (status.ExportJob.ResourceID == _job.ResourceID && (status.State == _state || status.State == ExportJobState.Failed))
                {
                    return status.State;
                }
            }
            return ExportJobState.Pending;
        }
    }
}
