/*
 * Describes one media item: its Url, start time, duration and LocalMediaType, all settable.
 */
using System;

namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    public interface IMediaObject
    {
        Uri Url { get; set; }
        DateTime Start { get; set; }
        TimeSpan Duration { get; set; }
        LocalMediaType Type { get; set; }
    }
}
