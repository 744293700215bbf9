/*
 * Carries a review task's progress, status and error to event handlers. All values are set in a
 * constructor and exposed read-only, so handlers cannot change them, and fields a constructor does
 * not take stay at their defaults.
 */
using System;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

namespace Syravex.Video.Modules.Infrastructure.Interface
{
    public class ReviewTaskStatusEventArgs : EventArgs
    {
        private int m_PercentDone;
        private IReviewTask m_Task;
        private ReviewTaskStatus m_Status;
        private Exception m_Error;

        /// <summary>
        /// There is no range check, so any int is stored as the percent; Error stays null.
        /// </summary>
        public ReviewTaskStatusEventArgs(int _percentDone, IReviewTask _task, ReviewTaskStatus _status)
        {
            m_PercentDone = _percentDone;
            m_Task = _task;
            m_Status = _status;
        }

        /// <summary>
        /// With this constructor PerecentDone stays 0 and Error stays null.
        /// </summary>
        public ReviewTaskStatusEventArgs(IReviewTask _task, ReviewTaskStatus _status)
        {
            m_Task = _task;            
            m_Status = _status;
        }

        /// <summary>
        /// Only this constructor sets Error, and it leaves PerecentDone at 0.
        /// </summary>
        public ReviewTaskStatusEventArgs(IReviewTask _task, ReviewTaskStatus _status,Exception error)
        {
            m_Task = _task;
            m_Status = _status;
            m_Error = error;
        }


        public int PerecentDone
        {
            get
            {
                return m_PercentDone;                
            }            
        }

        public IReviewTask Task
        {
            get
            {
                return m_Task;
            }
        }

        public ReviewTaskStatus Status
        {
            get
            {
                return m_Status;
            }
        }

        public Exception Error
        {
            get
            {
                return m_Error;
            }
        }
    }
}
