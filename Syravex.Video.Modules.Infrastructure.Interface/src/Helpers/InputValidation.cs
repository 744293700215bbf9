using System;
namespace Syravex.Video.Modules.Infrastructure.Interface.Helpers
{
	public static class InputValidation
	{
        private const int DEFAULT_PORT               = 5005;
        private const string DEFAULT_TRANSPORT_PROTOCOL = "tcp";

	    public static bool ValidateSiteEndpoint( string siteName, out string fullUri)
	    {
            if (!System.Text.RegularExpressions.Regex.IsMatch(siteName, @"(tcp://)|(https?://)"))
                fullUri = DEFAULT_TRANSPORT_PROTOCOL + @"://" + siteName;
            else
                fullUri = siteName;

            if (Uri.IsWellFormedUriString(fullUri, UriKind.Absolute))
            {
                var builder = new UriBuilder(fullUri);
                // UriBuilder reports -1 for schemes without a known default port, such as tcp, so
                // http and https addresses keep their implied port and get nothing appended.
                if (builder.Port == -1)
                    fullUri = fullUri + @":" + DEFAULT_PORT.ToString();
            }
            else
                return false;
            return true;
        }
	}
}
