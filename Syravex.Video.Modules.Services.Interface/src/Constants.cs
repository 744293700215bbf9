/*
 * Holds the XML namespace strings for the service contracts and for the shared data types. The
 * contract and data attributes in the other files repeat these strings as literals, so changing a
 * constant here does not move any contract.
 */
namespace Syravex.Video.Modules.Services.Interface
{
    #region Service contracts.
    /// <summary>
    /// Service namespaces
    /// </summary>
    public static class Constants
    {
        public const string ReviewAgentServiceNamespace = "http://schemas.syravex.com/ReviewAgent/";
        public const string ReviewServiceNamespace = "http://schemas.syravex.com/ReviewApplication/";
        public const string ReviewApplicationAdminServiceNamespace = "http://schemas.syravex.com/ReviewApplicationAdmin/";
        public const string ReviewSubscriptionServiceNamespace = "http://schemas.syravex.com/ReviewSubscription/";
        public const string ReviewInteroperableSubscriptionServiceNamespace = "http://schemas.syravex.com/ReviewInteropSubscription/";
        public const string DataNamespace = "http://schemas.syravex.com/ReviewTypes/";
    }
    #endregion
}
