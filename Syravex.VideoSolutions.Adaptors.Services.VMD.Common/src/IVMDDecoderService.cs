/*
 * Declares the decoder's video control. Each switching call has two forms: one identifies the
 * camera, monitor and keyboard by id, and the Rtsp form takes a stream URI instead, with no
 * keyboard id. Every switching call carries an authentication token. Transport, rate and position
 * calls are keyed only by keyboard id, whereas CloseTile is keyed by monitor.
 */
using System;
using System.IO.Ports;

using Syravex.VideoSolutions.Enterprise;
using Syravex.VideoSolutions.VirtualMatrix.Services.Common;

namespace Syravex.VideoSolutions.Adaptors.Services.VMD.Common
{
    public interface IVMDDecoderService
    {
        void SwitchLiveVideo(int camId, int monId, int kbdId, byte[] authenticationToken);

        /// <summary>
        /// The camera's GMT offset travels with the URI, since no camera id is given from which to
        /// look it up.
        /// </summary>
        void SwitchLiveVideoRtsp(int monId, string rtspUri, TimeSpan cameraGmtTimeOffset, byte[] authenticationToken);
        
        void StartTour(int tourId, int monId, int kbdId, byte[] authenticationToken);
       
        void StartTourRtsp(int monId, string rtspUri, TimeSpan cameraGmtTimeOffset, byte[] authenticationToken);
   
        void StopTour(int tourId, int monId, int kbdId, byte[] authenticationToken);

        void StopTourRtsp(int monId, byte[] authenticationToken);        

        /// <summary>
        /// All three times are UTC: the initial position and the window from start to end it plays
        /// within. The result is a CameraSwitchResults value, unlike the void live calls.
        /// </summary>
        CameraSwitchResults PlaybackVideo(int monId, int camId, DateTime utcInitialPosition, DateTime utcStartTime, DateTime utcEndTime, int kbdId, byte[] authenticationToken);

        CameraSwitchResults PlaybackVideoRtsp(int monId, string rtspUri, DateTime utcInitialPosition, DateTime utcStartTime, DateTime utcEndTime, byte[] authenticationToken);

        void Pause(int kbdId);

        void Play(int kbdId);

        void Stop(int kbdId);

        void Forward(int kbdId);
        /// <summary>
        /// This overload adds a percent rate; the single-argument form leaves the rate to the
        /// implementation.
        /// </summary>
        void Forward(int percentRate, int kbdId);

        void Reverse(int kbdId);
        void Reverse(int percentRate, int kbdId);

        void StepForward(int kbdId);

        void StepBackward(int kbdId);

        void CloseTile(int monId);

        PlaybackState GetCurrentState(int kbdId);

        double GetRate(int kbdId);

        void SetRate(double value, int kbdId);

        /// <summary>
        /// Duration and position are long counts, while GetAbsolutePosition gives the same place in
        /// time as a DateTime.
        /// </summary>
        long GetTotalDuration(int kbdId);

        long GetPosition(int kbdId);

        void SetPosition(long value, int kbdId);

        DateTime GetAbsolutePosition(int kbdId);

        void SetAbsolutePosition(DateTime value, int kbdId);

        DateTime GetStartTime(int kbdId);

        DateTime GetEndTime(int kbdId);

        int GetRank();                
    }
}
