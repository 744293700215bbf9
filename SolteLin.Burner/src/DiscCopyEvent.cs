using System;

namespace SolteLin.Burner
{
    /// <summary>
    /// DiscCopyProgressEventArgs class used in dotNet events to monitor drive copy operation
    /// </summary>
    public class DiscCopyProgressEventArgs : EventArgs
    {
        /// <summary>
        /// Current size to be copied
        /// </summary>
        public int Position { get; internal set; }

        /// <summary>
        /// Total size to be copied
        /// </summary>
        public int All { get; internal set; }

        /// <summary>
        /// Position and All are in the same unit, so Position divided by All gives the fraction
        /// done.
        /// </summary>
        internal DiscCopyProgressEventArgs(int position, int all)
        {
            Position = position;
            All = all;
        }
    }

    /// <summary>
    /// DiscCopyContinueCopyEventArgs class used in dotNet events to notify
    /// </summary>
    public class DiscCopyContinueCopyEventArgs : EventArgs
    {
        /// <summary>
        /// By setting this property to false, the burn process gets canceled
        /// </summary>
        public Boolean Continue { get; set; }

        /// <summary>
        /// Continue starts as false, so a handler that sets nothing sends back false, which cancels
        /// the burn.
        /// </summary>
        internal DiscCopyContinueCopyEventArgs()
        {
        }
    }

    /// <summary>
    /// DiscCopyStatusEventArgs class used in dotNet events to monitor drive copy operation
    /// </summary>
    public class DiscCopyStatusEventArgs : EventArgs
    {
        /// <summary>
        /// Current copy status.
        /// </summary>
        public DiscCopyStatus Status { get; internal set; }

        internal DiscCopyStatusEventArgs(DiscCopyStatus status)
        {
            Status = status;
        }
    }

    /// <summary>
    /// DiscCopyTrackStatusEventArgs class used in dotNet events to monitor drive copy operation
    /// </summary>
    public class DiscCopyTrackStatusEventArgs : EventArgs
    {
        /// <summary>
        /// Current copy track number
        /// </summary>
        public int Track { get; internal set; }

        /// <summary>
        /// Current copy progress, between 0 and 100
        /// </summary>
        public int Percent { get; internal set; }

        /// <summary>
        /// Percent covers only the current track, from 0 to 100, not the whole disc.
        /// </summary>
        internal DiscCopyTrackStatusEventArgs(int track, int percent)
        {
            Track = track;
            Percent = percent;
        }
    }
}
