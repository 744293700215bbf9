using System;

namespace Syravex.VideoSolutions.Services.Common.STM
{
    /// <summary>Raised by a synchronized playback when data of the clips is available.</summary>
    public class DataAvailableEventArgs : EventArgs
    {
    }

    /// <summary>Raised by a synchronized playback when its position's time changes.</summary>
    public class DateTimeChangeEventArgs : EventArgs
    {
    }

    /// <summary>Raised by a synchronized playback when its position's frame number changes.</summary>
    public class FrameNumberChangeEventArgs : EventArgs
    {
    }
}
