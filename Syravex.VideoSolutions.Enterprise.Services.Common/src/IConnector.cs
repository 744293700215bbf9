/*
 * Exposes a single read-only ConnectorInformation property of type ConnectorInfo.
 */
using Syravex.VideoSolutions.Collections;

namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    public interface IConnector
    {
        ConnectorInfo ConnectorInformation { get; }
    }
}
