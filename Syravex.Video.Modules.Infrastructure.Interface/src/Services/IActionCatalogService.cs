using Microsoft.Practices.CompositeUI;

namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
    /// <summary>
    /// Catalog of named actions: modules register the methods marked [Action] and the conditions
    /// that may veto an action; callers ask whether an action may run and run it by name.
    /// </summary>
    public interface IActionCatalogService
    {
        /// <summary>
        /// True when every condition registered for this action allow it.
        /// </summary>
        bool CanExecute(string action, WorkItem context, object caller, object target);

        bool CanExecute(string action, WorkItem context, object caller);

        bool CanExecute(string action);

        /// <summary>
        /// Runs the action's registered implementation when CanExecute allows it.
        /// </summary>
        void Execute(string action, WorkItem context, object caller, object target);

        /// <summary>
        /// Adds a condition checked for this action only.
        /// </summary>
        void RegisterSpecificCondition(string action, IActionCondition actionCondition);

        /// <summary>
        /// Sets the method that runs the action (the [Action] methods of the modules' objects).
        /// </summary>
        void RegisterActionImplementation(string action, ActionDelegate actionDelegate);
    }
}
