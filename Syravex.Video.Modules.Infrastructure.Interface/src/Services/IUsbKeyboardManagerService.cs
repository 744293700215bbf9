using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
    /// <summary>
    /// This service exposes API that enables you to register USB keyboard commands.
    /// </summary>
    public interface IUsbKeyboardManagerService
    {
        /// <summary>
        /// Sets the pathToConfigFile for the Key Management Service
        /// </summary>
        /// <param name="pathToConfigFile">pathToConfig file must be in full local (e.g. D://...) or UNC (e.g. \\\\MyServer\\backup\\test.dat) format </param>
        void SetPathToConfigFile(string pathToConfigFile);

        /// <summary>
        /// Registers a combination of keyboard keys you could use for specific operations in the system.
        /// </summary>
        /// <param name="command"></param>
        void RegisterKeyboardCommand(IUsbKeyboardCommand command);
    }
}
