/*
 * Keeps a local adjustable reference clock aligned with the media manager's server time and
 * exposes it as a process-wide singleton. Instance builds the clock lazily from the site settings
 * stored in the AppDomain, and the constructor runs the first synchronization on the calling
 * thread. Each sync takes up to five round-trip samples, applies the offset from the fastest one
 * as the clock delta, then re-arms a one-shot timer for a minute later. Callers read UtcNow or
 * ReferenceClock, and MediaClockChanged fires when a later sync moves the clock by more than 20
 * ms.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using Syravex.Diagnostics;
using Syravex.DirectShow;
using Syravex.Logging;
using Syravex.MediaCore.FiltersLib;
using Syravex.VideoSolutions.Diagnostics.ExceptionHandling;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.Helpers;
using Syravex.VideoSolutions.Media.Common;

namespace Syravex.VideoSolutions.Media.Services.MediaClock
{
	public class MediaClock : IMediaClock, IDisposable
	{
		private static MediaClock s_mediaClockRef;
		private readonly IMediaManager m_mediaManager;
		private static object MediaClockLock = new object();
		private SyravexTimer m_syncTimer;
	    private readonly ILog m_logger;
		private bool m_disposed;

		private IReferenceClock SystemClock { get; set; }

		private bool m_firstSync = true;

		private MediaClock(IMediaManager mediaManager)
		{
			m_logger = GlobalLogManager.GetLogger("MediaClock").SystemLogger;
			m_mediaManager = mediaManager;
			SystemClock = new VMSAdjustableSystemClock() as IReferenceClock;
			m_syncTimer = new SyravexTimer(SyncClocks, null, Timeout.Infinite, Timeout.Infinite, "MediaClock_Sync");

			// Runs synchronously so the clock is already adjusted when Instance returns; this call
			// also arms the timer for the next sync.
			SyncClocks(null);
		}

		~MediaClock()
		{
			Dispose(false);
		}

	    #region IMediaClock members
        
		public event MediaClockChangedDelegate MediaClockChanged;

        #endregion

		private void SyncClocks(Object obj)
		{
			// Disarms the timer first so a slow sync, with up to five samples and half-second
			// pauses, cannot overlap itself; it is re-armed at the end whether the sync succeeds
			// or fails.
			m_syncTimer.Change(Timeout.Infinite, Timeout.Infinite);
			try
			{
				m_logger.Info("Synchronazing clocks...");
				var mDistance = long.MaxValue;
				var mDifference = long.MaxValue;

				// Times are FILETIME ticks of 100 ns, so dividing by 10000 gives milliseconds.
				for (int i = 0; i < 5; i++)
				{
					var ci = new ClockInfo() { ClientId = GetHashCode() };
					SystemClock.GetTime(out ci.ClientTime);
					// Without a media manager, the local wall clock stands in for the server time.
					ci.ServerTime = m_mediaManager != null ? m_mediaManager.GetServerTime() : DateTime.Now.ToFileTimeUtc();
					ci.Difference = ci.ServerTime - ci.ClientTime;
					long serverTime;
					SystemClock.GetTime(out serverTime);
					// Round trip of the server call, measured on the local clock.
					var distance = serverTime - ci.ClientTime;
					// Assumes the server read the time midway through the round trip: client 1000,
					// server 5000 and second read 1400 give distance 400 and difference
					// 5000-1000-200 = 3800.
					var difference = ci.ServerTime - ci.ClientTime - distance / 2;
					// The shortest round trip wins because its midpoint estimate is the least
					// uncertain.
					if (distance < mDistance)
					{
						mDistance = distance;
						mDifference = difference;
					}
					if (m_logger.IsInfoEnabled)
						m_logger.Info(string.Format("Mesurment #{0} Clock synchronization took {1}ms Difference {2}ms Difference at the server {3}ms {4}", i, distance / 10000, difference / 10000, ci.Difference / 10000, DateTime.FromFileTimeUtc(ci.ClientTime)));

					EtwLogger.EtwInfo(EtwModules.MediaComponent, EtwEvents.MediaClockSyncMeasurment, -1, GetHashCode(), string.Format("Measurement #{0} Clock synchronization took {1}ms Difference {2}ms Difference at the server {3}ms {4}", i, distance / 10000, difference / 10000, ci.Difference / 10000, DateTime.FromFileTimeUtc(ci.ClientTime)));

					// A round trip under 200000 ticks (20 ms) ends sampling early.
					if (mDistance < 200000)
						break; // this is good enough
					Thread.Sleep(500);
				}
				((IAMClockAdjust)SystemClock).SetClockDelta(mDifference);

				long sd;
				SystemClock.GetTime(out sd);

				var diff = mDifference / 10000;
				// Integer division truncates, so an offset of 20.9 ms counts as 20 and does not
				// raise the event; the first sync never raises it.
				if (Math.Abs(diff) > 20 && !m_firstSync)
				{
					if (MediaClockChanged != null)
						MediaClockChanged();
					m_logger.Warn(string.Format("Fixed Clock by {0} CurrentClock is {1} ({2} UTC)", diff, sd, DateTime.FromFileTimeUtc(sd)));
					EtwLogger.EtwWarning(EtwModules.MediaComponent, EtwEvents.MediaClockFix, -1, GetHashCode(), string.Format("Fixed Clock by {0}ms (>20ms). CurrentClock is {1} ({2:O} UTC)", diff, sd, DateTime.FromFileTimeUtc(sd)));
				}
				else
				{
					m_logger.Info(string.Format("Fixed Clock by {0} CurrentClock is {1} ({2} UTC)", diff, sd, DateTime.FromFileTimeUtc(sd)));
					EtwLogger.EtwInfo(EtwModules.MediaComponent, EtwEvents.MediaClockFix, -1, GetHashCode(), string.Format("Fixed Clock by {0}ms. CurrentClock is {1} ({2:O} UTC)", diff, sd, DateTime.FromFileTimeUtc(sd)));
				}
				m_firstSync = false;
			}
			catch (Exception ex)
			{
				// If reading the time fails, the clock keeps its previous delta and the retry
				// comes with the next timer run.
				m_logger.Warn("Couldn't get time " + ex);
				EtwLogger.EtwWarning(EtwModules.MediaComponent, EtwEvents.MediaClockSyncError, -1, GetHashCode(), string.Format("SyncClock Couldn't get time. {0}", ex));
				ExceptionManager.Publish(ex);
			}
			EtwLogger.EtwDebug(EtwModules.MediaComponent, EtwEvents.MediaClockSyncNextRun, -1, GetHashCode(), "SyncClock will be read again in 60 sec");
			m_syncTimer.Change(60000, Timeout.Infinite); // check every minute
		}

		public static MediaClock Instance
		{
			get
			{
				if (s_mediaClockRef == null)
				{
					lock (MediaClockLock)
					{
						// Nothing is cached when creation fails, so every later access tries
						// again.
						if (s_mediaClockRef == null)
						{
                            var site = (Site)AppDomain.CurrentDomain.GetData("site.settings");
                            if (site != null)
							{
                                var mm = (IMediaManager)ServiceFactory.GetService(typeof(IMediaManager), MediaServiceNames.MediaManager, site);
								if (mm != null)
									s_mediaClockRef = new MediaClock(mm);
							}

                            // A missing site and an unavailable media manager throw different
                            // messages.
                            if (site == null)
                            {
								throw new ApplicationException("Could not get Site");
                            }
							if (s_mediaClockRef == null)
							{
								throw new ApplicationException("Could not communicate with MediaManager");
							}

						}
					}
				}
                return s_mediaClockRef;
			}
		}

		public DateTime UtcNow
		{
			get
			{
				long ft;
				SystemClock.GetTime(out ft);
				return DateTime.FromFileTimeUtc(ft);
			}
		}

		public IReferenceClock ReferenceClock
		{
			get
			{
				return SystemClock;
			}
		}

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion


		/// <summary>
		/// The m_disposed flag makes repeated calls do nothing; the finalizer path skips the timer
		/// but still releases the COM clock.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (m_disposed)
				return;
			m_disposed = true;
			if (disposing)
			{
				if (m_syncTimer != null)
				{
					m_syncTimer.Dispose();
					m_syncTimer = null;
				}
			}

			if (SystemClock != null && Marshal.IsComObject(SystemClock))
				Marshal.ReleaseComObject(SystemClock);
			SystemClock = null;

		}
	}
}
