namespace Syravex.VideoSolutions.Enterprise.Services
{
    /// <summary>
    /// The grooming service, which the agent host (not rebuilt) creates and which runs the
    /// configured groomers through <see cref="GroomersInvoker"/>. Here it stands only as the
    /// name grooming logs under.
    /// </summary>
    public sealed class GroomingManagerService
    {
        private GroomingManagerService()
        {
        }
    }
}
