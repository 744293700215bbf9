using System;
using System.Reflection;
using Microsoft.Practices.CompositeUI;
using Syravex.Video.Modules.Infrastructure.Interface.Services;

namespace Syravex.Video.Modules.Infrastructure.Interface
{
    /// <summary>
    /// A WorkItem that makes its controller as soon as it is built up: each module adds one to the
    /// root WorkItem and then runs <see cref="Controller"/>.
    /// </summary>
    /// <typeparam name="TController">The module's controller; it gets this WorkItem injected.</typeparam>
    public class ControlledWorkItem<TController> : WorkItem
    {
        private TController m_Controller;

        /// <summary>
        /// The controller made when the WorkItem was built up (default until then).
        /// </summary>
        public TController Controller
        {
            get { return m_Controller; }
        }

        /// <summary>
        /// Makes the controller as one of the WorkItem's items, so its dependencies come from here;
        /// its [Action] methods become the action catalog's implementations of those actions.
        /// </summary>
        protected override void OnBuiltUp(string id)
        {
            base.OnBuiltUp(id);
            m_Controller = Items.AddNew<TController>();
            IActionCatalogService catalog = Services.Get<IActionCatalogService>();
            if (catalog != null)
            {
                foreach (MethodInfo method in typeof(TController).GetMethods(BindingFlags.Instance | BindingFlags.Public))
                {
                    foreach (ActionAttribute action in method.GetCustomAttributes(typeof(ActionAttribute), true))
                    {
                        catalog.RegisterActionImplementation(action.ActionName,
                            (ActionDelegate)Delegate.CreateDelegate(typeof(ActionDelegate), m_Controller, method));
                    }
                }
            }
        }
    }
}
