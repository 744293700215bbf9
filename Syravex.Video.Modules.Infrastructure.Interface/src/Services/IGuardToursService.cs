/*
 * Extends IGuardTourServiceContract with a read-only GuardTourMode flag, the current IGuardTour,
 * and a string list of workspaces for the current guard tour.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.Services 
{

    #region Using Directives

    using System.Collections.Generic;

    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
    using Syravex.Video.Modules.Services.Interface.Services;

    #endregion Using Directives

    public interface IGuardToursService : IGuardTourServiceContract
    {
        #region Properties

        bool GuardTourMode { get; }

        #endregion Properties

        #region Methods

        IGuardTour GetCurrentGuardTour();
        List<string> GetCurrentGuardTourWorkSpaces();

        #endregion Methods
    }
}
