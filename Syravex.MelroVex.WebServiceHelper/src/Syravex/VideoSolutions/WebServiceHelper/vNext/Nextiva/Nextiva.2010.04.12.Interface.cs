namespace Syravex.MelroVex.WebServiceHelper {
    using System;
    using System.Threading.Tasks;
    using System.ServiceModel;
    
    
    // NOTE: Generated code may require at least .NET Framework 4.5 or .NET Core/Standard 2.0.
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/MediaManagement", ConfigurationName="IMediaManagementService")]
    public interface IMediaManagementService
    {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/MediaManagement/IMediaManagementService" +
            "/GetVideoClipList", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/MediaManagement/IMediaManagementService" +
            "/GetVideoClipListResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/MediaManagement/IMediaManagementService" +
            "/GetVideoClipListNextivaWSFaultFault", Name="NextivaWSFault", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
        schemas.syravex.com._2010._04._12.NextivaWS.MediaDataInfo GetVideoClipList(int cameraId, System.DateTime utcStart, System.DateTime utcEnd);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/MediaManagement/IMediaManagementService" +
            "/GetVideoClipList", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/MediaManagement/IMediaManagementService" +
            "/GetVideoClipListResponse")]
        System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.MediaDataInfo> GetVideoClipListAsync(int cameraId, System.DateTime utcStart, System.DateTime utcEnd);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/MediaManagement/IMediaManagementService" +
            "/GetAudioClipList", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/MediaManagement/IMediaManagementService" +
            "/GetAudioClipListResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/MediaManagement/IMediaManagementService" +
            "/GetAudioClipListNextivaWSFaultFault", Name="NextivaWSFault", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
        schemas.syravex.com._2010._04._12.NextivaWS.MediaDataInfo GetAudioClipList(int audioId, System.DateTime utcStart, System.DateTime utcEnd);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/MediaManagement/IMediaManagementService" +
            "/GetAudioClipList", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/MediaManagement/IMediaManagementService" +
            "/GetAudioClipListResponse")]
        System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.MediaDataInfo> GetAudioClipListAsync(int audioId, System.DateTime utcStart, System.DateTime utcEnd);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/MediaManagement/IMediaManagementService" +
            "/RetainVideo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/MediaManagement/IMediaManagementService" +
            "/RetainVideoResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/MediaManagement/IMediaManagementService" +
            "/RetainVideoNextivaWSFaultFault", Name="NextivaWSFault", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
        void RetainVideo(schemas.syravex.com._2010._04._12.NextivaWS.CameraID cameraID, System.DateTime startTimeUTC, System.DateTime endTimeUTC, int retentionTimeInDays);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/MediaManagement/IMediaManagementService" +
            "/RetainVideo", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/MediaManagement/IMediaManagementService" +
            "/RetainVideoResponse")]
        System.Threading.Tasks.Task RetainVideoAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraID cameraID, System.DateTime startTimeUTC, System.DateTime endTimeUTC, int retentionTimeInDays);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/MediaManagement/IMediaManagementService" +
            "/GetAvailableRecordingsRange", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/MediaManagement/IMediaManagementService" +
            "/GetAvailableRecordingsRangeResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(schemas.syravex.com._2010._04._12.NextivaWS.NextivaWSFault), Action="http://schemas.syravex.com/2010/04/12/NextivaWS/MediaManagement/IMediaManagementService" +
            "/GetAvailableRecordingsRangeNextivaWSFaultFault", Name="NextivaWSFault", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
        schemas.syravex.com._2010._04._12.NextivaWS.RecordingsRange GetAvailableRecordingsRange(schemas.syravex.com._2010._04._12.NextivaWS.CameraID _camera);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.syravex.com/2010/04/12/NextivaWS/MediaManagement/IMediaManagementService" +
            "/GetAvailableRecordingsRange", ReplyAction="http://schemas.syravex.com/2010/04/12/NextivaWS/MediaManagement/IMediaManagementService" +
            "/GetAvailableRecordingsRangeResponse")]
        System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.RecordingsRange> GetAvailableRecordingsRangeAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraID _camera);
    }
}
