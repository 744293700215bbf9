/*
 * Declares a WCF contract for guard tours built from an array of workspaces, a name and a dwell
 * time. A tour can be created, run, stopped, listed through a filter, and deleted.
 */
using System;
using System.Collections.Generic;

using System.ServiceModel;
using Syravex.Video.Modules.Services.Interface.Data;

namespace Syravex.Video.Modules.Services.Interface.Services
{
    [ServiceContract(Namespace = "http://schemas.syravex.com/ReviewApplication/")]
    public interface IGuardTourServiceContract
    {
        /// <summary>
        /// Returns the created tour's info, whose ID the run and delete calls take.
        /// </summary>
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        ReviewGuardTourInfo AddGuardTour(ReviewWorkspaceID[] workspaces, String name, int dwellTime);

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        void RunGuardTour(ReviewGuardTourID duardTour);

        /// <summary>
        /// Takes no ID, unlike RunGuardTour and DeleteGuardTour.
        /// </summary>
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        void StopGuardTour();

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        IList<ReviewGuardTourInfo> GetGuardTours(ReviewGuardTourFilterInfo filter);

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        void DeleteGuardTour(ReviewGuardTourID guardTour);
    }
}
