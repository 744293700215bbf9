namespace Syravex.MelroVex.WebServiceHelper
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class MediaManagementServiceClient : System.ServiceModel.ClientBase<Syravex.MelroVex.WebServiceHelper.IMediaManagementService>, Syravex.MelroVex.WebServiceHelper.IMediaManagementService
    {
        public MediaManagementServiceClient()
        {
        }

        public MediaManagementServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }

        public MediaManagementServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public MediaManagementServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public MediaManagementServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }

        public schemas.syravex.com._2010._04._12.NextivaWS.MediaDataInfo GetVideoClipList(int cameraId, System.DateTime utcStart, System.DateTime utcEnd)
        {
            return base.Channel.GetVideoClipList(cameraId, utcStart, utcEnd);
        }

        public System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.MediaDataInfo> GetVideoClipListAsync(int cameraId, System.DateTime utcStart, System.DateTime utcEnd)
        {
            return base.Channel.GetVideoClipListAsync(cameraId, utcStart, utcEnd);
        }

        public schemas.syravex.com._2010._04._12.NextivaWS.MediaDataInfo GetAudioClipList(int audioId, System.DateTime utcStart, System.DateTime utcEnd)
        {
            return base.Channel.GetAudioClipList(audioId, utcStart, utcEnd);
        }

        public System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.MediaDataInfo> GetAudioClipListAsync(int audioId, System.DateTime utcStart, System.DateTime utcEnd)
        {
            return base.Channel.GetAudioClipListAsync(audioId, utcStart, utcEnd);
        }

        public void RetainVideo(schemas.syravex.com._2010._04._12.NextivaWS.CameraID cameraID, System.DateTime startTimeUTC, System.DateTime endTimeUTC, int retentionTimeInDays)
        {
            base.Channel.RetainVideo(cameraID, startTimeUTC, endTimeUTC, retentionTimeInDays);
        }

        public System.Threading.Tasks.Task RetainVideoAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraID cameraID, System.DateTime startTimeUTC, System.DateTime endTimeUTC, int retentionTimeInDays)
        {
            return base.Channel.RetainVideoAsync(cameraID, startTimeUTC, endTimeUTC, retentionTimeInDays);
        }

        public schemas.syravex.com._2010._04._12.NextivaWS.RecordingsRange GetAvailableRecordingsRange(schemas.syravex.com._2010._04._12.NextivaWS.CameraID _camera)
        {
            return base.Channel.GetAvailableRecordingsRange(_camera);
        }

        public System.Threading.Tasks.Task<schemas.syravex.com._2010._04._12.NextivaWS.RecordingsRange> GetAvailableRecordingsRangeAsync(schemas.syravex.com._2010._04._12.NextivaWS.CameraID _camera)
        {
            return base.Channel.GetAvailableRecordingsRangeAsync(_camera);
        }
    }
}
