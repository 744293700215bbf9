/*
 * Declares registration of IKeyboardCommand objects, plus four read-only prefix strings for site,
 * camera, receiver and monitor.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

    public interface IKeyboardManagerService
    {
        void RegisterKeyboardCommand(IKeyboardCommand command);
        string SitePrefix { get; }
        string CameraPrefix { get; }
        string ReceiverPrefix { get;  }
        string MonitorPrefix { get;  }
    }


}
