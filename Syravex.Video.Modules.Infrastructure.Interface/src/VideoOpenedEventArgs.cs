/*
 * Carries no data, so a handler learns only that the event was raised.
 */
using System;

namespace Syravex.Video.Modules.Infrastructure.Interface
{
    public class VideoOpenedEventArgs : EventArgs
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public VideoOpenedEventArgs() { }
    }
}
