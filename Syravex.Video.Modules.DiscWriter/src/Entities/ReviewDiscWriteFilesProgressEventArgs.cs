/*
 * Extends the disc-write change event data with file progress: the index of the file being handled
 * and the total file count. Both are plain settable integers with no range check, so consumers
 * should not assume the index stays below the count.
 */
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
namespace Syravex.Video.Modules.DiscWriter.Entities
{
	public class ReviewDiscWriteFilesProgressEventArgs : ReviewDiscWriteTaskChangedEventArgs, IReviewDiscWriteFilesProgressEventArgs
	{
		private int m_FilesCount;
		private int m_CurrentFileIndex;

		#region IReviewDiscWriteFilesProgressEventArgs Members

		public int CurrentFileIndex { get { return m_CurrentFileIndex; } set { m_CurrentFileIndex = value; } }

		public int FilesCount { get { return m_FilesCount; } set { m_FilesCount = value; } }

		#endregion IReviewDiscWriteFilesProgressEventArgs Members
	}
}
