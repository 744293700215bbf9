using System;
using Syravex.DirectShow;

namespace Syravex.MediaPlayer.MediaFramework.Services.DirectShow
{
	public partial class MediaFrameworkDirectShowBufferFullnessService
	{
		/// <summary>
		/// How full a renderer's buffer is (0 to 1): the buffer fullness (percent) a renderer with
		/// audio renderer statistics reports; 0 for a renderer that reports none.
		/// </summary>
		private static double CalcBufferFullness(IBaseFilter renderer)
		{
			IAMAudioRendererStats stats = renderer as IAMAudioRendererStats;
			if (stats == null)
				return 0;
			int percent;
			int unused;
			stats.GetStatParam(AMAudioRendererStatsParam.AM_AUDREND_STAT_PARAM_BUFFERFULLNESS, out percent, out unused);
			return Math.Max(0, Math.Min(100, percent)) / 100.0;
		}
	}
}
