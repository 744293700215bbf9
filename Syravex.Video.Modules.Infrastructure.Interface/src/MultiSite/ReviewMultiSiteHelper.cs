/*
 * Static factory overloads that build a MultiSiteOperationContext from no sites, one site ID, an
 * array of site IDs, or an array plus a timeout. Each returns it through the
 * IMultiSiteOperationContext interface.
 */
using Syravex.Video.Modules.Infrastructure.Interface;

namespace Syravex.Video.Modules.Infrastructure.Interface.MultiSite
{
    public static class ReviewMultiSiteHelper
    {
        /// <summary>
        /// Leaves Sites null and the timeout at zero.
        /// </summary>
        public static IMultiSiteOperationContext CreateOperationContext()
        {
            return new MultiSiteOperationContext();
        }

        /// <summary>
        /// A context for one site.
        /// </summary>
        public static IMultiSiteOperationContext CreateOperationContext(string siteID)
        {
            // Wraps the single ID in a one-element array.
            return new MultiSiteOperationContext(new string[] { siteID });
        }

        public static IMultiSiteOperationContext CreateOperationContext(string[] siteIDs)
        {
            return new MultiSiteOperationContext(siteIDs);
        }

        public static IMultiSiteOperationContext CreateOperationContext(string[] siteIDs, int timeout)
        {
            return new MultiSiteOperationContext(siteIDs, timeout); 
        }
    }
}
