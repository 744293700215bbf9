namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    /// <summary>
    /// Values are set explicitly, so reordering the members does not change what gets stored or
    /// sent.
    /// </summary>
    public enum GroomingWorkResults
    {
        None       = 0,
        Partial    = 1,
        Completed  = 2,
        Error      = 3,

        /// <summary>The groomer has more to do: call it again (the names its callers use).</summary>
        PartialResults      = Partial,
        /// <summary>Same as <see cref="PartialResults"/>.</summary>
        IncompleteWorked    = Partial,
        /// <summary>Same as <see cref="PartialResults"/>.</summary>
        SomethingWasGroomed = Partial,
        /// <summary>Nothing was left to groom: same as <see cref="Completed"/>.</summary>
        NothingWasGroomed   = Completed,
        /// <summary>The groomer failed: same as <see cref="Error"/>.</summary>
        Fault               = Error,
        /// <summary>Same as <see cref="Fault"/>.</summary>
        ErrorOccurred       = Error,
    }
}
