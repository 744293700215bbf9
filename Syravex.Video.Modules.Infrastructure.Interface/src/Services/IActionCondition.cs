using Microsoft.Practices.CompositeUI;

namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
    /// <summary>
    /// Action condition delegate
    /// </summary>
    /// <param name="caller"></param>
    /// <param name="target"></param>
    public delegate void ActionDelegate(object caller, object target);

    /// <summary>
    /// Interface describing enablement mechanism for Services or controllers
    /// </summary>
    public interface IActionCondition
    {
        /// <summary>
        /// Method indicating that the Service or controller can execute directive or method
        /// </summary>
        /// <param name="action"></param>
        /// <param name="context"></param>
        /// <param name="caller"></param>
        /// <param name="target"></param>
        /// <returns></returns>
        bool CanExecute(string action, WorkItem context, object caller, object target);
    }
}
