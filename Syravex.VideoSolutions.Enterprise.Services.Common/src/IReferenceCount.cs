namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    /// <summary>
    /// A reference-counted object.
    /// </summary>
    public interface IReferenceCount
    {
        /// <summary>
        /// Returns the new count after incrementing.
        /// </summary>
        int AddRef();

        /// <summary>
        /// Returns the count left; at zero the object may be freed.
        /// </summary>
        int Release();

        int ReferenceCount { get; }
    }
}
