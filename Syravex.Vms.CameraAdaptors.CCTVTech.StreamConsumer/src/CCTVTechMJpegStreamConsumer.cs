using System;
using Syravex.Vms.CameraAdaptors.StreamConsumer.Common;
using Syravex.Vms.CameraAdaptors.StreamConsumer.Common.SdkStreaming;
using Syravex.Vms.ServiceSDK.Common;

namespace Syravex.Vms.CameraAdaptors.CCTVTech.StreamConsumer
{
  /// <summary>
  /// Pulls live Motion JPEG over HTTP from the camera's stream CGI for the consumer's encoder.
  /// </summary>
  public class CCTVTechMJpegStreamConsumer : HttpMediaStreamConsumerHelper
  {
    public override String AdaptorName
    {
      get { return CCTVTechConstants.MANUFACTURER + " [MJPEG]"; }
    }

    public override String FourCCCode
    {
      get { return FourCcConstants.ZJPG; }
    }

    public override CompressionModeEnum CompressionMode
    {
      get { return CompressionModeEnum.MJPEG; }
    }

    /// <summary>
    /// GetStream.cgi?Video= followed by the encoder id given in the stream consumer info.
    /// </summary>
    protected override String HttpResourceRequest
    {
      get { return CCTVTechConstants.MJPEG_GET_REQUEST + NextivaStreamConsumer.StreamConsumerInfo[StreamConsumerInfoConstants.EncoderId]; }
    }
  }
}
