/*
 * Holds the selected-schedule state and declares the events that schedule views raise and handle:
 * view chosen, schedule selected, schedule added or removed, and new schedule stored. The
 * constructor resets the selection through Initialize, then stores the services manager and a
 * ScheduleHelper. It also records itself in a static field. That lets the static NewScheduleAdded
 * raise the instance event without a reference to the instance.
 */
using System.Data;
using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Diagnostics.Logging;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
	/// <summary>
	/// Summary description for RecordingScheduleAssignmentManager.
	/// </summary>
	public class RecordingScheduleAssignmentManager : Subject
	{
		/// <summary>
		/// Both sentinels are -999, a value outside the normal range that marks "nothing set".
		/// </summary>
		private const int	NO_TIME_SPAN	= -999;
		private const int	NO_SCHEDULE		= -999;

		IExtendedLog m_logger = GlobalLogManager.GetLogger(typeof(RecordingScheduleAssignmentManager));
		ScheduleHelper m_helper;
		/// <summary>
		/// Stays NO_SCHEDULE until a schedule is chosen, and is reset by Initialize.
		/// </summary>
		int	m_SelectedScheduleId=NO_SCHEDULE;
		string m_SelectedProfileName="";
		ServicesManager m_servicesManager;

		DataTable m_ScheduleDescs;				
		DataTable m_Coverages;

		/// <summary>
		/// Overwritten by each constructor call, so only the most recently built instance receives
		/// NewScheduleAdded.
		/// </summary>
		private static RecordingScheduleAssignmentManager m_recordingScheduleAssignmentManager = null;

		public RecordingScheduleAssignmentManager(ServicesManager serviceManager)
		{
			// Initialize runs before the fields below are assigned; it touches only the selected
			// id, so this order is harmless.
			Initialize();
			m_servicesManager = serviceManager;
			m_helper = new ScheduleHelper();

			m_recordingScheduleAssignmentManager = this;
		}

		/// <summary>
		/// Can be called again to clear the selection; it resets only the id and leaves
		/// m_SelectedProfileName as it was.
		/// </summary>
		public void Initialize()
		{
			m_SelectedScheduleId	= NO_SCHEDULE;
		}

		public ServicesManager ServicesManager
		{
			get { return m_servicesManager; }
		}

		
		public enum ScheduleViews
		{
			ShowAll,
			ShowUsed,
			ShowNotUsed
		}

		/// <summary>
		/// Does nothing when no instance has been built yet or when nothing has subscribed to
		/// NewScheduleAddedToDatabaseEvent.
		/// </summary>
		public static void NewScheduleAdded(int ScheduleId, string ScheduleName)
		{
			if (m_recordingScheduleAssignmentManager != null && m_recordingScheduleAssignmentManager.NewScheduleAddedToDatabaseEvent != null)
				m_recordingScheduleAssignmentManager.NewScheduleAddedToDatabaseEvent(ScheduleId, ScheduleName);
		}


		public delegate void ScheduleViewSelectedEventHandler(ScheduleViews scheduleView, DataTable elements);
		/// <summary>
		/// Delivers the chosen profile together with two tables that split the cameras into those
		/// using it and those not using it.
		/// </summary>
		public delegate void ScheduleSelectedEventHandler(int ProfileId, string ProfileName, DataTable usedCameras, DataTable notUsedCameras);
		public delegate void AddScheduleEventHandler(DataTable scheduleData);
		public delegate void RemoveScheduleEventHandler();
		public delegate void NewScheduleAddedToDatabaseEventHandler(int ScheduleId, string ScheduleName);

		public event ScheduleViewSelectedEventHandler ScheduleViewSelectedEvent;
		public event ScheduleSelectedEventHandler ScheduleSelectedEvent;
		public event AddScheduleEventHandler AddScheduleEvent;
		public event RemoveScheduleEventHandler RemoveScheduleEvent;
		public event NewScheduleAddedToDatabaseEventHandler NewScheduleAddedToDatabaseEvent;

		/// <summary>
		/// Forwards directly to the services manager, which notifies the recorder adaptors.
		/// </summary>
		private void NotifyRecorderAdaptorsOfConfigurationChange()
		{
			ServicesManager.NotifyRecorderAdaptorsOfConfigurationChange();
		}
	}
}
