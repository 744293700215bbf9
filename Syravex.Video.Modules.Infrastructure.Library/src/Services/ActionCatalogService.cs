using System;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using Syravex.Video.Modules.Infrastructure.Interface.Services;

namespace Syravex.Video.Modules.Infrastructure.Library.Services
{
    /// <summary>
    /// The <see cref="IActionCatalogService"/> the shell registers in the root WorkItem. The
    /// modules register conditions that may veto a named action, and the method that carries it
    /// out; an action runs only when every condition registered for it allows it.
    /// </summary>
    public class ActionCatalogService : IActionCatalogService
    {
        private readonly Dictionary<string, List<IActionCondition>> m_SpecificConditions = new Dictionary<string, List<IActionCondition>>();
        private readonly Dictionary<string, ActionDelegate> m_Implementations = new Dictionary<string, ActionDelegate>();

        /// <summary>
        /// True when every condition registered for <paramref name="action"/> allows it (and so
        /// when none is registered).
        /// </summary>
        public bool CanExecute(string action, WorkItem context, object caller, object target)
        {
            if (action == null)
                throw new ArgumentNullException("action");

            IActionCondition[] conditions;
            lock (m_SpecificConditions)
            {
                List<IActionCondition> list;
                if (!m_SpecificConditions.TryGetValue(action, out list))
                    return true;
                conditions = list.ToArray();
            }

            foreach (IActionCondition condition in conditions)
            {
                if (!condition.CanExecute(action, context, caller, target))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// <see cref="CanExecute(string, WorkItem, object, object)"/> with no target.
        /// </summary>
        public bool CanExecute(string action, WorkItem context, object caller)
        {
            return CanExecute(action, context, caller, null);
        }

        /// <summary>
        /// <see cref="CanExecute(string, WorkItem, object, object)"/> with no context, caller or
        /// target.
        /// </summary>
        public bool CanExecute(string action)
        {
            return CanExecute(action, null, null, null);
        }

        /// <summary>
        /// Runs the implementation registered for <paramref name="action"/> when the conditions
        /// allow it; an action with no implementation does nothing.
        /// </summary>
        public void Execute(string action, WorkItem context, object caller, object target)
        {
            if (!CanExecute(action, context, caller, target))
                return;

            ActionDelegate implementation;
            lock (m_Implementations)
            {
                m_Implementations.TryGetValue(action, out implementation);
            }
            if (implementation != null)
                implementation(caller, target);
        }

        /// <summary>
        /// Adds a condition checked for <paramref name="action"/>; the same condition is added
        /// once.
        /// </summary>
        public void RegisterSpecificCondition(string action, IActionCondition actionCondition)
        {
            if (action == null)
                throw new ArgumentNullException("action");
            if (actionCondition == null)
                throw new ArgumentNullException("actionCondition");

            lock (m_SpecificConditions)
            {
                List<IActionCondition> list;
                if (!m_SpecificConditions.TryGetValue(action, out list))
                {
                    list = new List<IActionCondition>();
                    m_SpecificConditions.Add(action, list);
                }
                if (!list.Contains(actionCondition))
                    list.Add(actionCondition);
            }
        }

        /// <summary>
        /// Sets the method that carries out <paramref name="action"/>; a second registration
        /// replaces the first.
        /// </summary>
        public void RegisterActionImplementation(string action, ActionDelegate actionDelegate)
        {
            if (action == null)
                throw new ArgumentNullException("action");
            if (actionDelegate == null)
                throw new ArgumentNullException("actionDelegate");

            lock (m_Implementations)
            {
                m_Implementations[action] = actionDelegate;
            }
        }
    }
}
