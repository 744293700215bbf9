/*
 * Holds the HTTPS settings as nullable values, so an unset setting stays distinct from false or
 * zero.
 */
using System;


namespace Syravex.CommonFoundation.IpCamAdaptorCfg
{
    using System.Xml.Serialization;

    /// <summary>
    /// HTTPS
    /// </summary>
    [Serializable]
    public class Https
    {
        public bool? IsHttpsSupported { get; set; }
        public uint? DefaultHttpsPort { get; set; }
        public string DefaultCommunicationSecurityLevel { get; set; }
    }
}
