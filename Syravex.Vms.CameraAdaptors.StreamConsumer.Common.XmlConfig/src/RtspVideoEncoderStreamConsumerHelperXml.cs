namespace Syravex.Vms.CameraAdaptors.StreamConsumer.Common.XmlConfig
{
    using Syravex.CommonFoundation.IpCamAdaptorCfg;
    using Syravex.CommonFoundation.VideoCommon;
    using Syravex.Vms.CameraAdaptors.StreamConsumer.Common.SdkStreaming;
    using Syravex.Vms.ServiceSDK.Common.SdkHelpers;

    /// <summary>
    /// Base of an RTSP video consumer whose adaptor is configured by the camera model's XML
    /// configuration (AdaptorConfig, loaded for the adaptor's brand and the consumer's model) and
    /// that talks to the camera over HTTP as well (ComHelper).
    /// </summary>
    public abstract class RtspVideoEncoderStreamConsumerHelperXml : RtspMediaStreamConsumerHelper
    {
        /// <summary>The stream consumer info key of the video standard (NTSC or PAL; NTSC when not given).</summary>
        public const string VideoStandardKey = "VideoStandard";

        private AdaptorConfig m_adaptorConfig;
        private bool m_adaptorConfigLoaded;
        private HttpCommunicationHelper m_comHelper;

        /// <summary>The configuration of the camera's model (the brand's generic one when the model has none); null when neither exists.</summary>
        protected AdaptorConfig AdaptorConfig
        {
            get
            {
                if (!m_adaptorConfigLoaded)
                {
                    object standard = NextivaStreamConsumer.StreamConsumerInfo[VideoStandardKey];
                    VideoStandard videoStandard = standard != null && standard.ToString() == "PAL" ? VideoStandard.PAL : VideoStandard.NTSC;
                    m_adaptorConfig = AdaptorConfigParser.LoadConfig(Brand, videoStandard, NextivaStreamConsumer.Model)
                                      ?? AdaptorConfigParser.LoadConfig(Brand, videoStandard, null);
                    m_adaptorConfigLoaded = true;
                }
                return m_adaptorConfig;
            }
        }

        /// <summary>The brand whose configurations are loaded: the adaptor's name.</summary>
        protected virtual string Brand
        {
            get { return AdaptorName; }
        }

        /// <summary>HTTP requests to the camera, with its address and credentials.</summary>
        protected HttpCommunicationHelper ComHelper
        {
            get
            {
                return m_comHelper ?? (m_comHelper = new HttpCommunicationHelper(Logger, AdaptorName, NextivaStreamConsumer.IpAddress,
                    NextivaStreamConsumer.Port, NextivaStreamConsumer.UserName, NextivaStreamConsumer.Password));
            }
        }
    }
}
