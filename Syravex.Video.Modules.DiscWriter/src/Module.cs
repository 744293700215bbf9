/*
 * On module load, creates the disc writer manager service and registers it in the root work item
 * under its interface. It then initializes the service.
 */
using Microsoft.Practices.CompositeUI;
using Syravex.Video.Modules.DiscWriter.Services;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Microsoft.Practices.ObjectBuilder;
namespace Syravex.Video.Modules.DiscWriter
{
	public class Module : ModuleInit
	{

		private WorkItem _rootWorkItem;

		[InjectionConstructorAttribute]
		public Module([ServiceDependency] WorkItem rootWorkItem) 
		{
			_rootWorkItem = rootWorkItem;
		}


		public override void Load()
		{
			base.Load();
			DiscWriterManagerService service = _rootWorkItem.Services.AddNew<DiscWriterManagerService, IDiscWriterManagerService>();
			// Runs after registration, so the service can already be resolved from the root work
			// item while it initializes.
			service.Initialize();
		}
	}
}
