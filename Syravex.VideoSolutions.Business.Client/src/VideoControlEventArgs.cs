using System;
using System.Runtime.InteropServices;
using Syravex.VideoSolutions.Business.Common;

namespace Syravex.VideoSolutions.Business.Client
{
    /// <summary>
    /// The video control opened its media.
    /// </summary>
    [ComVisible(false)]
    public class OpenedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// The video control reports a message (an error or a notice) about its media.
    /// </summary>
    [ComVisible(false)]
    public class MessageEventArgs : EventArgs
    {
        /// <summary>
        /// A message of the kind <paramref name="_messageType"/>, with its code and text.
        /// </summary>
        public MessageEventArgs(NextivaVideoControlMessageType _messageType, int _hResult, string _description)
        {
            MessageType = _messageType;
            HResult = _hResult;
            Description = _description;
            InnerException = new ClientSDKException(_hResult, _description, null);
        }

        /// <summary>The kind of message.</summary>
        public NextivaVideoControlMessageType MessageType { get; private set; }

        /// <summary>The message's code.</summary>
        public int HResult { get; private set; }

        /// <summary>The message's text.</summary>
        public string Description { get; private set; }

        /// <summary>The exception the message reports (one carrying the message's code and text
        /// when the message came from no exception).</summary>
        public Exception InnerException { get; internal set; }
    }

    /// <summary>
    /// The video control displayed a frame.
    /// </summary>
    [ComVisible(false)]
    public class FrameDisplayedEventArgs : EventArgs
    {
        /// <summary>
        /// A frame taken at <paramref name="_frameTime"/> was displayed.
        /// </summary>
        public FrameDisplayedEventArgs(DateTime _frameTime)
        {
            FrameTime = _frameTime;
        }

        /// <summary>The time the displayed frame was taken.</summary>
        public DateTime FrameTime { get; private set; }
    }

    /// <summary>
    /// The size of the frames the video control receives changed.
    /// </summary>
    [ComVisible(false)]
    public class NewFrameSizeEventArgs : EventArgs
    {
        /// <summary>
        /// Frames are now <paramref name="_width"/> by <paramref name="_height"/> pixels.
        /// </summary>
        public NewFrameSizeEventArgs(int _width, int _height)
        {
            Width = _width;
            Height = _height;
        }

        /// <summary>Frame width in pixels.</summary>
        public int Width { get; private set; }

        /// <summary>Frame height in pixels.</summary>
        public int Height { get; private set; }
    }

    /// <summary>
    /// A tour the video control plays moved to another item.
    /// </summary>
    [ComVisible(false)]
    public class TourChangedEventArgs : EventArgs
    {
        /// <summary>
        /// The tour moved on with the status <paramref name="_status"/>.
        /// </summary>
        public TourChangedEventArgs(TourChangedStatus _status)
        {
            Status = _status;
        }

        /// <summary>The change's status.</summary>
        public TourChangedStatus Status { get; private set; }
    }
}
