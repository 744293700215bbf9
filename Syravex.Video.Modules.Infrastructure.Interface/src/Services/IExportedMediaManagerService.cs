/*
 * Declares a single operation that loads exported media from a folder given by its path string.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
    #region Using Directives

    using System.Windows.Forms;

    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

    #endregion Using Directives

    public interface IExportedMediaManagerService
    {
        #region Methods

        void LoadExportedMediaFolder(string folderPath);
        #endregion Methods
    }
}
