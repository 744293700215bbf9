/*
 * URI helpers. FilterRSTPUri turns an RTSP path supplied by a camera into an absolute URI built on
 * a base URI. ValidateHttpRequestSettings checks that connection settings are filled in.
 */
using System;
using System.Text.RegularExpressions;

namespace Syravex.Vms.CameraAdaptors.RTSPGeneric.StreamConsumer
{
    public class Utils
    {
        public static string FilterRSTPUri(string rtspUri, Uri baseUri)
        {
            UriBuilder builder = null;
            try
            {
                // In case the rtsp path is an ip only, build path with host:port from base url
                string pattern = @"^([01]?\d\d?|2[0-4]\d|25[0-5])\.([01]?\d\d?|2[0-4]\d|25[0-5])\.([01]?\d\d?|2[0-4]\d|25[0-5])\.([01]?\d\d?|2[0-4]\d|25[0-5])";
                Regex ipOnlyRegex = new Regex(pattern);
                // The match is anchored only at the start, so any value beginning with a dotted
                // quad matches; its host is then dropped and only its path is kept under the base
                // URI.
                if (ipOnlyRegex.IsMatch(rtspUri))
                {
                    rtspUri = baseUri.OriginalString + new UriBuilder(rtspUri).Path;
                }
                if (rtspUri.StartsWith(":"))
                {
                    rtspUri = baseUri.OriginalString + rtspUri;
                }

                builder = new UriBuilder(rtspUri);

                if (!Equals(builder.Scheme, "rtsp"))
                {
                    // in case path is not fully qualified, build path from base url
                    builder = new UriBuilder(new Uri(baseUri, rtspUri));
                }
            }
            catch (UriFormatException exc)
            {
                // Only format errors whose message mentions the hostname fall back to resolving
                // against the base URI; all others are rethrown.
                if (exc.Message.Contains("hostname"))
                {
                    builder = new UriBuilder(new Uri(baseUri, rtspUri));
                }
                else
                {
                    throw;
                }
            }

            return builder.ToString();
        }

        public static bool ValidateHttpRequestSettings(string host, string username, string password)
        {
            bool valid = true;

            // The settings are valid only when both host and username are non-empty.
            valid &= !String.IsNullOrEmpty(host);
            valid &= !String.IsNullOrEmpty(username);

            return valid;
        }
    }
}
