using System;
using Syravex.DirectShow;

namespace Syravex.MediaPlayer.Utils
{
    /// <summary>
    /// The player's filter graph: a DirectShow graph whose positions are absolute times (FILETIME,
    /// UTC) from the media's start time, with the player's play, seek and frame-step rules. A live
    /// graph is always at "now" and cannot seek.
    /// </summary>
    public class MediaPlayerGraph : Graph
    {
        /// <summary>
        /// Time of one frame when the stream does not tell (25 frames per second).
        /// </summary>
        private const long c_defaultFrameTime = 400000;

        private readonly long m_startTime;
        private readonly bool m_isLive;
        private readonly bool m_seekable;

        /// <summary>
        /// A graph for media that starts at startTime and lasts duration (100 ns units); a live
        /// graph has no end.
        /// </summary>
        public MediaPlayerGraph(long startTime, long duration, bool isLive, bool seekable)
        {
            m_startTime = startTime;
            m_isLive = isLive;
            m_seekable = seekable && !isLive;
            Duration = isLive ? 0 : duration;
            AvgTimePerFrame = c_defaultFrameTime;
        }

        /// <summary>Time of one video frame, 100 ns units.</summary>
        public long AvgTimePerFrame { get; set; }

        /// <summary>Whether the graph can move to another position.</summary>
        public bool Seekable
        {
            get { return m_seekable; }
        }

        /// <summary>When true the graph runs at the rate asked even where it cannot keep up.</summary>
        public bool DisableCorrectRate { get; set; }

        /// <summary>The rate the graph really runs at: a live graph always runs at 1.</summary>
        public double RealRate
        {
            get { return m_isLive ? 1.0 : Rate; }
        }

        /// <summary>Absolute position (FILETIME, UTC).</summary>
        public long Position
        {
            get { return m_isLive ? DateTime.UtcNow.ToFileTimeUtc() : ConvertRelativePositionToAbsolutePosition(CurrentPosition); }
            set
            {
                if (!m_seekable)
                    return;
                CurrentPosition = ConvertAbsolutePositionToRelativePosition(value);
            }
        }

        /// <summary>Runs the graph; time is the start time every graph of one Play is given.</summary>
        public void Play(long time)
        {
            Run();
        }

        /// <summary>Only a seekable graph plays backwards.</summary>
        public bool CanPlayReverse()
        {
            return m_seekable;
        }

        /// <summary>A paused, seekable graph can step by frames.</summary>
        public bool CanSeekVideoFrames(int frames)
        {
            return m_seekable && State == FilterState.State_Paused;
        }

        /// <summary>Moves the position by a number of frames.</summary>
        public void SeekVideoFrames(int frames)
        {
            if (CanSeekVideoFrames(frames))
                CurrentPosition = CurrentPosition + frames * AvgTimePerFrame;
        }

        public long ConvertAbsolutePositionToRelativePosition(long position)
        {
            return position - m_startTime;
        }

        public long ConvertRelativePositionToAbsolutePosition(long position)
        {
            return position + m_startTime;
        }
    }
}
