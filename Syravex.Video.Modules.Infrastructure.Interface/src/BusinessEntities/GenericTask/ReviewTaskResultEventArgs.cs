/*
 * Task-change event arguments that also carry the task's result. It inherits the task, status and
 * percent done, and adds a settable Result that stays null until assigned.
 */
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.GenericTask
{
    public class ReviewTaskResultEventArgs : ReviewTaskChangedEventArgs , IReviewTaskResultEventArgs
    {
        private IReviewTaskResult m_Result;

        #region IReviewTaskResultEventArgs Members

        public IReviewTaskResult Result
        {
            get { return m_Result; }
            set { m_Result = value; }
        }

        #endregion
    }
}
