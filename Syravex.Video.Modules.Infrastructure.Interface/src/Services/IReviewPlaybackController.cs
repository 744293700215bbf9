/*
 * Declares a playback controller with play, pause, stop, step and seek commands. Position is given
 * both as an absolute DateTime and as an int, Rate is a double, and Start, End and TotalDuration
 * are read-only.
 */
using System;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
    public interface IReviewPlaybackController: IReviewObject, IExtensibleObject
    {
        DateTime AbsolutePosition { get; set; }
        DateTime End { get; }
        int Position { get; set; }
        double Rate { get; set; }
        DateTime Start { get; }
        int TotalDuration { get; }
        void Close();
        void Pause();
        void Play();
        void Seek(DateTime seekTime);
        void StepBackward();
        void StepForward();
        void Stop();
    }
}
