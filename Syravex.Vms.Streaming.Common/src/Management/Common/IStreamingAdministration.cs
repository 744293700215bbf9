#region Using directives

using System;
using System.Collections.Generic;
using System.Net;
using Syravex.VideoSolutions.Services.Common;

using System.ServiceModel;
using Syravex.Vms.Streaming.Common;
using Syravex.Vms.Streaming.Management.Common;
using Syravex.VideoSolutions.Media.Common;

#endregion

namespace Syravex.Vms.Streaming.Management.Common
{
    /// <summary>
    /// Interface used for administering non video/data stream related actions
    /// </summary>
    public interface IStreamingAdministration
    {
        /// <summary>
        /// Notify that device ownership has been moved to the current server
        /// </summary>
        /// <param name="deviceGuid"></param>
        void NotifyDeviceOwnershipMoved(Guid deviceGuid);

        /// <summary>
        /// Close streams by its id. Used by external class or even by CloseStreamsByClient
        /// </summary>
        /// <param name="streamIds"></param>
        void CloseStreams(IEnumerable<StreamId> streamIds);

        /// <summary>
        /// Close streams by clients ip address. Used by external class 
        /// </summary>
        /// <param name="clientType"></param>
        /// <param name="clientIp"></param>
        void CloseStreamsByClient(EStreamClientType clientType, IPAddress clientIp);
    }
}
