using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;


using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Business.Client;
using Syravex.VideoSolutions.Business.Extended.Client;
using Syravex.Video.Data.DataAccessInterfaces;
using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.Video.Data.TypedDataSet;
using Syravex.VideoSolutions.VirtualMatrix.Services.Common;
using Syravex.VideoSolutions.ControlCenter.Shared;

using Syravex.VideoSolutions.ControlCenter.Core.Tasks;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
	/// <summary>
	/// Summary description for RecorderController.
	/// </summary>
	public class RecorderController
	{
		public class StateChangedEventArgs : EventArgs
		{
			public ControllerStates state;

			/// <summary>
			/// Creates an instance of the <see cref="StateChangedEventArgs"/>.
			/// </summary>
			/// <param name="state">The state of the controller after the change.</param>
			public StateChangedEventArgs(ControllerStates state)
			{
				this.state = state;
			}
		}

		public delegate void StateChangedEventHandler(object sender, StateChangedEventArgs e);
		
		public event StateChangedEventHandler StateChanged;

		public enum ControllerStates
		{
			Recorders           = 0,
            UnAssignedRecorders = 1
		}

		private EquipmentGroupsDS m_EquipmentGroupDS;
		private RecordersDS       m_Recorders;
        private SortedList        m_UnAssignedRecorders;

        private FetchRecordersTask              m_FetchRecordersTask;
        private FetchUnAssignedRecordersTask    m_FetchUnAssignedRecordersTask;

        /// <summary>
        /// This static is declared before m_lock, but m_lock is an instance field that is set when
        /// the constructor runs, so it is ready.
        /// </summary>
        private static  RecorderController      m_Controller = new RecorderController();

		private object m_lock = new object();
		
		/// <summary>
		/// Returns a reference to the one static instance.
		/// </summary>
		public static RecorderController Instance
		{
			get { return m_Controller; }
		}

		/// <summary>
		/// Both tasks are created once and reused; Start and Stop control the same instance each
		/// time.
		/// </summary>
		private RecorderController()
		{
            m_FetchRecordersTask            = new FetchRecordersTask();
            m_FetchUnAssignedRecordersTask  = new FetchUnAssignedRecordersTask();
		}

		public EquipmentGroupsDS EquipmentGroup
		{
			get { return m_EquipmentGroupDS; }
			// Changing the group set raises no event, so listeners must read it when they need it.
			set
			{
				lock(m_lock)
				{
					m_EquipmentGroupDS = value;
				}				
			}
		}
        
        public RecordersDS Recorders
        {
            get { return m_Recorders; }
            set
            {
                // Notification happens after the lock is released, so setters do not wait while
                // listeners run, including any Invoke to the UI thread.
                lock(m_lock)
                {
                    m_Recorders = value;
                }
                FireStateChangedEvent(ControllerStates.Recorders);
            }
        }

        /// <summary>
        /// A null value is stored and announced like any other value, so listeners must handle
        /// null.
        /// </summary>
        public SortedList UnAssignedRecorders
        {
            get { return m_UnAssignedRecorders; }
            set
            {
                lock (m_lock)
                {
                    m_UnAssignedRecorders = value;
                }
                FireStateChangedEvent(ControllerStates.UnAssignedRecorders);
            }
        }

		public void StartFetchRecordersTask()
        {
            m_FetchRecordersTask.Start();
        }

        public void StopFetchRecordersTask()
        {
            m_FetchRecordersTask.Stop();
        }

		public void StartFetchUnAssignedRecordersTask()
        {
            m_FetchUnAssignedRecordersTask.Start();
        }

        public void StopFetchUnAssignedRecordersTask()
        {
            m_FetchUnAssignedRecordersTask.Stop();
        }

		/// <summary>
		/// Raises the <see cref="StateChanged"/> event.
		/// </summary>
		private void FireStateChangedEvent(ControllerStates state)
		{
			StateChangedEventHandler tmpDelegate = StateChanged;

			// Safe thread firing of event.
			if (tmpDelegate != null)
			{
				StateChangedEventArgs eventArgs = new StateChangedEventArgs(state);

				// Invoke blocks until the UI thread runs the handler, so it is called outside
				// m_lock.
				foreach (StateChangedEventHandler handler in tmpDelegate.GetInvocationList())
				{
					ISynchronizeInvoke target = handler.Target as ISynchronizeInvoke;
					try
					{
						if (target != null && target.InvokeRequired == true)
							target.Invoke(handler, new object[] {this, eventArgs});
						else
							handler(this, eventArgs);
					}
					catch (Exception)
					{}
				}
			}
		}

	


	}
}
