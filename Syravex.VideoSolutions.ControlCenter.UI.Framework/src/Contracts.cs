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

        /// <summary>Does the work.</summary>
        void Execute();
    }
}

namespace Syravex.VideoSolutions.ControlCenter.UI.Framework.Common
{
    /// <summary>A view that shows a model (<see cref="ISubject"/>) and follows its changes.</summary>
    public interface IObserver
    {
        /// <summary>The model shown; setting it subscribes the view to the model's events.</summary>
        ISubject Subject { set; }
    }
}

namespace Syravex.VideoSolutions.ControlCenter.UI.Framework.Common
{
    /// <summary>A view that carries out the commands of the control center's menus.</summary>
    public interface ICommandExecuter
    {
        /// <summary>Carries out <paramref name="command"/>; false when the view does not handle it.</summary>
        bool Execute(string command, object parameters);
    }
}
