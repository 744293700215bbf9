namespace Syravex.VideoSolutions.Business.Client.MultiSite
{
    /// <summary>
    /// Raised when the aggregated results of all sites are ready.
    /// </summary>
    public delegate void ResultAvailableEventHandler(object sender, ResultAvailableEventArgs e);
}
