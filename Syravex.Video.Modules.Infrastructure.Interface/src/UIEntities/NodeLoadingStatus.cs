namespace Syravex.Video.Modules.Infrastructure.Interface.UIEntities
{
    /// <summary>
    /// NA means no load has been started or tracked for the node. The tree modules name the
    /// states NotLoaded, Loading, Loaded and Error (LoadingError); those names stand for the same
    /// values.
    /// </summary>
    public enum NodeLoadingStatus
    {
        NA, Completed, InProgress, LoadError, HasUnloadedNodes,
        NotLoaded = NA, Loading = InProgress, Loaded = Completed, Error = LoadError, LoadingError = LoadError,
        Blank = NA, None = NA,
        NotStarted = NA, ExistChildNodes = HasUnloadedNodes
    }
}
