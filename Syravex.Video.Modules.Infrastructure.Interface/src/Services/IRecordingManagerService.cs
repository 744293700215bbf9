/*
 * Declares per-camera recording control: starting a recording with a description and timeout,
 * which returns the task that StopRecording takes, and finding a camera's task. It also covers
 * checking manual recording support, status and the events manager, and listing tasks for a site
 * either as a returned list or through a multi-site context.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.MultiSite;

namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
    public interface IRecordingManagerService
    {
        IList<IReviewRecordingTask> GetRecordingTasks(string siteID);
        void GetRecordingTasks(IMultiSiteOperationContext context);
        IReviewRecordingTask StartRecording(IReviewCamera _camera, string _description, int _timeout);
        void StopRecording( IReviewRecordingTask recordingTask);
        IReviewRecordingTask GetRecordingTaskByCamera(IReviewCamera _camera);
        bool IsManualRecordingSupported(IReviewCamera camera);
        RecordingStatus GetRecordingStatus(IReviewCamera camera);
        IReviewEventsManager GetEventsManager(IReviewCamera camera);
    }
}
