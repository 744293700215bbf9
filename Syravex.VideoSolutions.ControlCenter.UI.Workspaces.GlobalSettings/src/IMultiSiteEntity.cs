namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    /// <summary>
    /// Represents entities which may have reference to other sites
    /// </summary>
    public interface IMultiSiteEntity
    {
        /// <summary>
        /// Left untyped so different kinds of entity can be wrapped.
        /// </summary>
        object Entity { get; }
        
        string Name { get; }
    }
}
