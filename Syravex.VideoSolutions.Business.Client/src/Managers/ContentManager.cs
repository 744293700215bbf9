using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business.Client.WCF.DataObjectDCs;
using Syravex.VideoSolutions.Business.Client.WCF.Interfaces.Managers;

namespace Syravex.VideoSolutions.Business.Client.Managers
{
    /// <summary>
    /// The recordings of a site's cameras, asked of the site's content service.
    /// </summary>
    [SDKCreatable]
    [Guid("56B6D1A7-782F-442e-BD21-B0DE81FFF89F")]
    internal class ContentManager : ManagerSkeleton, IContentManager
    {
        internal const string ServiceName = "ContentManager";

        /// <inheritdoc/>
        public IClipRequest NewClipRequest(ICamera camera)
        {
            return new ClipRequest(camera);
        }

        /// <inheritdoc/>
        public IClipContent GetClips(IClipRequest request)
        {
            int cameraID = CameraID(request.Camera);
            DateTime start = request.StartTime;
            DateTime end = request.EndTime;
            ClipContentDC clips = Call<IContentManagerService, ClipContentDC>(ServiceName, s => s.GetClips(cameraID, start, end));
            return new ClipContent { Video = clips.Video, Audio = clips.Audio };
        }

        /// <summary>
        /// Asks on a worker thread; the result's AsyncState is <paramref name="state"/> and
        /// <paramref name="callback"/> is called with it once the answer came.
        /// </summary>
        public IAsyncResult BeginGetAvailableRecordingsRange(ICamera camera, AsyncCallback callback, object state)
        {
            int cameraID = CameraID(camera);
            Task<IRecordingsRange> task = Task.Factory.StartNew<IRecordingsRange>(_ =>
            {
                RecordingsRangeDC range = Call<IContentManagerService, RecordingsRangeDC>(ServiceName, s => s.GetAvailableRecordingsRange(cameraID));
                return new RecordingsRange { OldestClipStartTime = range.OldestClipStartTime, RecentClipEndTime = range.RecentClipEndTime };
            }, state);
            if (callback != null)
            {
                task.ContinueWith(t => callback(t));
            }
            return task;
        }

        /// <summary>
        /// Waits for the answer; a failed call throws its error here.
        /// </summary>
        public IRecordingsRange EndGetAvailableRecordingsRange(IAsyncResult asyncResult)
        {
            return ((Task<IRecordingsRange>)asyncResult).GetAwaiter().GetResult();
        }

        private static int CameraID(ICamera _camera)
        {
            return int.Parse(_camera.ResourceID, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Asks for one camera's clips between two times.
    /// </summary>
    internal class ClipRequest : IClipRequest
    {
        public ClipRequest(ICamera _camera)
        {
            Camera = _camera;
        }

        public ICamera Camera { get; private set; }

        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }
    }

    /// <summary>
    /// The clips the site found.
    /// </summary>
    internal class ClipContent : IClipContent
    {
        public string Video { get; set; }

        public string Audio { get; set; }
    }

    /// <summary>
    /// The span a camera has recordings for.
    /// </summary>
    internal class RecordingsRange : IRecordingsRange
    {
        public DateTime OldestClipStartTime { get; set; }

        public DateTime RecentClipEndTime { get; set; }
    }
}
