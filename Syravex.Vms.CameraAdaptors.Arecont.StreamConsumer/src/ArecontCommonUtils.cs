using System;
using System.Globalization;
using Syravex.CommonFoundation.IpCamAdaptorCfg;
using Syravex.CommonFoundation.VideoCommon;
using Syravex.Vms.ServiceSDK.Common.Loggers;

namespace Syravex.Vms.CameraAdaptors.Arecont.StreamConsumer
{
    /// <summary>
    /// What the Arecont adaptor and its stream consumer share: the sensor window (region of
    /// interest) of a resolution on the model's sensor, and the camera requests that carry the
    /// adaptor's unique id.
    /// </summary>
    public static class ArecontCommonUtils
    {
        /// <summary>The model configuration's sensor width (int).</summary>
        public const string SensorWidthProperty = "SensorWidth";

        /// <summary>The model configuration's sensor height (int).</summary>
        public const string SensorHeightProperty = "SensorHeight";

        /// <summary>Whether the model's requests take the adaptor's unique id (bool; true when not given).</summary>
        public const string UniqueIdInRequestsProperty = "UniqueIdInRequests";

        /// <summary>
        /// The sensor window of the asked resolution: as large as the resolution (the image size
        /// when none is asked) and never larger than the sensor (the model's, else the window
        /// itself), centred on it at even offsets. sensorMode is "full" when the window is the
        /// whole sensor, else "roi".
        /// </summary>
        public static void ComputeSensorProperties(IAdaptorLogger logger, string model, AdaptorConfig config, Resolution resolution,
                                                   out string sensorMode, ref int roiWidth, ref int roiHeight, out int left, out int top)
        {
            if (resolution != null && resolution.Width > 0 && resolution.Height > 0)
            {
                roiWidth = resolution.Width;
                roiHeight = resolution.Height;
            }
            int sensorWidth = config == null ? roiWidth : config.GetSpecificPropertyAsInt(SensorWidthProperty, roiWidth);
            int sensorHeight = config == null ? roiHeight : config.GetSpecificPropertyAsInt(SensorHeightProperty, roiHeight);
            roiWidth = Math.Min(roiWidth, sensorWidth);
            roiHeight = Math.Min(roiHeight, sensorHeight);
            left = (sensorWidth - roiWidth) / 4 * 2;
            top = (sensorHeight - roiHeight) / 4 * 2;
            sensorMode = roiWidth == sensorWidth && roiHeight == sensorHeight ? "full" : "roi";

            int width = roiWidth, height = roiHeight, x = left, y = top;
            string mode = sensorMode;
            logger.LogDebug("Arecont", () => string.Format(CultureInfo.InvariantCulture, "{0}: sensor {1}x{2}, window {3}x{4} at {5},{6} ({7})",
                                                           model, sensorWidth, sensorHeight, width, height, x, y, mode));
        }

        /// <summary>The request with the adaptor's unique id added (id=...), unless the model's requests take none.</summary>
        public static string GetRequestWithUniqueId(int adaptorId, string request, AdaptorConfig config)
        {
            if (config != null && !config.GetSpecificPropertyAsBool(UniqueIdInRequestsProperty, true)) return request;
            return request + (request.IndexOf('?') >= 0 ? "&" : "?") + "id=" + adaptorId.ToString(CultureInfo.InvariantCulture);
        }
    }
}
