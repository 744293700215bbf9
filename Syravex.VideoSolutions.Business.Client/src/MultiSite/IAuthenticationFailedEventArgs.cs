using System;
using System.Runtime.InteropServices;
using Syravex.VideoSolutions.Business.Client.WCF;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Security;

namespace Syravex.VideoSolutions.Business.Client.MultiSite
{
    /// <summary>
    /// Represents an event that is raised when a connection is made to a site but login fails.  Users of <see cref="MultiSiteHelper"/> should provide login credentials
    /// for the specified site <see cref="IAuthenticationFailedEventArgs.SiteID"/>, using the authentication info provided by <see cref="IAuthenticationFailedEventArgs.Site"/>.
    /// <para></para>
    /// Failure to provide correct login credentials will result in exceptions being thrown when calling <see cref="MultiSiteHelper"/> methods.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("D2D73CEB-219C-4590-8CA6-A18FE8E873D3")]
    public interface IAuthenticationFailedEventArgs
    {
        /// <summary>
        /// Internal ID for the site whose connection failed.  For example "Site2".
        /// </summary>
        string SiteID { get; }
        /// <summary>
        /// Complete site object to which the connection was made.
        /// </summary>
        INextivaSite Site { get; }
        /// <summary>
        /// The exception that represents the error (if an error occurred)
        /// </summary>
        IClientSDKException Exception { get; }
    }
}
