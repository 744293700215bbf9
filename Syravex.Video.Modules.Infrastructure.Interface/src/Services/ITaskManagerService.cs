using System.Collections.Generic;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
	/// <summary>
	/// This servie purpose is to manager the system tasks, such as: search, upload, verify etc.
	/// </summary>
    public interface ITaskManagerService 
    {
		/// <summary>
		/// Cancel a running task
		/// </summary>
		/// <param name="task"></param>
        void CancelTask(IReviewTask task);
		
		/// <summary>
		/// Return all tasks
		/// </summary>
		/// <returns></returns>
		IList<IReviewTask> GetAllTasks();

		/// <summary>
		/// Looks up a task by the resource it works on rather than by the task object itself.
		/// </summary>
		IReviewTask GetTaskByResourceID(string resourceID);

		/// <summary>
		/// Returns the result held for the given task.
		/// </summary>
		IReviewTaskResult GetTaskResult(IReviewTask task);
		
		/// <summary>
		/// Place a new task on task manager run queue
		/// </summary>
		/// <param name="task"></param>
		void StartTask(IReviewTask task);

    }
}
