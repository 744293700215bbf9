using System;

namespace Syravex.VideoSolutions.Media.Common
{
    /// <summary>
    /// A media source a player can open: a live stream at fixed addresses or a list of recorded
    /// clips.
    /// </summary>
    public interface IMediaStreamInfo
    {
        /// <summary>Display name of the source.</summary>
        string Name { get; }

        /// <summary>Identifier of this source.</summary>
        string ResourceId { get; }

        /// <summary>
        /// The MediaData clip-list document of the clips that overlap the given range.
        /// </summary>
        string GetClipList(DateTime startTime, DateTime endTime);

        /// <summary>Starts opening the source.</summary>
        IAsyncResult BeginOpen(AsyncCallback callback, object obj);

        /// <summary>Ends an open started by BeginOpen.</summary>
        void EndOpen(IAsyncResult ar);

        /// <summary>The addresses the stream is played from.</summary>
        Uri[] Urls { get; }
    }
}
