using System.Collections.Generic;
using Syravex.VideoSolutions.Business.Services.Common.Troubleshooting.ComponentLookup;
using Syravex.VideoSolutions.Collections;
using System;

namespace Syravex.VideoSolutions.Business.Services.Common
{
    /// <summary>
    /// This interface provides features for troubleshooting.
    /// </summary>
    public interface ITroubleshooting
    {
        /// <summary>
        /// This method returns the serverId or serverIp for the given search parameter.
        /// </summary>
        /// <param name="query">The id, name or serialNumber of the camera or recorder</param>
        /// <param name="queryType">Type of Query</param>
        /// <returns>The list of results found, can be 0 to n.</returns>
        List<ResultSet> LookupComponents(string query, QueryType queryType);
    }


}
