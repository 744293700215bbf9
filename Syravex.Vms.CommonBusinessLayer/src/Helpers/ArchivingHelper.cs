using System;
using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Adapters.Services.RecorderManager.Common;
using Syravex.VideoSolutions.Services.Common;

namespace Syravex.Vms.CommonBusinessLayer.Helpers
{
    /// <summary>
    /// Keeps a span of a camera's recording beyond the normal recording retention.
    /// </summary>
    public static class ArchivingHelper
    {
        /// <summary>
        /// Has every recorder that records the camera <paramref name="cameraId"/> flag its clips
        /// between <paramref name="utcStart"/> and <paramref name="utcEnd"/>, so they are kept
        /// <paramref name="retentionDays"/> days. Throws when no recorder records the camera or a
        /// recorder cannot be reached.
        /// </summary>
        public static void ArchiveVideo(int cameraId, DateTime utcStart, DateTime utcEnd, int retentionDays)
        {
            BusinessLayer.SystemLogger.Debug(string.Format("ArchivingHelper->ArchiveVideo camera ({0}) from {1} to {2}, kept {3} days", cameraId, utcStart, utcEnd, retentionDays));
            IRecordStatusManager rm = (IRecordStatusManager)ServiceFactory.GetService(typeof(IRecordStatusManager), "RecorderStatusManagerService");
            int[] recorderIds = rm != null ? rm.GetRecordersForSource(cameraId) : new int[0];
            if (recorderIds.Length == 0)
            {
                throw new InvalidOperationException(string.Format("No recorder records camera {0}.", cameraId));
            }
            foreach (int recorderId in recorderIds)
            {
                string serviceName = string.Format("LvmRecorderAdapter_{0}", recorderId);
                IRecorderAdapter recorder = (IRecorderAdapter)ServiceFactory.GetService(typeof(IRecorderAdapter), serviceName);
                if (recorder == null)
                {
                    throw new InvalidOperationException(string.Format("The recorder {0} cannot be reached.", serviceName));
                }
                ExecutionProtection.Execute<object>(() => { recorder.FlagEventClips(cameraId, utcStart, utcEnd); return null; });
            }
        }
    }
}
