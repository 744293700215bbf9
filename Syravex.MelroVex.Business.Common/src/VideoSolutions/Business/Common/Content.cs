using System;
using System.Runtime.InteropServices;

namespace Syravex.VideoSolutions.Business.Common
{
    /// <summary>
    /// Asks for the recorded clips of one camera between two times.
    /// </summary>
    [ComVisible(true)]
    public interface IClipRequest
    {
        /// <summary>The camera asked about.</summary>
        ICamera Camera { get; }

        /// <summary>Start of the span asked about.</summary>
        DateTime StartTime { get; set; }

        /// <summary>End of the span asked about.</summary>
        DateTime EndTime { get; set; }
    }

    /// <summary>
    /// The recorded clips found for a clip request.
    /// </summary>
    [ComVisible(true)]
    public interface IClipContent
    {
        /// <summary>Where the video clips of the span are; null or empty when there are none.</summary>
        string Video { get; }

        /// <summary>Where the audio clips of the span are; null or empty when there are none.</summary>
        string Audio { get; }
    }

    /// <summary>
    /// The span a camera has recordings for.
    /// </summary>
    [ComVisible(true)]
    public interface IRecordingsRange
    {
        /// <summary>Start of the oldest clip.</summary>
        DateTime OldestClipStartTime { get; }

        /// <summary>End of the most recent clip.</summary>
        DateTime RecentClipEndTime { get; }
    }

    /// <summary>
    /// The recordings of a site (got by GetObject).
    /// </summary>
    [ComVisible(true)]
    public interface IContentManager : IManager
    {
        /// <summary>A new request for the camera's clips.</summary>
        IClipRequest NewClipRequest(ICamera camera);

        /// <summary>The clips the request finds.</summary>
        IClipContent GetClips(IClipRequest request);

        /// <summary>Starts asking for the span the camera has recordings for.</summary>
        IAsyncResult BeginGetAvailableRecordingsRange(ICamera camera, AsyncCallback callback, object state);

        /// <summary>The span asked for by <see cref="BeginGetAvailableRecordingsRange"/>.</summary>
        IRecordingsRange EndGetAvailableRecordingsRange(IAsyncResult asyncResult);
    }
}
