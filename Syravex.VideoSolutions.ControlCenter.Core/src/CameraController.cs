using System;
using System.ComponentModel;


using Syravex.Video.Data.DataAccessInterfaces;
using Syravex.Video.Data.TypedDataSet;

using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Business.Client;
using Syravex.VideoSolutions.Business.Extended.Client;
using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.ControlCenter.DataAccesslayer;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.VirtualMatrix.Services.Common;

using Syravex.VideoSolutions.ControlCenter.Core.Tasks;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
	/// <summary>
	/// Summary description for CameraController.
	/// </summary>
	public class CameraController
	{
        // logger for this class
        static IExtendedLog m_logger = GlobalLogManager.GetClassLogger();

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
			Cameras = 0
		}
		
		private object m_lock = new object();
		/// <summary>
		/// Created eagerly by the static initialiser, so there is one instance per application
		/// domain.
		/// </summary>
		private static  CameraController m_controller = new CameraController();
		

		/// <summary>
		/// Returns a reference to the one static instance.
		/// </summary>
		public static CameraController Instance
		{
			get { return m_controller; }
		}

		private CameraController()
		{
		}

		public DataObject[] Cameras
		{
			get { return m_cameras; }
			set {
				// Handlers run after the lock is released.
				lock (m_lock) 
				{
					m_cameras = value;
				}
				FireStateChangedEvent(ControllerStates.Cameras);
			}
		}

		public void FetchCameras()
		{
			FetchCamerasTask.DoTask();
		}

		/// <summary>
		/// Raises the <see cref="StateChanged"/> event.
		/// </summary>
		private void FireStateChangedEvent(ControllerStates state)
		{
			// The event is copied first so an unsubscribe between the check and the call cannot
			// cause a null call.
			StateChangedEventHandler tmpDelegate = StateChanged;

			// Safe thread firing of event.
			if (tmpDelegate != null)
			{
				StateChangedEventArgs eventArgs = new StateChangedEventArgs(state);

				// Each handler in the invocation list runs on the thread of its own target.
				try
				{
					foreach (StateChangedEventHandler handler in tmpDelegate.GetInvocationList())
					{
						ISynchronizeInvoke target = handler.Target as ISynchronizeInvoke;
						if (target != null && target.InvokeRequired == true)
							target.Invoke(handler, new object[] {this, eventArgs});
						else
							handler(this, eventArgs);
					}
				}
				catch (Exception e)
				{
                    // A throwing handler is logged and stops the remaining handlers in the list.
                    m_logger.Error(e);
				}
			}
		}

		private DataObject [] m_cameras;
	}
}
