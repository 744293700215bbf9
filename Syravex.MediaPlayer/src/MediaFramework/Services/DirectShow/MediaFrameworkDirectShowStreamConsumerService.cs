/*
 * Exposes the media source behind the graph's media source filter as a stream consumer, but only
 * when that source is a managed object. A COM-backed source yields null. The filter lookup goes
 * through the shared graph service. A per-instance context id tags the ETW debug events.
 */
using System.Runtime.InteropServices;
using Syravex.Diagnostics;
using Syravex.MediaCore.FiltersLib;
using Syravex.MediaCoreLib;
using Syravex.DirectShow;
using Syravex.MediaPlayer.MediaFramework.Services.Interfaces;

namespace Syravex.MediaPlayer.MediaFramework.Services.DirectShow
{
	public class MediaFrameworkDirectShowStreamConsumerService : IMediaFrameworkPlayerStreamConsumerService
	{
		#region Fields and Properties
		private readonly MediaFrameworkDirectShowgraphService m_graphService;

		internal string PropertyName
		{
			get { return m_graphService?.PropertyName ?? string.Empty; }
		}

		public int VideoControlId
		{
			get { return m_graphService?.VideoControlId ?? 0; }
		}

		public uint ContextId { get; }
		protected Syravex.Logging.ExtendedLogWrapper m_logger = new Syravex.Logging.ExtendedLogWrapper("NMI_MediaSource", string.Empty);
		#endregion


		#region Constructor
		public MediaFrameworkDirectShowStreamConsumerService(MediaFrameworkDirectShowgraphService graphService)
		{
			m_graphService = graphService;
			// Assigned once at construction, so every event from this instance carries the same
			// context id.
			ContextId = ContextIdGenerator.New;
		}

		#endregion Constructor


		#region IMediaFrameworkPlayerStreamConsumerService Members
		public object StreamConsumer
		{
			get
			{
				IVMSMediaSourceFilter msFilter = null;
				IVMSMediaSource msSource = null;
				EtwLogger.EtwDebug((ushort)5, 873u, VideoControlId, ContextId, $"MediaFrameworkDirectShowControlService.StreamConsumer --> {PropertyName} ");

				try
				{
					msFilter = GetPlugin<IVMSMediaSourceFilter>();
					if (msFilter == null)
						return null;

					msSource = msFilter.MediaSource;
					if (msSource == null)
						return null;

					// A COM-backed source is not handed out. It returns null and is released in
					// the finally block.
					return Marshal.IsComObject(msSource) ? null : msSource;
				}
				finally
				{
					// Only COM wrappers are released, so a managed source returned to the caller
					// stays usable.
					if (msFilter != null && Marshal.IsComObject(msFilter))
						DsUtils.ReleaseCom(msFilter);

					if (msSource != null && Marshal.IsComObject(msSource))
						DsUtils.ReleaseCom(msSource);
				}
			}

		}

		/// <summary>
		/// Without a graph service this returns default(T), which StreamConsumer treats as no
		/// consumer.
		/// </summary>
		private T GetPlugin<T>()
		{
			if (m_graphService != null)
				return m_graphService.GetPlugin<T>();

			return default(T);
		}
		#endregion
	}
}
