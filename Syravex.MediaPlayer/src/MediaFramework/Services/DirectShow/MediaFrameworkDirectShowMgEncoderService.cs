/*
 * Exposes the settings and live statistics of an encoder filter held by a DirectShow graph service
 * through the media gateway encoder interface. Every property asks the graph service for a fresh
 * COM reference through GetPlugin, reads or writes one value, and releases that reference in a
 * finally block, so no encoder reference is kept between calls. Failures are logged and swallowed.
 * Getters then fall back to a default value or an empty string, and setters change nothing. Each
 * setter first sends a debug trace tagged with the video control id and context id. The graph
 * service is the only shared state and may be null.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using Syravex.Diagnostics;
using Syravex.Logging;
using Syravex.MediaCore.FiltersLib;
using Syravex.MediaCoreLib;
using Syravex.MediaPlayer.MediaFramework.Services.Interfaces;

namespace Syravex.MediaPlayer.MediaFramework.Services.DirectShow
{
	public class MediaFrameworkDirectShowMgEncoderService : IMediaFrameworkMediaGatewayEncoderService
	{
		#region members & properties

		/// <summary>
		/// May be null. PropertyName, VideoControlId and GetPlugin each check it and then act as if
		/// no encoder exists.
		/// </summary>
		private readonly MediaFrameworkDirectShowgraphService m_graphService;
		/// <summary>
		/// Protected, so derived classes log to the same channel.
		/// </summary>
		protected ExtendedLogWrapper m_logger = new ExtendedLogWrapper("NMI_MediaSource", String.Empty);


		/// <summary>
		/// Used only inside setter trace messages. It is empty when there is no graph service.
		/// </summary>
		internal string PropertyName { get { return m_graphService?.PropertyName ?? string.Empty; } }

		/// <summary>
		/// Gives 0 without a graph service. Each setter passes it to its trace together with
		/// ContextId, so traces from one instance can be grouped.
		/// </summary>
		public int VideoControlId { get { return m_graphService == null ? 0 : m_graphService.VideoControlId; } }

		public uint ContextId { get; }
		#endregion

		public MediaFrameworkDirectShowMgEncoderService(MediaFrameworkDirectShowgraphService graphService)
		{
			m_graphService = graphService;
			// Assigned once here. The property has no setter, so every trace from this instance
			// carries the same id.
			ContextId = ContextIdGenerator.New;
		}

		#region IMediaFrameworkMediaGatewayEncoderService Members

		public int Bitrate
		{
			get
			{
				IVVSMediaEncoder encoder = null;
				try
				{
					encoder = GetPlugin<IVVSMediaEncoder>();
					// With no plugin, GetPlugin gives null and this access throws. The catch logs
					// it, and the getter returns 0.
					return encoder.Bitrate;
				}
				catch (Exception ex)
				{
					m_logger.Error("Exception while getting DirectShow Encoder Filter : {0}", ex);
				}
				finally
				{
					// The IsComObject check matters because ReleaseComObject throws
					// ArgumentException for a plain managed object. Releasing here drops the
					// reference GetPlugin handed out for this one read.
					if (encoder != null && Marshal.IsComObject(encoder))
						Marshal.ReleaseComObject(encoder);
				}

				// Reached only after an exception was logged, so callers cannot tell a failed read
				// from a real 0.
				return default(int);
			}
			set
			{
				IVVSMediaEncoder encoder = null;
				// The trace runs before the fetch, so the attempt is recorded even when the plugin
				// lookup fails.
				EtwLogger.EtwDebug(5, 859, VideoControlId, ContextId, String.Format("MediaFrameworkDirectShowControlService.Bitrate --> {0} Set  {1}", PropertyName, value));
				try
				{
					encoder = GetPlugin<IVVSMediaEncoder>();
					// With no plugin the value is dropped without any log entry, because no
					// exception occurs.
					if (encoder != null) encoder.Bitrate = value;
				}
				catch (Exception ex)
				{
					m_logger.Error("Exception while getting DirectShow Encoder Filter : {0}", ex);
				}
				finally
				{
					if (encoder != null && Marshal.IsComObject(encoder))
						Marshal.ReleaseComObject(encoder);
				}
			}
		}

		public double FrameRate
		{
			get
			{
				IVVSMediaEncoder encoder = null;
				try
				{
					encoder = GetPlugin<IVVSMediaEncoder>();
					// Fails in the same way as Bitrate and then yields 0.0.
					return encoder.FrameRate;
				}
				catch (Exception ex)
				{
					m_logger.Error("Exception while getting DirectShow Encoder Filter : {0}", ex);
				}
				finally
				{
					if (encoder != null && Marshal.IsComObject(encoder))
						Marshal.ReleaseComObject(encoder);
				}

				return default(double);
			}
			set
			{
				IVVSMediaEncoder encoder = null;
				EtwLogger.EtwDebug(5, 860, VideoControlId, ContextId, String.Format("MediaFrameworkDirectShowControlService.FrameRate --> {0} Set {1}", PropertyName, value));
				try
				{
					encoder = GetPlugin<IVVSMediaEncoder>();
					// A missing plugin leaves the frame rate unchanged and unlogged, as in the
					// other setters.
					if (encoder != null) encoder.FrameRate = value;
				}
				catch (Exception ex)
				{
					m_logger.Error("Exception while getting DirectShow Encoder Filter : {0}", ex);
				}
				finally
				{
					if (encoder != null && Marshal.IsComObject(encoder))
						Marshal.ReleaseComObject(encoder);
				}
			}
		}

		public int KeyframeDistance
		{
			get
			{
				IVVSMediaEncoder encoder = null;
				try
				{
					encoder = GetPlugin<IVVSMediaEncoder>();
					// Same fetch, read and release sequence. A failure returns 0.
					return encoder.KeyframeDistance;
				}
				catch (Exception ex)
				{
					m_logger.Error("Exception while getting DirectShow Encoder Filter : {0}", ex);
				}
				finally
				{
					if (encoder != null && Marshal.IsComObject(encoder))
						Marshal.ReleaseComObject(encoder);
				}

				return default(int);
			}
			set
			{
				IVVSMediaEncoder encoder = null;
				EtwLogger.EtwDebug(5, 861, VideoControlId, ContextId, String.Format("MediaFrameworkDirectShowControlService.KeyframeDistance --> {0} Set {1}", PropertyName, value));
				try
				{
					encoder = GetPlugin<IVVSMediaEncoder>();
					if (encoder != null) encoder.KeyframeDistance = value;
				}
				catch (Exception ex)
				{
					m_logger.Error("Exception while getting DirectShow Encoder Filter : {0}", ex);
				}
				finally
				{
					if (encoder != null && Marshal.IsComObject(encoder))
						Marshal.ReleaseComObject(encoder);
				}
			}
		}

		public int MinimumCompression
		{
			get
			{
				IVVSMediaEncoder encoder = null;
				try
				{
					encoder = GetPlugin<IVVSMediaEncoder>();
					// Read independently of MaximumCompression, so each bound costs its own plugin
					// fetch and release.
					return encoder.MinimumCompression;
				}
				catch (Exception ex)
				{
					m_logger.Error("Exception while getting DirectShow Encoder Filter : {0}", ex);
				}
				finally
				{
					if (encoder != null && Marshal.IsComObject(encoder))
						Marshal.ReleaseComObject(encoder);
				}
				return default(int);
			}
			set
			{
				IVVSMediaEncoder encoder = null;
				EtwLogger.EtwDebug(5, 862, VideoControlId, ContextId, String.Format("MediaFrameworkDirectShowControlService.MinimumCompression --> {0} Set {1}", PropertyName, value));
				try
				{
					encoder = GetPlugin<IVVSMediaEncoder>();
					// Each bound is written on its own. Nothing here checks it against
					// MaximumCompression.
					if (encoder != null) encoder.MinimumCompression = value;
				}
				catch (Exception ex)
				{
					m_logger.Error("Exception while getting DirectShow Encoder Filter : {0}", ex);
				}
				finally
				{
					if (encoder != null && Marshal.IsComObject(encoder))
						Marshal.ReleaseComObject(encoder);
				}
			}
		}

		public int MaximumCompression
		{
			get
			{
				IVVSMediaEncoder encoder = null;
				try
				{
					encoder = GetPlugin<IVVSMediaEncoder>();
					return encoder.MaximumCompression;
				}
				catch (Exception ex)
				{
					m_logger.Error("Exception while getting DirectShow Encoder Filter : {0}", ex);
				}
				finally
				{
					if (encoder != null && Marshal.IsComObject(encoder))
						Marshal.ReleaseComObject(encoder);
				}

				return default(int);
			}
			set
			{
				IVVSMediaEncoder encoder = null;
				EtwLogger.EtwDebug(5, 863, VideoControlId, ContextId, String.Format("MediaFrameworkDirectShowControlService.MaximumCompression --> {0} Set {1}", PropertyName, value));
				try
				{
					encoder = GetPlugin<IVVSMediaEncoder>();
					// The encoder gets the value as given, with no range check in this class.
					if (encoder != null) encoder.MaximumCompression = value;
				}
				catch (Exception ex)
				{
					m_logger.Error("Exception while getting DirectShow Encoder Filter : {0}", ex);
				}
				finally
				{
					if (encoder != null && Marshal.IsComObject(encoder))
						Marshal.ReleaseComObject(encoder);
				}
			}
		}

		public VMSRateControlMethods RateControlMethod
		{
			get
			{
				IVVSMediaEncoder encoder = null;
				try
				{
					encoder = GetPlugin<IVVSMediaEncoder>();
					// A failed read returns the enum's default, which is the member whose value is
					// zero.
					return encoder.RateControlMethod;
				}
				catch (Exception ex)
				{
					m_logger.Error("Exception while getting DirectShow Encoder Filter : {0}", ex);
				}
				finally
				{
					if (encoder != null && Marshal.IsComObject(encoder))
						Marshal.ReleaseComObject(encoder);
				}

				return default(VMSRateControlMethods);
			}
			set
			{
				IVVSMediaEncoder encoder = null;
				// Unlike the numeric setters, this trace leaves out the new value.
				EtwLogger.EtwDebug(5, 864, VideoControlId, ContextId, "MediaFrameworkDirectShowControlService.RateControlMethod --> " + PropertyName + " Set ");
				try
				{
					encoder = GetPlugin<IVVSMediaEncoder>();
					if (encoder != null) encoder.RateControlMethod = value;
				}
				catch (Exception ex)
				{
					m_logger.Error("Exception while getting DirectShow Encoder Filter : {0}", ex);
				}
				finally
				{
					if (encoder != null && Marshal.IsComObject(encoder))
						Marshal.ReleaseComObject(encoder);
				}
			}
		}

		public VMSEncoderSettingsPresets EncoderSettingsPreset
		{
			get
			{
				IVVSMediaEncoder encoder = null;
				try
				{
					encoder = GetPlugin<IVVSMediaEncoder>();
					// A failed read gives default(VMSEncoderSettingsPresets), the member whose
					// value is zero.
					return encoder.EncoderSettingsPreset;
				}
				catch (Exception ex)
				{
					m_logger.Error("Exception while getting DirectShow Encoder Filter : {0}", ex);
				}
				finally
				{
					if (encoder != null && Marshal.IsComObject(encoder))
						Marshal.ReleaseComObject(encoder);
				}

				return default(VMSEncoderSettingsPresets);
			}
			set
			{
				IVVSMediaEncoder encoder = null;
				try
				{
					// The trace sits inside the try here, so an exception thrown while tracing is
					// caught and logged as an encoder error.
					EtwLogger.EtwDebug(5, 865, VideoControlId, ContextId, "MediaFrameworkDirectShowControlService.EncoderSettingsPreset --> " + PropertyName + " Set ");
					encoder = GetPlugin<IVVSMediaEncoder>();
					if (encoder != null) encoder.EncoderSettingsPreset = value;
				}
				catch (Exception ex)
				{
					m_logger.Error("Exception while getting DirectShow Encoder Filter : {0}", ex);
				}
				finally
				{
					if (encoder != null && Marshal.IsComObject(encoder))
						Marshal.ReleaseComObject(encoder);
				}
			}
		}

		public string CurrentInputFrameRate
		{
			get
			{
				IVVSMediaEncoderStats encoder = null;
				try
				{
					// Statistics come from a second interface, which is fetched and released the
					// same way as the settings interface.
					encoder = GetPlugin<IVVSMediaEncoderStats>();
					var fr = encoder.CurrentInputFrameRate;
					// The invariant culture keeps the text the same on every machine. For example,
					// 29.97 stays "29.97", while a comma-decimal culture would give "29,97".
					return fr.ToString(CultureInfo.InvariantCulture);
				}
				catch (Exception ex)
				{
					m_logger.Error("Exception while getting DirectShow Encoder Filter : {0}", ex);
				}
				finally
				{
					if (encoder != null && Marshal.IsComObject(encoder))
						Marshal.ReleaseComObject(encoder);
				}

				// An empty string, not "0", marks a failed read of the statistic.
				return String.Empty;
			}
		}

		public string CurrentOutputFrameRate
		{
			get
			{
				IVVSMediaEncoderStats encoder = null;
				try
				{
					encoder = GetPlugin<IVVSMediaEncoderStats>();
					var fr = encoder.CurrentOutputFrameRate;
					// Formatted with the invariant culture, so a caller parsing the text should
					// use the same culture.
					return fr.ToString(CultureInfo.InvariantCulture);

				}
				catch (Exception ex)
				{
					m_logger.Error("Exception while getting DirectShow Encoder Filter : {0}", ex);
				}
				finally
				{
					if (encoder != null && Marshal.IsComObject(encoder))
						Marshal.ReleaseComObject(encoder);
				}

				return String.Empty;
			}
		}

		public string CurrentOutputBitRate
		{
			get
			{
				IVVSMediaEncoderStats encoder = null;
				try
				{
					encoder = GetPlugin<IVVSMediaEncoderStats>();
					var fr = encoder.CurrentOutputBitRate;
					// Same formatting and failure rule as the two frame-rate statistics.
					return fr.ToString(CultureInfo.InvariantCulture);
				}
				catch (Exception ex)
				{
					m_logger.Error("Exception while getting DirectShow Encoder Filter : {0}", ex);
				}
				finally
				{
					if (encoder != null && Marshal.IsComObject(encoder))
						Marshal.ReleaseComObject(encoder);
				}

				return String.Empty;
			}
		}

		public IVMSPerformance Performance
		{
			get
			{
				IVVSMediaEncoderStats encoder = null;
				try
				{
					encoder = GetPlugin<IVVSMediaEncoderStats>();
					// The as cast gives null when the stats object does not also implement
					// IVMSPerformance. The stats reference is then released in finally, and the
					// getter returns null.
					var performance = encoder as IVMSPerformance;
					// The returned reference stays alive for the caller, so it is not released here.
					if (performance != null) encoder = null;
					return performance;
				}
				catch (Exception ex)
				{
					m_logger.Error("Exception while getting DirectShow Video Encoder for ChangeEncodingProfile : {0}", ex);
				}
				finally
				{
					if (encoder != null && Marshal.IsComObject(encoder))
						Marshal.ReleaseComObject(encoder);
				}
				// Reached only after a logged exception. The caller gets null, as in the
				// failed-cast case.
				return null;
			}
		}

		/// <summary>
		/// Returns default(T), which is null for the interface types used here, when there is no
		/// graph service. Each call fetches a fresh reference from the graph, which is why every
		/// member releases what it gets, except what Performance hands to the caller.
		/// </summary>
		T GetPlugin<T>()
		{
			return m_graphService != null ? m_graphService.GetPlugin<T>() : default(T);
		}
		#endregion
	}
}
