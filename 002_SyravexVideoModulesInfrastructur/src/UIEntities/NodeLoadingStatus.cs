namespace Syravex.Video.Modules.Infrastructure.Interface.UIEntities
{
    /// <summary>
    /// NA means no load has been started or tracked for the node.
    /// </summary>
    public enum NodeLoadingStatus { NA, Completed, InProgress, LoadError }
}
