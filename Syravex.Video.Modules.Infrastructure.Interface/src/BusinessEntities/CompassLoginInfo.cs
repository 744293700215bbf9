/*
 * Pairs a site endpoint string with a resource token string.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{ 
    public struct CompassLoginInfo
    {
        public string SiteEndPoint;

        public string ResourceToken;
    }
}
