using System;

namespace Syravex.VideoSolutions.Recorder.Common
{
    /// <summary>
    /// What a recorder tells of itself (its service is "RecorderServiceInfo_" and the recorder id).
    /// </summary>
    public interface IRecorderInfo
    {
        /// <summary>The recorder's storage disks.</summary>
        RecorderDiskInfo[] GetStorageDiskInfo();
    }

    /// <summary>
    /// One storage disk of a recorder.
    /// </summary>
    [Serializable]
    public class RecorderDiskInfo
    {
        /// <summary>The disk's root path on the recorder.</summary>
        public string RootPath { get; set; }

        /// <summary>The free bytes on the disk.</summary>
        public long AvailableBytes { get; set; }

        /// <summary>True when the disk has failed.</summary>
        public bool Failed { get; set; }

        /// <summary>True when the disk is offline.</summary>
        public bool Offline { get; set; }

        /// <summary>The count of write errors on the disk.</summary>
        public long WriteErrors { get; set; }
    }
}
