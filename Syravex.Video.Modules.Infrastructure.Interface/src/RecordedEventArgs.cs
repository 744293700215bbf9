/*
 * A settable set of values naming a player tile, a recorded time window, a seek time and whether
 * to pause on open.
 */
using System;

namespace Syravex.Video.Modules.Infrastructure.Interface
{
    public class RecordedEventArgs : EventArgs
    {
        /// <summary>
        /// All properties start at their defaults: a null Player, DateTime.MinValue for each time,
        /// and PauseOnOpen false.
        /// </summary>
        public RecordedEventArgs()
        {
        }

        public IPlayerTile Player
        {
            get;
            set;
        }

        public DateTime StartTime
        {
            get;
            set;
        }

        public DateTime EndTime
        {
            get;
            set;
        }

        public DateTime SeekTime
        {
            get;
            set;
        }

        public bool PauseOnOpen
        {
            get;
            set;
        }
    }
}
