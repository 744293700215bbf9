/*
 * Forwards media-gateway control settings, such as striding thresholds and transcoding bypass, to
 * the time shifter filter in the DirectShow graph or to a file media source obtained from a
 * service provider. Each call traces its arguments together with the control id and a per-instance
 * context id, fetches the target object, applies the setting and releases any filter reference in
 * a finally block. Missing objects make a call a no-op or a false result, and exceptions are
 * logged, not rethrown.
 */
using System;
using Syravex.DirectShow;
using Syravex.Diagnostics;
using Syravex.Logging;
using Syravex.MediaCore.FileMediaSourceLib;
using Syravex.MediaPlayer.MediaFramework.Services.Interfaces;
using Syravex.MediaCore.FiltersLib;

namespace Syravex.MediaPlayer.MediaFramework.Services.DirectShow
{
    public class MediaFrameworkDirectShowMgControlService: IMediaFrameworkMediaGatewayControlService
    {
        private readonly MediaFrameworkDirectShowgraphService m_graphService;
        /// <summary>
        /// Used only to label the trace messages.
        /// </summary>
        internal string PropertyName => m_graphService?.PropertyName ?? string.Empty;
        public int VideoControlId => m_graphService?.VideoControlId ?? 0;
        public uint ContextId { get; }

        #region Logger

        protected ExtendedLogWrapper m_logger = new ExtendedLogWrapper("NMI_MediaSource", string.Empty);

        #endregion Logger

        public MediaFrameworkDirectShowMgControlService(MediaFrameworkDirectShowgraphService graphService)
        {
            m_graphService = graphService;
            // Generated once per instance so all traces from this service share one id.
            ContextId = ContextIdGenerator.New;
        }

        /// <summary>
        /// implements the IVSGraph.SetStridingThreshold
        /// </summary>
        /// <param name="thresholdValue">The threshold value.</param>
        /// <param name="keyFrameOnlyOnReversePlayback"></param>
        /// <returns><c>true</c> if success, otherwise <c>false</c></returns>
        public bool SetStridingThreshold(double thresholdValue, bool keyFrameOnlyOnReversePlayback)
        {
            IVMSTimeShifterFilter filterIVMSTimeShifterFilter = null;
            EtwLogger.EtwDebug(EtwLogger.LogTypes.Trace, EventLogEvents.MediaFrameworkDirectShowService, VideoControlId, ContextId, $"MediaFrameworkDirectShowMgControlService.SetStridingThreshold --> {PropertyName} thresholdValue:{thresholdValue}, keyFrameOnlyOnReversePlayback: {keyFrameOnlyOnReversePlayback}");
            try
            {
                // With no graph there is nothing to configure, so this case alone reports failure
                // before the filter lookup.
                if (m_graphService?.DsGraph == null)
                {
                    return false;
                }
                filterIVMSTimeShifterFilter = GetPlugin<IVMSTimeShifterFilter>();
                if (filterIVMSTimeShifterFilter!=null)
                {
                    // The sign carries the reverse-playback flag: threshold 8.0 with the flag set
                    // is stored as -8.0.
                    filterIVMSTimeShifterFilter.StridingThreshold = keyFrameOnlyOnReversePlayback ? -thresholdValue : thresholdValue;
                }
                
                
            }
            catch (Exception e)
            {
                m_logger.Error("Exception while getting DirectShow Shifter Filter : {0}", e);
                return false;
            }
            finally
            {
                if (filterIVMSTimeShifterFilter!=null && System.Runtime.InteropServices.Marshal.IsComObject(filterIVMSTimeShifterFilter))
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(filterIVMSTimeShifterFilter);
                }
            }

            // Reached also when the graph has no time shifter filter, so true means only that no
            // exception occurred.
            return true;
        }

        /// <summary>
        /// Implements the Cportview.SetStridingThreshold.
        /// </summary>
        /// <param name="serviceProvider"></param>
        /// <param name="bypassTranscoding">True means no transcoding</param>
        /// <param name="passthrough"></param>
        /// <param name="bitsPerSecond"></param>
        /// <param name="maxRateNoStriding"></param>
        /// <param name="strindingThreshold">[OUT]</param>
        /// <returns><c>true</c> if success, otherwise <c>false</c></returns>
        public bool SetStridingThreshold(IServiceProvider serviceProvider, bool bypassTranscoding, bool passthrough , int bitsPerSecond, double maxRateNoStriding, out double strindingThreshold)
        {
            EtwLogger.EtwDebug(EtwLogger.LogTypes.Trace, EventLogEvents.MediaFrameworkDirectShowService, VideoControlId, ContextId, $"MediaFrameworkDirectShowMgControlService.SetStridingThreshold --> {PropertyName} bypassTranscoding: {bypassTranscoding}, passthrough: {passthrough}, bitsPerSecond: {bitsPerSecond}, maxRateNoStriding: {maxRateNoStriding}");
            // Set before any early return, so callers receive maxRateNoStriding even when the
            // method returns false.
            strindingThreshold = maxRateNoStriding;
            if (serviceProvider == null)
            {
                return false;
            }
            try
            {
                // A provider that cannot supply a file media source gives null here and the method
                // returns false.
                IFileMediaSource fileMediaSourceObject = serviceProvider.GetService(typeof(IFileMediaSource)) as IFileMediaSource;
                if (fileMediaSourceObject == null)
                {
                    return false;
                }

                // in case of passthrough transcoding need to be disabled - transcoding or passthrough mode between jump leads to audio goes mute
                if (bypassTranscoding && passthrough)
                {
                    
                    // Example: passthrough with bitsPerSecond 2000000 caps the bitrate at 2000000
                    // and sets the threshold, and the out value, to 1.
                    fileMediaSourceObject.MaxBitrate = (uint)bitsPerSecond;
                    fileMediaSourceObject.StridingThreshold = strindingThreshold = 1;
                }
                else
                {
                    // If data is strided too much it could make said data improper to display
                    // Clients are dumb so pass a very large value to prevent this from happening
                    fileMediaSourceObject.MaxBitrate = 0;
                    fileMediaSourceObject.StridingThreshold = strindingThreshold = maxRateNoStriding;
                }                
            }
            catch (Exception e)
            {
                // The exception is only logged, so the method still returns true; the out value
                // holds whatever was last assigned.
                m_logger.Error("Exception while getting IFileMediaSource {0}", e);
            }

            return true;
        }

        public void SetBypassTranscoding(bool bypassTranscoding, string quality)
        {
            IVMSTimeShifterFilter filterIVMSTimeShifterFilter = null;
            EtwLogger.EtwDebug(EtwLogger.LogTypes.Trace, EventLogEvents.MediaFrameworkDirectShowService, VideoControlId, ContextId, $"MediaFrameworkDirectShowMgControlService.SetBypassTranscoding --> {PropertyName} bypassTranscoding: {bypassTranscoding}, quality: {quality}");
            
            try
            {
                if (m_graphService?.DsGraph == null)
                {
                    return ;
                }
                filterIVMSTimeShifterFilter = GetPlugin<IVMSTimeShifterFilter>();
                if (filterIVMSTimeShifterFilter != null)
                {
                    // Without a graph or filter the request is silently dropped, since this method
                    // returns nothing.
                    filterIVMSTimeShifterFilter.SetBypassTranscoding(bypassTranscoding, quality);
                }

            }
            catch (Exception e)
            {
                m_logger.Error("Exception while getting DirectShow Shifter Filter : {0}", e);
            }
            finally
            {
                if (filterIVMSTimeShifterFilter != null && System.Runtime.InteropServices.Marshal.IsComObject(filterIVMSTimeShifterFilter))
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(filterIVMSTimeShifterFilter);
                }
            }

        }


        private T GetPlugin<T>()
        {
            // Returns null for interface types when there is no graph service; callers check
            // before use.
            return m_graphService!=null ?  m_graphService.GetPlugin<T>():default(T);
        }

    }
}
