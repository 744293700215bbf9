using Microsoft.Practices.CompositeUI;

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
        /// Makes the controller as one of the WorkItem's items, so its dependencies come from here.
        /// </summary>
        protected override void OnBuiltUp(string id)
        {
            base.OnBuiltUp(id);
            m_Controller = Items.AddNew<TController>();
        }
    }
}
