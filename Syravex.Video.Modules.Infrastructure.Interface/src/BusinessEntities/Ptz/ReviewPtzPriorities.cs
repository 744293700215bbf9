namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Ptz
{
    /// <summary>
    /// PTZ control priority levels a user group can be given (1 to 20); HIGH is the top level,
    /// held by users who may take over PTZ control from anyone.
    /// </summary>
    public enum ReviewPtzPriorities
    {
        /// <summary>The highest PTZ control priority level.</summary>
        HIGH = 20,
    }
}
