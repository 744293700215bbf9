using System;
using System.Reflection;
using System.Threading;
using Syravex.VideoSolutions.Media.Services;
using Xunit;

namespace Syravex.Tests.MediaServices
{
    /// <summary>The media clock: set to the media manager's time, then running with real time.</summary>
    public class MediaClockTests
    {
        /// <summary>A media manager whose clock is an hour ahead of this machine's.</summary>
        private sealed class HourAheadManager : IMediaManager
        {
            public long GetServerTime()
            {
                return DateTime.UtcNow.AddHours(1).ToFileTimeUtc();
            }
        }

        [Fact]
        public void ClockFollowsTheServerTimeAndMeasuresElapsedTime()
        {
            // The constructor Instance calls once it has found the media manager of the site.
            var clock = (Syravex.VideoSolutions.Media.Services.MediaClock.MediaClock)Activator.CreateInstance(
                typeof(Syravex.VideoSolutions.Media.Services.MediaClock.MediaClock),
                BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { new HourAheadManager() }, null);
            try
            {
                DateTime first = clock.UtcNow;
                Assert.InRange((first - DateTime.UtcNow).TotalSeconds, 3599, 3601);

                Thread.Sleep(300);
                TimeSpan elapsed = clock.UtcNow - first;
                Assert.InRange(elapsed.TotalMilliseconds, 280, 2000);
            }
            finally
            {
                clock.Dispose();
            }
        }
    }
}
