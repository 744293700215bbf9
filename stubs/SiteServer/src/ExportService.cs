// Stand-in for the site's server: the export service. A job checks that the camera has recordings
// in the span asked and makes a small Motion-JPEG AVI of it (one blank frame per recorded span,
// labelled with the camera and the span's start: the stand-in has no recorder to read video from),
// then waits (InProgress) for the client to download it.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Syravex.VideoSolutions.Business.Client;
using Syravex.VideoSolutions.Business.Client.WCF.DataObjectDCs;
using Syravex.VideoSolutions.Business.Common;

namespace Syravex.Stubs.SiteServer
{
    /// <summary>
    /// The site's export jobs, kept across sessions.
    /// </summary>
    internal static class Exports
    {
        public static int LastID;
        public static readonly ConcurrentDictionary<int, ExportJobState> Jobs = new ConcurrentDictionary<int, ExportJobState>();

        /// <summary>A job, its progress and its file.</summary>
        internal class ExportJobState
        {
            public ExportJobDC Data;
            public ExportJobStatusDC Status;
            public byte[] File;
        }
    }

    internal partial class SiteService
    {
        /// <summary>Time the stand-in spends in each stage of a job.</summary>
        private const int StageTime = 100;

        public ExportJobDC CreateExport(int _cameraID, DateTime _start, DateTime _end, string _fileName, ExportOptions _options)
        {
            CameraDC camera = Data.Cameras.FirstOrDefault(c => c.CameraID == _cameraID);
            if (camera == null || string.IsNullOrEmpty(_fileName) || _end <= _start)
            {
                throw Sessions.Fault(ClientSDKErrors.ExportJobCreationFailed, "The export job cannot be created.");
            }
            ExportJobDC data = new ExportJobDC
            {
                JobID = Interlocked.Increment(ref Exports.LastID),
                CameraID = _cameraID,
                Start = _start,
                End = _end,
                FileName = _fileName,
                Options = _options,
            };
            Exports.ExportJobState job = new Exports.ExportJobState
            {
                Data = data,
                Status = new ExportJobStatusDC { JobID = data.JobID, State = ExportJobState.Pending },
            };
            Exports.Jobs[data.JobID] = job;
            SiteData site = Data;
            Task.Run(() => Run(job, camera, site));
            return data;
        }

        public List<ExportJobStatusDC> GetExportJobStatuses(List<int> _jobIDs)
        {
            SiteData unused = Data;
            List<ExportJobStatusDC> statuses = new List<ExportJobStatusDC>();
            foreach (int id in _jobIDs)
            {
                Exports.ExportJobState job;
                if (Exports.Jobs.TryGetValue(id, out job))
                {
                    lock (job)
                    {
                        statuses.Add(new ExportJobStatusDC { JobID = id, State = job.Status.State, Percentage = job.Status.Percentage, FailureMessage = job.Status.FailureMessage });
                    }
                }
            }
            return statuses;
        }

        public byte[] GetExportFile(int _jobID)
        {
            Exports.ExportJobState job = Job(_jobID);
            lock (job)
            {
                if (job.Status.State != ExportJobState.InProgress)
                {
                    throw Sessions.Fault(ClientSDKErrors.ExportJobStatusUnavailable, "The export job has no file ready.");
                }
                job.Status = new ExportJobStatusDC { JobID = _jobID, State = ExportJobState.Succeeded, Percentage = 100 };
                return job.File;
            }
        }

        public void CancelExport(int _jobID)
        {
            Exports.ExportJobState job = Job(_jobID);
            lock (job)
            {
                ExportJobState state = job.Status.State;
                if (state == ExportJobState.Succeeded || state == ExportJobState.Failed || state == ExportJobState.Canceled)
                {
                    throw Sessions.Fault(ClientSDKErrors.ExportJobCannotBeDeleted, "The export job has ended.");
                }
                job.Status = new ExportJobStatusDC { JobID = _jobID, State = ExportJobState.Canceled };
                job.File = null;
            }
        }

        public List<ExportJobDC> GetExportJobs()
        {
            SiteData unused = Data;
            return Exports.Jobs.Values.Select(j => j.Data).OrderBy(j => j.JobID).ToList();
        }

        private Exports.ExportJobState Job(int _jobID)
        {
            SiteData unused = Data;
            Exports.ExportJobState job;
            if (!Exports.Jobs.TryGetValue(_jobID, out job))
            {
                throw Sessions.Fault(ClientSDKErrors.ExportJobNotFound, "The export job does not exist.");
            }
            return job;
        }

        /// <summary>
        /// Takes the job through its stages unless it is canceled meanwhile.
        /// </summary>
        private static void Run(Exports.ExportJobState _job, CameraDC _camera, SiteData _site)
        {
            ExportJobDC data = _job.Data;
            Thread.Sleep(StageTime);
            if (!Advance(_job, ExportJobState.RequestingData, null))
            {
                return;
            }
            List<Recording> recordings;
            lock (_site)
            {
                recordings = _site.Recordings.Where(r => r.CameraID == data.CameraID && r.Start < data.End && r.End > data.Start).OrderBy(r => r.Start).ToList();
            }
            Thread.Sleep(StageTime);
            if (recordings.Count == 0)
            {
                Advance(_job, ExportJobState.Failed, "No clips found.");
                return;
            }
            if (!Advance(_job, ExportJobState.Executing, null))
            {
                return;
            }
            byte[] file = Avi(recordings.Select(r => Frame(_camera.Name, r.Start > data.Start ? r.Start : data.Start)).ToList());
            Thread.Sleep(StageTime);
            lock (_job)
            {
                if (_job.Status.State == ExportJobState.Executing)
                {
                    _job.File = file;
                }
            }
            Advance(_job, ExportJobState.InProgress, null);
        }

        /// <summary>
        /// Moves the job to <paramref name="_state"/>; false when it was canceled.
        /// </summary>
        private static bool Advance(Exports.ExportJobState _job, ExportJobState _state, string _failure)
        {
            lock (_job)
            {
                if (_job.Status.State == ExportJobState.Canceled)
                {
                    return false;
                }
                _job.Status = new ExportJobStatusDC
                {
                    JobID = _job.Data.JobID,
                    State = _state,
                    Percentage = _state == ExportJobState.InProgress ? 100 : 0,
                    FailureMessage = _failure,
                };
                return true;
            }
        }

        private static byte[] Frame(string _cameraName, DateTime _time)
        {
            using (System.Drawing.Bitmap frame = new System.Drawing.Bitmap(FrameWidth, FrameHeight))
            using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(frame))
            using (MemoryStream stream = new MemoryStream())
            {
                graphics.Clear(System.Drawing.Color.Black);
                graphics.DrawString(_cameraName + " " + _time.ToString("s"), System.Drawing.SystemFonts.DefaultFont, System.Drawing.Brushes.White, 4, 4);
                frame.Save(stream, System.Drawing.Imaging.ImageFormat.Jpeg);
                return stream.ToArray();
            }
        }

        private const int FrameWidth = 320;
        private const int FrameHeight = 240;

        /// <summary>
        /// A one-stream Motion-JPEG AVI of <paramref name="_frames"/>, one frame a second, with its index.
        /// </summary>
        private static byte[] Avi(List<byte[]> _frames)
        {
            int largest = _frames.Max(f => f.Length);
            byte[] avih = Block(w =>
            {
                w.Write(1000000); w.Write(largest); w.Write(0); w.Write(0x10);
                w.Write(_frames.Count); w.Write(0); w.Write(1); w.Write(largest);
                w.Write(FrameWidth); w.Write(FrameHeight); w.Write(new byte[16]);
            });
            byte[] strh = Block(w =>
            {
                w.Write(Encoding.ASCII.GetBytes("vidsMJPG")); w.Write(0); w.Write(0); w.Write(0);
                w.Write(1); w.Write(1); w.Write(0); w.Write(_frames.Count); w.Write(largest); w.Write(-1); w.Write(0);
                w.Write((short)0); w.Write((short)0); w.Write((short)FrameWidth); w.Write((short)FrameHeight);
            });
            byte[] strf = Block(w =>
            {
                w.Write(40); w.Write(FrameWidth); w.Write(FrameHeight); w.Write((short)1); w.Write((short)24);
                w.Write(Encoding.ASCII.GetBytes("MJPG")); w.Write(FrameWidth * FrameHeight * 3); w.Write(new byte[16]);
            });
            byte[][] chunks = _frames.Select(f => AviRiff.Chunk("00dc", f)).ToArray();
            int offset = 4;
            byte[] idx1 = Block(w =>
            {
                for (int i = 0; i < chunks.Length; i++)
                {
                    w.Write(Encoding.ASCII.GetBytes("00dc")); w.Write(0x10); w.Write(offset); w.Write(_frames[i].Length);
                    offset += chunks[i].Length;
                }
            });
            byte[] body = Block(w =>
            {
                w.Write(Encoding.ASCII.GetBytes("AVI "));
                w.Write(AviRiff.List("hdrl", AviRiff.Chunk("avih", avih), AviRiff.List("strl", AviRiff.Chunk("strh", strh), AviRiff.Chunk("strf", strf))));
                w.Write(AviRiff.List("movi", chunks));
                w.Write(AviRiff.Chunk("idx1", idx1));
            });
            return AviRiff.Chunk("RIFF", body);
        }

        private static byte[] Block(Action<BinaryWriter> _write)
        {
            using (MemoryStream stream = new MemoryStream())
            using (BinaryWriter writer = new BinaryWriter(stream))
            {
                _write(writer);
                writer.Flush();
                return stream.ToArray();
            }
        }
    }
}
