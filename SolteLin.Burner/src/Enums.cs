using System;

namespace SolteLin.Burner
{
    /// <summary>
    /// Part of the burning engine an error comes from.
    /// </summary>
    public enum ErrorFacility
    {
        /// <summary>No error.</summary>
        Success,
        /// <summary>The engine itself.</summary>
        Engine,
        /// <summary>A recorder or its medium.</summary>
        Device,
        /// <summary>Data-disc image building and burning.</summary>
        DataDisc,
    }

    /// <summary>
    /// State of the disc in a drive.
    /// </summary>
    public enum DiscStatus
    {
        /// <summary>Blank disc.</summary>
        Empty,
        /// <summary>Disc with an open (appendable) last session.</summary>
        Incomplete,
        /// <summary>Closed disc.</summary>
        Complete,
    }

    /// <summary>
    /// State of the last session on a disc.
    /// </summary>
    public enum SessionState
    {
        /// <summary>The session holds nothing yet.</summary>
        Empty,
        /// <summary>The session is open.</summary>
        Incomplete,
        /// <summary>The session is closed.</summary>
        Complete,
    }

    /// <summary>
    /// File systems written into a data-disc image.
    /// </summary>
    public enum ImageType
    {
        /// <summary>UDF with a Joliet bridge.</summary>
        UdfJoliet,
    }

    /// <summary>
    /// How a recorder writes a data disc.
    /// </summary>
    public enum WriteMethod
    {
        /// <summary>The engine's choice for the medium.</summary>
        Default,
        /// <summary>Disc-at-once (CD).</summary>
        DAO,
        /// <summary>Restricted-overwrite speed writing (DVD).</summary>
        DVDRestrictedSpeed,
        /// <summary>Conforming write (DVD/BD).</summary>
        DVDConformWrite,
    }

    /// <summary>
    /// Presence of a medium in a drive.
    /// </summary>
    public enum MediaReady
    {
        /// <summary>No medium is in the drive.</summary>
        NotPresent,
        /// <summary>A medium is in the drive and recognised.</summary>
        Present,
    }

    /// <summary>
    /// Stage of a data-disc burn.
    /// </summary>
    public enum DataDiscStatus
    {
        /// <summary>The burn starts.</summary>
        Initializing,
        /// <summary>The file system of the image is being built.</summary>
        BuildingFileSystem,
        /// <summary>Small files are being cached.</summary>
        CachingSmallFiles,
        /// <summary>Network files are being cached.</summary>
        CachingNetworkFiles,
        /// <summary>Files on CD-ROM are being cached.</summary>
        CachingCDRomFiles,
        /// <summary>The disc is being written.</summary>
        Writing,
        /// <summary>The file system is being written.</summary>
        WritingFileSystem,
        /// <summary>The file contents are being written.</summary>
        WritingImage,
        /// <summary>The session is being closed.</summary>
        WritingLeadOut,
    }
}
