/*
 * Carries the exception behind a failed disc-write task, alongside the inherited status and
 * task-change data. Error stays null until whoever raises the event sets it.
 */
using System;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
namespace Syravex.Video.Modules.DiscWriter.Entities
{
	public class ReviewDiscWriteTaskFailedEventArgs : ReviewDiscWriteTaskChangedEventArgs, IReviewDiscWriteTaskFailedEventArgs
	{
		private Exception m_Error;
		#region IReviewDiscWriteTaskFailedEventArgs Members

		public Exception Error { get { return m_Error; } set { m_Error = value; } }

		#endregion IReviewDiscWriteTaskFailedEventArgs Members
	}
}
