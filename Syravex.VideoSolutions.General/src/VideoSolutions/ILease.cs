namespace Syravex.VideoSolutions
{
    /// <summary>
    /// A lease that keeps an object (such as a session) alive until it expires.
    /// </summary>
    public interface ILease
    {
    }
}
