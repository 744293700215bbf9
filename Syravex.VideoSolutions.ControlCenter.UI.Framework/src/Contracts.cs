namespace Syravex.VideoSolutions.ControlCenter.UI.Framework.Common
{
    /// <summary>
    /// The model a control center view observes (the managers behind the trees and editors).
    /// </summary>
    public interface ISubject
    {
    }

    /// <summary>
    /// A piece of work the control center runs, known by its name.
    /// </summary>
    public interface IJob
    {
        /// <summary>The job's name; two jobs of the same name are the same work.</summary>
        string Name { get; }
    }
}
