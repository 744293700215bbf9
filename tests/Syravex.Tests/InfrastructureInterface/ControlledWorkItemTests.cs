/*
 * Checks that AddNew on a WorkItems collection builds a ControlledWorkItem whose controller points
 * back at that work item, and registers the work item under the given id.
 */
using Microsoft.Practices.CompositeUI;
using Syravex.Video.Modules.Infrastructure.Interface;
using Xunit;

namespace Syravex.Tests.InfrastructureInterface
{
    public class ControlledWorkItemTests
    {
        /// <summary>
        /// An empty controller, used only as the type argument.
        /// </summary>
        public class SampleController : WorkItemController
        {
        }

        [Fact]
        public void ModuleWorkItemMakesItsControllerWiredToItself()
        {
            var root = new WorkItem();

            var workItem = root.WorkItems.AddNew<ControlledWorkItem<SampleController>>("SampleWorkItem");

            Assert.NotNull(workItem.Controller);
            Assert.Same(workItem, workItem.Controller.WorkItem);
            Assert.Same(workItem, root.WorkItems["SampleWorkItem"]);
        }
    }
}
