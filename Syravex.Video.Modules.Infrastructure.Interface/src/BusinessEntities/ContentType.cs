namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
	/// <summary>
	/// Kind of content in a tile. None is last, not zero.
	/// The modules name some kinds in several ways; each such name is the same value as the kind
	/// the player sets (Live, Recorded, File, Tour, None).
	/// </summary>
	public enum ContentType
	{
		Live,
		Recorded,
		Designation,
		Site,
		Tour,
		File,
		Alarm,
		Map,
		Bookmark,
		ScheduleRestore,
		POSEntity,
        Tracking,
        None,
        DigitalPreset,
        HostView,
        /// <summary>Recorded audio only.</summary>
        Audio,
        /// <summary>A still image.</summary>
        Image,
        /// <summary>A still image taken from live video.</summary>
        LiveImage,
        /// <summary>The live preview of a PTZ camera.</summary>
        LivePtzPreview,
        /// <summary>A snapshot.</summary>
        Snapshot,
        /// <summary>A receipt of a point of sale.</summary>
        Receipt,
        /// <summary>A web page.</summary>
        WebPage,

        /// <summary>Same as <see cref="Live"/>.</summary>
        LiveVideo = Live,
        /// <summary>Same as <see cref="Live"/>.</summary>
        LiveCamera = Live,
        /// <summary>Same as <see cref="Live"/>.</summary>
        LiveMedia = Live,
        /// <summary>Same as <see cref="Live"/>.</summary>
        LiveOrPlayback = Live,
        /// <summary>Same as <see cref="Live"/>.</summary>
        Camera = Live,
        /// <summary>Same as <see cref="Recorded"/>.</summary>
        Playback = Recorded,
        /// <summary>Same as <see cref="Recorded"/>.</summary>
        Video = Recorded,
        /// <summary>Same as <see cref="Recorded"/>.</summary>
        RecordedMedia = Recorded,
        /// <summary>Same as <see cref="Recorded"/>.</summary>
        History = Recorded,
        /// <summary>Same as <see cref="Recorded"/>.</summary>
        Backup = Recorded,
        /// <summary>Same as <see cref="Recorded"/>.</summary>
        GuardTour = Recorded,
        /// <summary>Same as <see cref="Recorded"/>.</summary>
        SyncedPlayback = Recorded,
        /// <summary>Same as <see cref="Recorded"/>.</summary>
        MediaContent = Recorded,
        /// <summary>Same as <see cref="File"/>.</summary>
        LocalFile = File,
        /// <summary>Same as <see cref="File"/>.</summary>
        PlaybackMedia = File,
        /// <summary>Same as <see cref="File"/>.</summary>
        MediaBinder = File,
        /// <summary>Same as <see cref="Snapshot"/>.</summary>
        ReviewSnapshot = Snapshot,
        /// <summary>Same as <see cref="None"/>.</summary>
        Unknown = None,
        /// <summary>Same as <see cref="None"/>.</summary>
        Undefined = None
	}
}
