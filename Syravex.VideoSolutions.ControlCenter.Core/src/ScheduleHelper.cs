/*
 * Turns schedule save results into user messages and finds which other schedules clash with a
 * proposed weekly set of times. The conflict search reads the full schedule list from the data
 * layer and joins its descriptions, groups and details by id. It then asks the common helper to
 * test each detail against each day's start and end time.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Collections;

using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.ControlCenter.DataAccesslayer;
using Syravex.VideoSolutions.ControlCenter.Workspaces;
using Syravex.Video.Data.TypedDataSet;

using Syravex.VideoSolutions.Business.Services.Common;

using Syravex.VideoSolutions.Diagnostics.Logging;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
    public class ScheduleHelper
    {
        /// <summary>
        /// Shared by all instances; used only for the unknown-status trace.
        /// </summary>
        private static IExtendedLog m_logger = GlobalLogManager.GetClassLogger();

        public ScheduleHelper()
        {

        }

        /// <summary>
        /// Maps each known save status to its message; any other value is logged at debug level and
        /// the generic error text is returned.
        /// </summary>
        public string GetStatusString(CommonHelper.SaveStatus Status)
        {
            if (Status == CommonHelper.SaveStatus.Saved)
            {
                //CC Recording Profile Common Messages
                return AssemblyStrings.UserInterface.RecordingProfileSuccessfullySaved;
            }
            else if (Status == CommonHelper.SaveStatus.CoverageReverted)
            {
                return AssemblyStrings.UserInterface.RecordingProfileSavedCoverageReverted;
            }
            else if (Status == CommonHelper.SaveStatus.AllCamerasConflict)
            {
                return AssemblyStrings.UserInterface.RecordingProfielSavedConflictAllCameras;
            }
            else if (Status == CommonHelper.SaveStatus.RecProfileNamingConflict)
            {
                return AssemblyStrings.UserInterface.ScheduleProfileSavedConflictRecordingSchedule;
            }
            else if (Status == CommonHelper.SaveStatus.Failed)
            {
                return AssemblyStrings.UserInterface.RecordingProfileNotSavedError;
            }
            else
            {
                string msg = string.Format("GetStatusString(Status = {0} - {1})", Status, Status.ToString());
                m_logger.Debug(msg);
                return AssemblyStrings.UserInterface.Error;
            }
        }

        /// <summary>
        /// startTimes and endTimes are indexed by day 0 to 6 and must each hold at least seven
        /// entries. The result maps a display name to the id of every other schedule that has a
        /// name conflict on some active day, sorted by that name.
        /// </summary>
        public void GetConflictingCoverages(int coverageId, DateTime[] startTimes, DateTime[] endTimes, out SortedList conflictingCoverages)
        {
            // The whole list is fetched on every call, and the nested loops scan it fully, so the
            // cost grows with descriptions times groups times details.
            ScheduleListDS scheduleList = VulcanSdkDalManager.Instance.GetScheduleList();

            // Created before the search, so the caller gets an empty list rather than null when
            // nothing clashes.
            conflictingCoverages = new SortedList();

            SortedList oldCoverages = new SortedList();

            foreach (ScheduleListDS.scheddescsRow schedDesc in scheduleList.scheddescs)
            {
                // The schedule being edited is skipped so it cannot conflict with itself.
                if (schedDesc.schedid != coverageId)
                {
                    foreach (ScheduleListDS.schedgroupsRow schedGroup in scheduleList.schedgroups)
                    {
                        if (schedGroup.schedid == schedDesc.schedid)
                        {
                            foreach (ScheduleListDS.scheddetailsRow schedules in scheduleList.scheddetails)
                            {
                                if (schedules.detailid == schedGroup.detailid)
                                {
                                    for (int iTemp = 0; iTemp < 7; iTemp++)
                                    {
                                        // Days whose start is not before their end, such as equal
                                        // times for an unused day, are not checked.
                                        if (startTimes[iTemp] < endTimes[iTemp])
                                        {
                                            CommonHelper.ConflictType conflict = CommonHelper.CoverageConflictExists(schedules, startTimes[iTemp], endTimes[iTemp], iTemp);
                                            if (conflict == CommonHelper.ConflictType.NameConflict)
                                            {
                                                // A schedule matching on several days or details is
                                                // listed once. A schedule whose description is
                                                // already listed is keyed with its id as well.
                                                if (!conflictingCoverages.ContainsValue(schedDesc.schedid))
                                                {
                                                    // For example, if schedule 12 is named Lobby and
                                                    // Lobby is already a key, it is added as Lobby (12);
                                                    // SortedList.Add still throws if that exact key is
                                                    // already present.
                                                    conflictingCoverages.Add(conflictingCoverages.ContainsKey(schedDesc.scheddesc) ? schedDesc.scheddesc + " (" + schedDesc.schedid + ")" : schedDesc.scheddesc, schedDesc.schedid);
                                                }
                                            }
                                            else if (conflict == CommonHelper.ConflictType.OldName)
                                            {
                                                if (!oldCoverages.ContainsValue(schedDesc.schedid) && !oldCoverages.ContainsKey(schedDesc.scheddesc))
                                                {
                                                    oldCoverages.Add(schedDesc.scheddesc, schedDesc.schedid);
                                                }
                                            }
                                        }
                                    }
                                }

                            }
                        }
                    }
                }
            }
        }
    }
}
