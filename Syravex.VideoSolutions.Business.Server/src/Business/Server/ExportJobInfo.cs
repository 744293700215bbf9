/*
 * Carries the data for one export job: its id, camera, time range, output file name, export
 * options, codec install link, and the owner and session it belongs to.
 */
using System;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business.Server.WCF.Constants;

namespace Syravex.VideoSolutions.Business.Server
{
    internal class ExportJobInfo
    {
        public Guid ExportJobId { get; set; }
        public Int32 CameraID { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public String FileName { get; set; }
        public ExportOptions Options { get; set; }
        public string CodecInstallLink { get; set; }
        public long OwnerId { get; set; }
        public Guid SessionId { get; set; }
    }
}
