/*
 * Declares a WCF contract for listing tours across sites and displaying them. Each display
 * operation returns a DisplayTourTaskInfo for each tour requested.
 */
using System.ServiceModel;

namespace Syravex.Video.Modules.Services.Interface
{
    [ServiceContract(Namespace = "http://schemas.syravex.com/ReviewApplication/")]
    public interface ITourServiceContract
    {
        /// <summary>
        /// Filters tours on all the given sites and returns a single MultiSiteTaskInfo covering
        /// them.
        /// </summary>
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        Data.MultiSiteTaskInfo GetTours(NextivaWS.SiteID[] sites, Data.TourFilterInfo filter);

        /// <summary>
        /// A tour can be displayed three ways: by TourID, by a DisplayTourInfo, or by an array of
        /// DisplayTourInfo. The array form returns an array of task infos.
        /// </summary>
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        Data.DisplayTourTaskInfo DisplayTour(NextivaWS.TourID camera);

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        Data.DisplayTourTaskInfo DisplayTourByInfo(Data.DisplayTourInfo info);

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        Data.DisplayTourTaskInfo[] DisplayTourMultiple(Data.DisplayTourInfo[] info);

        /// <summary>
        /// The three ByWorkspace forms mirror the three above, adding a ReviewWorkspaceID for the
        /// target workspace.
        /// </summary>
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        Data.DisplayTourTaskInfo DisplayTourByWorkspace(NextivaWS.TourID camera, Data.ReviewWorkspaceID workspaceID);

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        Data.DisplayTourTaskInfo DisplayTourByWorkspaceInfo(Data.DisplayTourInfo info, Data.ReviewWorkspaceID workspaceID);

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        Data.DisplayTourTaskInfo[] DisplayTourMultipleByWorkspace(Data.DisplayTourInfo[] info, Data.ReviewWorkspaceID workspaceID);
    }
}
