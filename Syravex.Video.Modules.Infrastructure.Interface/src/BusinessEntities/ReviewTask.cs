/*
 * Base for tasks that carry a generated id, a status event, and slots for an asynchronous handle,
 * a completion callback and a result. Subclasses supply Start and call FireTaskStatusChanged to
 * report status. The base itself never starts work or fills the result, so those slots hold only
 * what callers or subclasses assign.
 */
using System;
using System.Security.Permissions;
using System.Xml.Serialization;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using System.Threading;
using Syravex.Video.Modules.Services.Interface;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    public abstract class ReviewTask : ReviewObject, IReviewTask
    {
        #region Events

        public event EventHandler<ReviewTaskStatusEventArgs> TaskStatusChanged;

        #endregion

        #region Fields

        private string m_ResourceID;
        object m_AsyncTask;
        WaitCallback m_Callback;
        IReviewTaskResult m_Result;

        #endregion

        #region Constructors

        public ReviewTask()
        {
            // Each new task gets a fresh GUID string, so ids differ between instances until
            // something assigns ResourceID.
            m_ResourceID = Guid.NewGuid().ToString();
        }
        #endregion

        #region Properties

        public string ResourceID
        {
            get
            {
                return m_ResourceID;
            }
            set
            {
                m_ResourceID = value;
            }
        }

        /// <summary>
        /// Raises the event synchronously on the caller's thread, and does nothing when there are
        /// no subscribers. Subclasses can override this to change or extend how the event is
        /// raised.
        /// </summary>
        protected virtual void FireTaskStatusChanged(ReviewTaskStatusEventArgs args)
        {
            if (TaskStatusChanged != null)
            {

                TaskStatusChanged(this, args);
            }
        }
        public object AsyncTask
        {
            get
            {
                return m_AsyncTask;
            }
            set
            {
                m_AsyncTask = value;
            }
        }
        public IReviewTaskResult TaskResult
        {
            get
            {
                return m_Result;
            }
            set
            {
                m_Result = value;
            }
        }

        /// <summary>
        /// The object parameter matches the WaitCallback signature, so an override can be passed
        /// wherever a WaitCallback is expected.
        /// </summary>
        public abstract void Start(object obj);

        public WaitCallback Callback
        {
            get
            {
                return m_Callback;
            }
            set
            {
                m_Callback = value;
            }
        }
        #endregion
    }
}
