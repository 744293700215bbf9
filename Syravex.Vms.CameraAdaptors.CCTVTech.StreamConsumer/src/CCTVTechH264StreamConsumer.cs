/*
 * Pulls an H264 video stream from a CCTVTech camera over RTSP by supplying camera-specific
 * settings to the RtspMediaStreamConsumerHelper base. To build the stream address it first asks
 * the camera's GetNetwork.cgi for the live path of the configured encoder, through an HTTP helper
 * created on first use, then resolves that path against the base RTSP URI. Each instance takes a
 * number from a shared static counter, which appears in its AdaptorName.
 */
using System;
using System.Threading;
using Syravex.Vms.CameraAdaptors.StreamConsumer.Common;
using Syravex.Vms.ServiceSDK.Common;
using Syravex.Vms.CameraAdaptors.StreamConsumer.Common.SdkStreaming;
using Syravex.Vms.ServiceSDK.Common.SdkHelpers;

namespace Syravex.Vms.CameraAdaptors.CCTVTech.StreamConsumer
{
  public class CCTVTechH264StreamConsumer : RtspMediaStreamConsumerHelper
  {
    #region members
    private static Int32         s_objId;
    private readonly Int32       m_objId;
    private        HttpCommunicationHelper m_httpHelper;
    #endregion members

    #region Construction
    public CCTVTechH264StreamConsumer()
    {
      // Post-increment hands out the current count, so the first instance gets 0 and the next gets
      // 1.
      m_objId = s_objId++;
    }
    #endregion Construction

    #region Public Properties
    public override String AdaptorName
    {
      get
      {
        // Includes the calling thread's apartment state, so the same object can report different
        // names on different threads.
        return CCTVTechConstants.MANUFACTURER + " [H264] [" + Thread.CurrentThread.GetApartmentState() + "] [" + m_objId + "]";
      }
    }

    public override String FourCCCode
    {
      get { return "V264"; }
    }

    public override CompressionModeEnum CompressionMode
    {
      get { return CompressionModeEnum.CompressionMode_Video_H264; }
    }

    #endregion Public Properties

    #region Rtsp overrides

    protected override void ProvideSupportedRtpPayloadTypes()
    {
    }

    /// <summary>
    /// Reports unicast and success without contacting the camera.
    /// </summary>
    protected override Boolean SetMediaParameters(out Boolean isMulticast)
    {
      isMulticast = false;
      return true;
    }

    protected override Uri RtspResourceUri
    {
      get
      {
        try
        {
          String msgString;
          Boolean ret = HttpHelper.SendRequest(CCTVTechConstants.NETWORK_PARAMETERS_GET_REQUEST, out msgString);

          if (ret)
          {
            // The key is built from the encoder id, for example EncoderId 1 looks up "Path_Live1"
            // in the network parameters reply.
            String requestVideoCommand = Utils.GetSetDataValue(Logger, msgString, String.Format("Path_Live{0}", NextivaStreamConsumer.StreamConsumerInfo[StreamConsumerInfoConstants.EncoderId]));

#pragma warning disable 618
            Logger.LogDebug(AdaptorName, () => "CCTVTechH264Pin: Get RtspResourceUri=" + requestVideoCommand);
#pragma warning restore 618
            // Uri(Uri, String) resolves the path relative to the base, so a value starting with
            // "/" replaces the base path instead of extending it.
            return new Uri(BaseRtspResourceUri, requestVideoCommand);
          }
        }
        catch (Exception ex)
        {
          Logger.LogError(AdaptorName, () => "CCTVTechH264Pin: Get RtspResourceUri exception \r\n" + ex);
        }

        // Reached when the request fails or an exception was logged, leaving the caller with null.
        return null;
      }
    }

    public override Boolean KeepAliveTimerEnabled
    {
      get { return true; }
    }
    #endregion Rtsp overrides

    #region Http Helpers

    internal HttpCommunicationHelper HttpHelper
    {
      // Built once on first access, so the address, port and credentials are captured then and
      // later changes are not seen.
      get { return m_httpHelper ?? (m_httpHelper = new HttpCommunicationHelper(Logger, AdaptorName, NextivaStreamConsumer.IpAddress, NextivaStreamConsumer.Port, NextivaStreamConsumer.UserName, NextivaStreamConsumer.Password)); }
    }
    #endregion
  }
}
