/*
 * Reports how full the playback buffer is as a percentage clamped to 0–100, using the media source
 * filter found in the graph held by the shared graph service. The video and audio methods hand
 * their renderer filters to CalcBufferFullness instead. Every entry point first writes an ETW
 * event tagged with the graph's video control id, which falls back to 0 when there is no graph
 * service.
 */
using System;
using Syravex.Diagnostics;
using Syravex.MediaCore.FiltersLib;
using Syravex.DirectShow;
using Syravex.MediaPlayer.MediaFramework.Services.Interfaces;

namespace Syravex.MediaPlayer.MediaFramework.Services.DirectShow
{
	public partial class MediaFrameworkDirectShowBufferFullnessService : IMediaFrameworkPlayerBufferFullnessService
	{
		#region Fields and Properties

		private readonly MediaFrameworkDirectShowgraphService m_graphService;

		public int VideoControlId
		{
			get { return m_graphService?.VideoControlId ?? 0; }
		}

		protected Syravex.Logging.ExtendedLogWrapper m_logger = new Syravex.Logging.ExtendedLogWrapper("NMI_MediaSource", string.Empty);

		#endregion

		public MediaFrameworkDirectShowBufferFullnessService(MediaFrameworkDirectShowgraphService graphService)
		{
			m_graphService = graphService;
		}


		#region IMediaFrameworkPlayerBufferFullnessService Members

		public double CalcVideoBufferFullness()
		{
			EtwLogger.EtwLog((ushort)5, 874u, VideoControlId, 0u, 0L, 0L);
			return CalcBufferFullness(m_graphService.m_videoRenderer.Filter);
		}

		public double CalcAudioBufferFullness()
		{
			EtwLogger.EtwLog((ushort)5, 875u, VideoControlId, 0u, 0L, 0L);
			return CalcBufferFullness(m_graphService.m_audioRenderer as IBaseFilter);
		}

		public double BufferFullness
		{
			get
			{
				IVMSMediaSourceFilter mf = null;

				EtwLogger.EtwLog((ushort)5, 877u, VideoControlId, 0u, 0L, 0L);

				// With no graph service or a destroyed graph, it reports a full buffer (100)
				// rather than failing.
				if ((m_graphService == null) || (m_graphService.IsDestroyed))
					return 100;

				try
				{
					mf = m_graphService.DsGraph.FindInterface<IVMSMediaSourceFilter>();
					if (mf == null)
						return 100;

					// A live graph whose filter is also a reference clock measures fill against
					// the requested latency: 2,500,000 buffered against 5,000,000 requested gives
					// 50, and 6,000,000 gives 120, clamped to 100.
					if (m_graphService.IsLive && (mf is IReferenceClock))
					{
						long iBufferFullness = mf.get_BufferFullness(0);
						m_logger.Debug("BufferFullness={0}/{1}", iBufferFullness / 10000L, m_graphService.CreationData.RequestedLatency / 10000L);
                        return Math.Max(0, Math.Min(100, ((double)iBufferFullness / (double)m_graphService.CreationData.RequestedLatency) * 100));
                    }
					else
					{
						// Any other case uses the filter's own percentage, clamped to the same
						// 0–100 range.
						double iBufferFullnessPercent = mf.BufferFullnessPercent;
						m_logger.Debug("BufferFullness={0}", iBufferFullnessPercent);
                        return Math.Max(0, Math.Min(100, iBufferFullnessPercent));
                    }
				}
				catch (Exception exception)
				{
					// The exception is examined, then rethrown unchanged, so callers still see the
					// failure.
					DsError.ExamineException(exception);
					throw;
				}
				finally
				{
					// The COM reference taken by FindInterface is released on every exit path,
					// including the early returns.
					if (mf != null) DsUtils.ReleaseCom((object)mf, -1);
				}
			}
		}

		#endregion IMediaFrameworkPlayerBufferFullnessService Members
	}
}
