namespace Syravex.VideoSolutions.Business.Client.MultiSite
{
    /// <summary>
    /// Raised as each site's result of a dispatched call becomes available.
    /// </summary>
    public delegate void ResultAvailableEventHandler(object sender, ResultAvailableEventArgs e);
}
