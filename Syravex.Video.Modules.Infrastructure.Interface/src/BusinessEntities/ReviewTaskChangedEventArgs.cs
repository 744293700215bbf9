/*
 * Event arguments for a change in a review task: the task, its new status and a percent-done
 * value, all freely settable. PercentDone is a plain int with no range check, so nothing limits it
 * to 0–100.
 */
using System;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    public class ReviewTaskChangedEventArgs : EventArgs, IReviewTaskChangedEventArgs
    {
        private IReviewTask m_Task;
        private ReviewTaskStatus m_TaskStatus;
        private int m_PercentDone;

        public IReviewTask Task
        {
            get { return m_Task; }
            set { m_Task = value; }
        }

        public ReviewTaskStatus TaskStatus
        {
            get { return m_TaskStatus; }
            set { m_TaskStatus = value; }
        }

        public int PercentDone
        {
            get { return m_PercentDone; }
            set { m_PercentDone = value; }
        }
    }
}
