/*
 * Settings for recorded playback: time range, seek time, time zone mode and continuous playback,
 * all settable. IReviewCamera declares the same members.
 */
using System;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

namespace Syravex.Video.Modules.Infrastructure.Interface
{
    public interface IRecorded
    {
        DateTime Start { get; set; }
        DateTime End { get; set; }
        DateTime Seek { get; set; }
        ReviewTimeZoneMode TimeZoneMode { get; set;}
        bool ContinuousPlayback { get; set;}
    }
}
