/*
 * A controller that is started by calling Run; WorkItemController provides an empty virtual Run.
 */
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

namespace Syravex.Video.Modules.Infrastructure.Interface
{
    public interface IWorkItemController
    {
        void Run();
    }
}
