/*
 * Adds a disc-write status to the general task-changed event data. The progress and failure event
 * arguments in this module build on it. The status holds its type's default until a raiser sets
 * it.
 */
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
namespace Syravex.Video.Modules.DiscWriter.Entities
{
	public class ReviewDiscWriteTaskChangedEventArgs : ReviewTaskChangedEventArgs, IReviewDiscWriteTaskChangedEventArgs
	{
		DiscWriteStatus m_DiscWriteStatus;

		#region IReviewDiscWriteTaskChangedEventArgs Members

		public DiscWriteStatus DiscWriteStatus { get { return m_DiscWriteStatus; } set { m_DiscWriteStatus = value; } }

		#endregion IReviewDiscWriteTaskChangedEventArgs Members
	}
}
