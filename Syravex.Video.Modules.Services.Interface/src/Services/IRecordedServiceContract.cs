/*
 * Declares a WCF contract for displaying recorded camera video. Each call returns a
 * DisplayRecordedTaskInfo for each request.
 */
using System;

using System.ServiceModel;
using schemas.syravex.com._2010._04._12.NextivaWS;
using Syravex.Video.Modules.Services.Interface.Data;

namespace Syravex.Video.Modules.Services.Interface.Services
{
    [ServiceContract(Namespace = "http://schemas.syravex.com/ReviewApplication/")]
    public interface IRecordedServiceContract
    {
        #region camera based operations
        /// <summary>
        /// Takes a camera with a start and end time directly. DisplayRecordedByInfo takes a
        /// DisplayRecordedInfo instead.
        /// </summary>
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        DisplayRecordedTaskInfo DisplayRecorded(CameraID camera, DateTime startTime, DateTime endTime);

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        DisplayRecordedTaskInfo DisplayRecordedByInfo(DisplayRecordedInfo info);

        /// <summary>
        /// Takes an array of requests and returns an array of task infos.
        /// </summary>
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        DisplayRecordedTaskInfo[] DisplayRecordedMultiple(DisplayRecordedInfo[] info);

        /// <summary>
        /// The three ByWorkspace forms match the three above, adding a ReviewWorkspaceID for the
        /// target workspace.
        /// </summary>
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        DisplayRecordedTaskInfo DisplayRecordedByWorkspace(CameraID camera, DateTime startTime, DateTime endTime, ReviewWorkspaceID workspaceID);

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        DisplayRecordedTaskInfo DisplayRecordedByWorkspaceInfo(DisplayRecordedInfo info, ReviewWorkspaceID workspaceID);

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        DisplayRecordedTaskInfo[] DisplayRecordedMultipleByWorkspace(DisplayRecordedInfo[] info, ReviewWorkspaceID workspaceID);
        #endregion
    }
}
