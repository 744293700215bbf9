/*
 * Applies decoder settings (deblocking, deinterlacing, key-frame-only decoding, motion-vector
 * callbacks) and exposes decoder performance for a DirectShow graph. Each member asks the shared
 * graph service for the decoder plugin, uses it, then releases that reference in a finally block,
 * so no reference is kept between calls. Errors are logged, and in the setters also published, but
 * never rethrown; a missing graph or decoder makes the call a no-op.
 */
using System;
using System.Runtime.InteropServices;
using Syravex.DirectShow;
using Syravex.Logging;
using Syravex.MediaCore.FiltersLib;
using Syravex.MediaCoreLib;
using Syravex.VideoSolutions.Business;
using Syravex.VideoSolutions.Diagnostics.ExceptionHandling;
using Syravex.MediaPlayer.MediaFramework.Services.Interfaces;

namespace Syravex.MediaPlayer.MediaFramework.Services.DirectShow
{
    public class MediaFrameworkDirectShowDecoderService: IMediaFrameworkPlayerDecoderService
    {
        private readonly MediaFrameworkDirectShowgraphService m_graphService;
        #region Logger

        protected ExtendedLogWrapper m_logger = new ExtendedLogWrapper("NMI_MediaSource", string.Empty);

        #endregion Logger

        public MediaFrameworkDirectShowDecoderService(MediaFrameworkDirectShowgraphService graphService)
        {
            m_graphService = graphService;
        }

        public void SetDeblockingAndDeinterlacing(DeinterlacingModes deinterlacingModes, DeblockingFilters deblockingFilters, bool decodeOnlyKeyframes)
        {
            // Declared before the try so the finally block can release whatever was obtained, even
            // after an exception.
            IVVSMediaDecoder vvsMediaDecoder = null;
            try
            {
                // Null when there is no graph service or the graph has no such plugin; both cases
                // return quietly.
                vvsMediaDecoder = GetPlugin<IVVSMediaDecoder>();
                if (vvsMediaDecoder == null)
                {
                    return;
                }
                vvsMediaDecoder.DeblockingFilter = deblockingFilters;
                vvsMediaDecoder.DeinterlacingMode = deinterlacingModes;
                // Key frames only, or every sample again when that is no longer asked for.
                if (decodeOnlyKeyframes)
                {
                    vvsMediaDecoder.DecodingMode = DecodingModes.VVSKF_I_FRAMES;
                }
                else
                {
                    vvsMediaDecoder.DecodingMode = DecodingModes.DecodingModes_AllSamples;
                }
            }
            catch (Exception ex)
            {
                // Properties assigned before the failure keep their new values; nothing is rolled
                // back.
                m_logger.Warn("Couldn't set Deinterlacing to decoder " + ex);
                ex.PublishNow();
            }
            finally
            {
                if (vvsMediaDecoder != null)
                {
                    DsUtils.ReleaseCom(vvsMediaDecoder);
                }
            }
        }

        /// <summary>
        /// Gets the performance of the video decoder
        /// </summary>
        /// <value>The performance.</value>
        public IVMSPerformance Performance
        {
            get
            {
                // If the decoder lacks the performance interface, the cast gives null, the decoder
                // is released in finally and null is returned.
                IVVSMediaDecoder vvsMediaDecoder = null;
                try
                {
                    vvsMediaDecoder = GetPlugin<IVVSMediaDecoder>();
                    // The returned interface is the same COM object, so it is handed to the
                    // caller unreleased; the finally block releases it only when not returned.
                    IVMSPerformance performance = vvsMediaDecoder as IVMSPerformance;
                    if (performance != null)
                    {
                        vvsMediaDecoder = null;
                    }
                    return performance;
                }
                catch (Exception ex)
                {
                    // After logging, control reaches the final return null, and the finally block
                    // releases any decoder reference still held.
                    m_logger.Error("Exception while getting DirectShow Video Decoder for GetDecoderStatistics  : {0}", ex);
                }
                finally
                {
                    if (vvsMediaDecoder != null && Marshal.IsComObject(vvsMediaDecoder))
                    {
                        Marshal.ReleaseComObject(vvsMediaDecoder);
                    }
                }
                return null;
            }
        }
        /// <summary>Set the callbacks interface of the live client for getting motion vectors</summary>
        /// <value>The motion vectors call back.</value>
        public IVVSMediaDecoderMotionCallback SetDecoderCallbacks
        {
            set
            {
                IVVSMediaDecoder vvsMediaDecoder = null;
                try
                {
                    vvsMediaDecoder = GetPlugin<IVVSMediaDecoder>();
                    if (vvsMediaDecoder == null)
                    {
                        return;
                    }
                    // The callback object is handed to the decoder; the local reference is still
                    // released in finally.
                    vvsMediaDecoder.MotionVectorsCallBack = value;
                }
                catch (Exception ex)
                {
                    m_logger.Warn("Couldn't callbacks to decoder " + ex);
                    ex.PublishNow();
                }
                finally
                {
                    if (vvsMediaDecoder != null)
                    {
                        DsUtils.ReleaseCom(vvsMediaDecoder);
                    }
                }
            }
        }

        private T GetPlugin<T>()
        {
            // With no graph service the result is default(T), null for interface types, which
            // every caller checks.
            return m_graphService != null ? m_graphService.GetPlugin<T>() : default(T);
        }
    }
}
