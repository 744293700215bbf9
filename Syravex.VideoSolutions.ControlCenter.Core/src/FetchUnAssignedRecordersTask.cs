/*
 * Collects the recorders that have no server and hands them to the recorder controller. StartTask
 * scans every recorder row and keeps those with a null ServerId in a SortedList that maps computer
 * name to computer id. It stores that list in the shared map under a private key. EndTask assigns
 * the list to RecorderController.Instance when no exception was passed, and then stops the timer
 * StartTask created.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Syravex.Video.Data.DataAccessInterfaces;
using Syravex.Video.Data.TypedDataSet;
using Syravex.VideoSolutions.ControlCenter.DataAccesslayer;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.Services.Common.Diagnostics.Logging;
namespace Syravex.VideoSolutions.ControlCenter.Core
{
	public class FetchUnAssignedRecordersTask : Task
	{
		private PerfWrapper m_perfWrapper;
		private Diagnostics.Logging.IExtendedLog m_logger = Diagnostics.Logging.GlobalLogManager.GetClassLogger();
		public FetchUnAssignedRecordersTask()
		{
		}
		public override void StartTask(ref Hashtable map)
		{
			//Get the recorders which are not assigned to any site
			m_perfWrapper = new PerfWrapper(m_logger, "Fetch UnAssigned Recorders Task", LogCategory.Other);

            SortedList unassignedrecorders = new SortedList();

		    RecordersDS recorderDS = VulcanSdkDalManager.Instance.GetAllRecorders();
            foreach (RecordersDS.RecordersRow row in recorderDS.Recorders)
            {
                if (row.IsServerIdNull())
                {
                    string computerName = row.ComputerName;
                    // The indexer overwrites, so rows that share a computer name keep only the
                    // later row's id. The list stays ordered by name.
                    unassignedrecorders[computerName] = row.ComputerId;
                }
            }

            Hashtable recorderMap = new Hashtable();
            recorderMap.Add("unassignedrecorders", unassignedrecorders);

            // Hashtable.Add throws if Keys.UnAssignedRecorders is already in the map.
            map.Add(Keys.UnAssignedRecorders, recorderMap);
        }
		public override void EndTask(ref Hashtable map, Exception e)
		{
			if (e == null)
			{
                Hashtable recorderMap = (Hashtable)map[Keys.UnAssignedRecorders];
                RecorderController.Instance.UnAssignedRecorders = (SortedList)recorderMap["unassignedrecorders"];
			}

			m_perfWrapper.Stop();
		}

		private enum Keys
		{
			UnAssignedRecorders,
		}
	}
}
