using System;
using System.ComponentModel;



using Syravex.VideoSolutions.Business.Client;
using Syravex.VideoSolutions.Business.Extended.Client;
using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.VirtualMatrix.Services.Common;
using Syravex.VideoSolutions.ControlCenter.Shared;

using Syravex.VideoSolutions.ControlCenter.Core.Tasks;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
	/// <summary>
	/// Summary description for MonitorController.
	/// </summary>
	public class MonitorController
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
			Monitors = 0
		}

		private object m_lock = new object();
		private static  MonitorController m_controller = new MonitorController();
		
		/// <summary>
		/// Returns a reference to the one static instance.
		/// </summary>
		public static MonitorController Instance
		{
			get { return m_controller; }
		}

		private MonitorController()
		{
		}

		public DataObject [] Monitors
		{
			get { return m_monitors; }
			set { 
				// Listeners are notified outside the lock, so a handler that sets Monitors again
				// from another thread cannot deadlock.
				lock (m_lock) 
				{
					m_monitors = value;
				}
				FireStateChangedEvent(ControllerStates.Monitors);
			}
		}

		public void FetchMonitors()
		{
			FetchMonitorsTask.DoTask();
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

				// The marshalling thread is chosen from each handler's own target.
				foreach (StateChangedEventHandler handler in tmpDelegate.GetInvocationList())
				{
					ISynchronizeInvoke target = handler.Target as ISynchronizeInvoke;
					try
					{
						// Handler exceptions are traced; the following handlers still run.
						if (target != null && target.InvokeRequired == true)
							target.Invoke(handler, new object[] {this, eventArgs});
						else
							handler(this, eventArgs);
					}
					catch (Exception ex)
					{
						global::System.Diagnostics.Trace.WriteLine(ex.ToString());
					}
				}
			}
		}

		private DataObject [] m_monitors;
	}
}
