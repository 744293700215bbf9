/*
 * One site's outcome of a multi-site call: the site ID, the result and the exception.
 */
using System;

namespace Syravex.Video.Modules.Infrastructure.Interface
{
    public interface IMultiSiteExecutionResult
    {
        Exception Exception { get; }
        string SiteID { get; }
        object Result { get; }
    }
}
