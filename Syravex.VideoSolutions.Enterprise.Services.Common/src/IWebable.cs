/*
 * Exposes a web page URL, requested for a caller-supplied culture.
 */
using System.Globalization;

namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    public interface IWebable
    {
        string WebPageUrl(CultureInfo cultureToUse);
    }
}
