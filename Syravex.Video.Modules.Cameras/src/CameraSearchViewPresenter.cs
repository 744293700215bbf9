/*
 * A presenter that turns the view's camera name text into a camera filter and starts a search by
 * running a work item command. The filter comes from the camera service found in the work item's
 * services, and the view's text is split into several names, each of them trimmed and added to the
 * filter. The sites passed in and the filter travel together in CameraSearchEventArgs. Cancel only
 * runs the cancelled command.
 */
namespace Syravex.Video.Modules.Cameras
{
    using System;
    using Syravex.Video.Modules.Cameras.BusinessEntities;
    using Syravex.Video.Modules.Cameras.Constants;
    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
    using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
    using Syravex.Video.Modules.Infrastructure.Interface.Services;
    using Syravex.VideoSolutions.Business.Common;

    public class CameraSearchViewPresenter : Syravex.Video.Modules.Infrastructure.Interface.Presenter<ICameraSearchView>
    {
        #region ... Interface Implementation

        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        #endregion

        internal void Search(string[] sites)
        {
            IReviewCameraFilter cameraFilter = this.CameraService.NewCameraFilter();

            // With an empty camera name no filter is sent and no command runs at all.
            if (!string.IsNullOrEmpty(this.View.CameraName))
            {
                string[] cameraNames = Utilities.SplitSearchString(this.View.CameraName);
                foreach (string cameraName in cameraNames)
                {
                    cameraFilter.AddCameraNameToFiltering(cameraName.Trim());
                }

                CameraSearchEventArgs e = new CameraSearchEventArgs(sites, cameraFilter);
                // The command name must match a command registered on the work item under this
                // name.
                this.WorkItem.Commands[CommandNames.CameraSearchCommand].Execute(e);
            }
        }

        internal void Cancel()
        {
            this.WorkItem.Commands[CommandNames.CameraSearchCancelledCommand].Execute();
        }

        public ICamerasManagerService CameraService
        {
            // The service is looked up in the work item again on every access, not stored.
            get { return WorkItem.Services.Get<ICamerasManagerService>(); }
        }
    }
}
