namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
    #region Using Directives


    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
    using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
    using Syravex.VideoSolutions.Business.Common;

    #endregion Using Directives

    /// <summary>
    /// Adds server-side export queries on top of the base export contract.
    /// </summary>
    public interface IExtendedExportManagerService: IExportManagerService
    {
        /// <summary>
        /// This method determines whether an export is server-side.
        /// </summary>
        /// <param name="guid">The export guid</param>
        bool IsServerSide(string guid);

        /// <summary>
        /// This method returns a universal Integration Folder shared directory which can be used by all exports regardless of the user who ran the job.
        /// </summary>
        string GetServerSharedDirectory();
    }
}
