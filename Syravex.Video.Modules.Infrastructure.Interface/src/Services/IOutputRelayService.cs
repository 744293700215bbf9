/*
 * Declares listing a camera's output relays as a List and setting one relay's state, which reports
 * a bool result.
 */
using System.Collections.Generic;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
    public interface IOutputRelayService
    {
        List<IReviewOutputRelay> GetOutputRelaysFromCamera(IReviewCamera camera);
        bool SetOutputRelayState(IReviewOutputRelay outputRelay);
    }
}
