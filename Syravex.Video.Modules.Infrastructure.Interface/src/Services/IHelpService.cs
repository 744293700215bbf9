/*
 * Declares a single Init method with no arguments or result.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
    public interface IHelpService
    {
        #region Methods
        void Init();
        #endregion Methods
    }
}
