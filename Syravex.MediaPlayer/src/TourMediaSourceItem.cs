using System;

namespace Syravex.MediaPlayer
{
    /// <summary>
    /// One stop of a tour: the sources it shows (made by its delegate from its creation data and
    /// user object) and how long the tour dwells on it.
    /// </summary>
    public class TourMediaSourceItem
    {
        /// <summary>
        /// An item that shows the source made by createMediaSource for dwellTime.
        /// </summary>
        public TourMediaSourceItem(MediaSourceCreationData[] creationData, CreateMediaSourceDelgate createMediaSource,
                                   object userObject, TimeSpan dwellTime)
        {
            CreationData = creationData;
            CreateMediaSource = createMediaSource;
            UserObject = userObject;
            DwellTime = dwellTime;
        }

        /// <summary>
        /// The creation data of the item's sources.
        /// </summary>
        public MediaSourceCreationData[] CreationData { get; }

        /// <summary>
        /// Makes the item's source from its creation data and user object.
        /// </summary>
        public CreateMediaSourceDelgate CreateMediaSource { get; }

        /// <summary>
        /// Handed to CreateMediaSource; the caller's own data about the item.
        /// </summary>
        public object UserObject { get; }

        /// <summary>
        /// How long the tour shows the item before it moves on.
        /// </summary>
        public TimeSpan DwellTime { get; }
    }
}
